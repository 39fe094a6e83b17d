using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using BaseFileSystem;
using SQLiteWrap.NET;
using DBSqlSpace;
using ThreadMessagesSpace;
using AmazonFileSystem;
using System.Windows.Forms;

namespace DBFileSystem
{
	/// <summary>
	/// This can be from the DB side as well as the S3
	/// </summary>
    public class DBFileItem
    {
        public string rowid;
        public string parentId;
        public string dirId;
        public string name;
        public string time;
        public string size;
        public string etag;
        public string dbId;
        public string dirNameRowid;	// from DBDir not DBFile
        public string dirNamePath;	// from DBDir not DBFile

        // Files create coming out a query
        // This just unpacks the array outputted from the sql
        public DBFileItem(ArrayList arr)
            : this(arr, true)
        {
        }

        public DBFileItem(ArrayList arr, bool withDir)
        {
            int i = 0;
            rowid = (string)arr[i++];
            parentId = (string)arr[i++];
            dirId = (string)arr[i++];
            name = (string)arr[i++];
            dirNamePath = name;
            time = (string)arr[i++];
            size = (string)arr[i++];
            etag = (string)arr[i++];
            dbId = (string)arr[i++];

            if (withDir)
            {
                dirNameRowid = (string)arr[i++];
                if (dirId != "0")
                    dirNamePath = (string)arr[i++];
                else
                    dirNamePath = (string)arr[i++] + name;
            }
            else
                dirNameRowid = dirNamePath = "";
        }

        public DBFolderItem ArrayToDBFolderItem()
        {
            int pid = int.Parse(parentId);
            DateTime dt = Util.Ut.DateParse(time);
            long sz = long.Parse(size);
            return new DBFolderItem(
                new BucketAndKeyName(dirNamePath),
                dt,
                dirId,
                sz,
                etag,
                pid,
                rowid
                );
        }
    }

    //////////////////////////////////////////////////////////////////
    // builds a DBFolderItem for one of the buckets from Amazon
    public class DBBuckItem
    {
        DBBucketClass bcDB;
        public DBBuckItem(DBBucketClass _bcDB)
        {
            bcDB = _bcDB;
        }

        // Covert a bucket into a folderItem to be shown as a directory in the
        // directory list by querying the DB
        public DBFolderItem Convert()
        {
            try
            {
                CentralCommMsg ccDBFindReq = new CentralCommMsg(
                    CMType.CMTDBFindRemoteFolder,
                    "/$/" + bcDB.Name + "/",
                    new AutoResetEvent(false));
                DBMessageReciever.queueDB.ProduceAndWait(ccDBFindReq, ccDBFindReq.procAre);

                DBFileItem dbif = (DBFileItem)ccDBFindReq.output;

                if (dbif == null)
                    return null;

                DateTime dt = Util.Ut.DateParse(dbif.time);
                int pid = int.Parse(dbif.parentId);
                long sz = long.Parse(dbif.size);

                return new DBFolderItem(
                    new BucketAndKeyName(dbif.dirNamePath),
                    dt,
                    dbif.dirId,
                    sz,
                    dbif.etag,
                    pid,
                    dbif.rowid
                    );
            }
            catch
            {
                throw;
            }
        }
    }

    //////////////////////////////////////////////////////////////////
    // Root IBaseRoot for DataBase
    public class DBRoot : IBaseRoot
    {
        private string root = "/$/";

        public DBRoot() { }

        #region IBaseRoot Members

        public string RootName
        {
            get
            {
                return (root);
            }
        }

        public Object RootObject
        {
            get
            {
                throw new Exception("S3 RootName Object Called");
            }
        }
        #endregion
    }

    //////////////////////////////////////////////////////////////////
    // folder item for files from within S3

    public class DBFolderItem : IBaseFolderItem
    {
        protected BucketAndKeyName fullName;
        protected bool folderMkr;
        protected DateTime internalModifyDate;		// Local to the user
        protected DateTime internalModifyDateUtc;	// How the Date is stored in S3
        protected long size;
        protected string etag;
        protected int parentId;
        protected string dirId;			// DBDir.Id
        protected string id;				// DBFile.Id
        public int ParentId
        {
            get {return(parentId);}
            set {parentId = value;}
        }

		public string DirId
		{
			get {return dirId;}
			set {dirId = value;}
		}

        public DBFolderItem()
        {
            fullName = new BucketAndKeyName();
            internalModifyDate = Util.Ut.MyMinValue();
            folderMkr = true;
            parentId = 0;
        }

        public DBFolderItem(DBFolderItem oth)
        {
            this.fullName = oth.fullName;
            this.folderMkr = oth.folderMkr;
            this.internalModifyDate = oth.internalModifyDate;
            this.internalModifyDateUtc = oth.internalModifyDateUtc;
            this.size = oth.size;
            this.etag = oth.etag;
            this.parentId = oth.parentId;
            this.dirId = oth.dirId;
            this.id = oth.id;
        }

        public DBFolderItem(
            BucketAndKeyName _fullName,
            DateTime dt,
            string dirid,
            long _size,
            string _etag,
            int _pid,
            string id)
        {
            this.fullName = _fullName;

            this.internalModifyDateUtc = dt;
            this.internalModifyDate = dt.ToLocalTime();
            this.folderMkr = dirid != "0";
            this.size = _size;
            this.etag = _etag;
            this.parentId = _pid;
            this.dirId = dirid;
            this.id = id;
        }

		/// <summary>
		/// Gets the current item as a folder, converting it if necessary.
		/// </summary>
		public IBaseFolder GetFolder
		{
			get	{
                if (!IsFolder) {
					CentralCommMsg ccDBFindReq = new CentralCommMsg(
							CMType.CMTDBFindRemoteFileInt,
							this.parentId,
							new AutoResetEvent(false));
					DBMessageReciever.queueDB.ProduceAndWait(ccDBFindReq, ccDBFindReq.procAre);

					DBFileItem dbif = (DBFileItem)ccDBFindReq.output;

					if (dbif == null)
						throw new Exception("Folder in DB not found for : " + this.fullName);

					DateTime dt = Util.Ut.DateParse(dbif.time);
					int pid = int.Parse(dbif.parentId);
					long sz = long.Parse(dbif.size);

					DBFolderItem dbi = new DBFolderItem(
							new BucketAndKeyName(dbif.dirNamePath),
							dt,
							dbif.dirId,
							sz,
							dbif.etag,
							pid,
							dbif.rowid
							);
                    return new DBFolder(this.fullName.Parent, dbi);
                }
                else {
                    return new DBFolder(fullName, this);
                }
			}
		}

		public bool IsBrowsable
		{
			get {return folderMkr;}
		}

        public bool IsFileSystem{
            get {return true;}
        }

		public bool IsFolder
		{
            get {return folderMkr;}
		}

		public DateTime ModifyDate
		{
			get {return internalModifyDate;}
            set {internalModifyDate = value;}
		}

		public DateTime ModifyDateUtc
		{
			get {return internalModifyDateUtc;}
            set {internalModifyDateUtc = value;}
		}

		public string Name
		{
			get {return fullName.FileName;}
            set {}
		}

		public string Path
		{
			get {return fullName.NameS3;}
		}

        public string BucketName
        {
            get { return fullName.BucketName; }
        }

		public int IntType
		{
			get {return Util.Ut.DB;}
		}

		public long Size
		{
			get {return size;}
            set{size = value;}
		}

		public string Type
		{
            get {return (IsFolder ? "DBFolder" : "DBFile");}
		}

		public string Md5Hash
		{
            get { return etag; }
            set { etag = value; }
        }

        static bool dBOk = true;
        protected static bool DBOk
        {
            get { return dBOk; }
            set { dBOk = value; }
        }
    }

    /////////////////////////////////////////////////////////////
    // Items for database of files within S3
    // These will all be DBFolderItems, with the possibility of being zero in size
    public class DBFolderItems : IBaseFolderItems, IEnumerable
    {
        ArrayList DBItems = new ArrayList();

        // construction
        public DBFolderItems()
        {
        }

        public DBFolderItems(int notUsed)
        {
            DBItems.Clear();          // never does anything
        }
        // Add an item to the folder
        public void DBFolderItemsAdd(DBFolderItem item)
        {
            if (!DBItems.Contains(item))
                DBItems.Add(item);
        }

        // Pull in from name from the database, dir is where I started from
        // NOTE: Items must be orded by dirId, name
        public DBFolderItems(
            ArrayList q,
            string dir)
        {
            if (q == null)
                return;

            foreach (ArrayList datarow in q)
            {
                DBFileItem dbif = new DBFileItem(datarow, false);
                DateTime dt = Util.Ut.DateParse(dbif.time);
                int pid = int.Parse(dbif.parentId);
                long sz = long.Parse(dbif.size);

                String newdir = dir + dbif.name + (dbif.dirId != "0"? "/" : "");
                DBFolderItem dbi = new DBFolderItem(
                    new BucketAndKeyName(newdir),
                    dt,
                    dbif.dirId,
                    sz,
                    dbif.etag,
                    pid,
                    dbif.rowid
                    );
                DBItems.Add(dbi);
            }
        }

        // Iterator interface
        public int Count { get { return DBItems.Count; } }
        public IEnumerator GetEnumerator()
        {
            IEnumerator ie = DBItems.GetEnumerator();
            ie.Reset();
            return new DBFolderItemsArrayIterator(ie);
        }

        public void FolderItemsAdd(IBaseFolderItem item)
        {
            DBItems.Add(item);
        }

        public IBaseFolderItem Item(object index)
        {
            return null;
        }
    }
    // A class to iterate over the ArrayList that is a collection of DBItems i.e.
    // traverse all the entries, and hand each entry out as a DBFolderItem
    public class DBFolderItemsArrayIterator : IEnumerator
    {
        private IEnumerator ienum;
        public DBFolderItemsArrayIterator(IEnumerator _ienum)
        {
            ienum = _ienum;
        }

        public Object Current
        {
            get
            {
                return (DBFolderItem)ienum.Current;
            }
        }

        public bool MoveNext() { return ienum.MoveNext(); }

        public void Reset() { ienum.Reset(); }
    }
    /////////////////////////////////////////////////////////////
    // IBaseFolder interface for within S3
    // All specific DB_ stuff will be a DBFolderItem not a IBaseFolderItem

    public class DBFolder : DBFolderItem, IBaseFolder
    {
        private BucketAndKeyName folderName;		// directory full path like S3Name
        private static string rooty = "/$/";
        private static readonly Object folderLock = new Object();

        public DBFolder()
        {
            folderName = new BucketAndKeyName();
        }

        // object will be either a string or a null
        // null means a folder construction is wanted with no name such that it will
        // produce the rooty "root" dir.
        public DBFolder(object vdir, DBFolderItem dbit)
            : base(dbit)
        {
            if (vdir == null || vdir.ToString() == DBFolder.rooty)
                folderName = new BucketAndKeyName();
            else
            {
                folderName = new BucketAndKeyName(vdir.ToString());
            }
        }

        public DBFolder(BucketAndKeyName bks, DBFolderItem dbit)
            : base(dbit)
        {
            folderName = bks;
        }

        public DBFolder(string dir) : this(new BucketAndKeyName(dir),DBFI(dir))
        { }

        public static DBFolderItem DBFI(string dir) // get a DBFolderItem on the basis of the full path dir name.
        {
            lock (DBFolder.folderLock)
            {
                if (dir == "/$/" || dir == "/")
                    return new DBFolderItem(); // root item

                CentralCommMsg ccDBFindReq = new CentralCommMsg(
                        CMType.CMTDBFindRemoteFolder,
                        dir,
                        new AutoResetEvent(false));
                DBMessageReciever.queueDB.ProduceAndWait(ccDBFindReq, ccDBFindReq.procAre);

                DBFileItem dbif = (DBFileItem)ccDBFindReq.output;

                if (dbif == null)
                    throw new Exception("Folder in DB not found for : " + dir);

                DateTime dt = Util.Ut.DateParse(dbif.time);
                int pid = int.Parse(dbif.parentId);
                long sz = long.Parse(dbif.size);

                return new DBFolderItem(
                        new BucketAndKeyName(dbif.dirNamePath),
                        dt,
                        dbif.dirId,
                        sz,
                        dbif.etag,
                        pid,
                        dbif.rowid
                        );
            }
        }

        // Return the item for this folder, same thing that was in the
        // folderlist before this folder was opened.
        // This will be a DBFolderItem
        public IBaseFolderItem FolderItem
        {
            get
            {
                return new DBFolderItem(fullName, ModifyDateUtc, dirId, 0, etag, parentId, id);
            }
        }

        // return the parent folder for this one, if it has one.
        public IBaseFolder ParentFolder
        {
            get
            {
                if (folderName.Parent == null)
                    return null;

                return new DBFolder(folderName.Parent);
            }
        }

        // Return the short name for this folder.
        public string Title
        {
            get
            {
                return folderName.FileName;
            }
        }

        public IBaseFolderItems ItemsForBuckets()
        {
            DBFolderItems ret = new DBFolderItems();

            foreach (DBBucketClass bc in Util.Ut.DBBucketInfo.Values)
            {
                DBBuckItem dbi = new DBBuckItem(bc);
                DBFolderItem dbif = dbi.Convert();
                if (dbif != null)
                    ret.DBFolderItemsAdd(dbif);
            }
            return ret;
        }

        // return a list of all the files in the folder
        public IBaseFolderItems Items()
        {
            lock (DBFolder.folderLock)
            {
				if (folderName.NameS3 == "/")
					return new DBFolderItems ();	// empty - root

                DBFolderItems ret = new DBFolderItems();

                if (folderName.NameS3 == DBFolder.rooty)
                    return ItemsForBuckets();

                try
                {
                    CentralCommMsg ccDBFindReq = new CentralCommMsg(
                            CMType.CMTDBItems,
                            id,
                            new AutoResetEvent(false));
                    DBMessageReciever.queueDB.ProduceAndWait(ccDBFindReq, ccDBFindReq.procAre);

                    ArrayList items = (ArrayList)ccDBFindReq.output;

                    if (items.Count > 0)
                        ret = new DBFolderItems(items, this.Path);
                }
                catch (SQLiteException se)
                {
                    MessageBox.Show(se.Message, "Items::DataBase failure", MessageBoxButtons.OK);
                    throw;
                }
                return ret;
            }
        }

        public IBaseFolderItems FilteredItems(
            System.Collections.ArrayList filters,
            bool incExc)
        {
            IBaseFolderItems ovec = this.Items();

            if (filters.Count == 0) // no filters, most common
                return ovec;

            DBFolderItems vec = new DBFolderItems(1);

            foreach (DBFolderItem ssi in ovec)
            {
                if (ssi.IsFolder)
                    vec.DBFolderItemsAdd(ssi);  // always put folders in
                else if (Util.Ut.FilterFile(ssi.Name))
                    vec.DBFolderItemsAdd(ssi);
            }
            return vec;
        }

        // compare if the argument root bucket is the same as the current.
        public bool IsRoot(IBaseRoot root)
        {
            return folderName.NameS3 == root.RootName;
        }

        public void S3AllFolderItems(ArrayList entries)
        {
            throw new Exception("DB::S3AllFolderItems not implemented");
        }
    }
}
