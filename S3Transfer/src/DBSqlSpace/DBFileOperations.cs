/*
 * Keeps a SQLite mirror of bucket folder trees, together with bucket, access-list and batch
 * records, on one SQLiteClient connection passed in by the caller. DirectoryName holds one row per
 * folder path. Directory holds one row per file or folder entry: parentId points at the parent's
 * Directory row, and for folders dirId points at the folder's DirectoryName row. Fill copies a
 * whole tree inside a transaction and then marks the bucket usable. The ...FH handlers then keep
 * the mirror in step with copy, move, mkdir and delete orders by finding a folder by path and then
 * a child by parentId and name. Bucket rows are read back into the Ut registries, and every batch
 * edit reloads Ut.Batches from the Batch table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BaseFileSystem;
using ThreadMessagesSpace;
using System.Windows.Forms;
using SQLiteWrap.NET;
using System.Web.SessionState;
using com.amazon.s3;
using OptionsSpace;
using System.Diagnostics;
using Util;
using AmazonFileSystem;
using DBFileSystem;

namespace DBSqlSpace
{
    /// <summary>
    /// Instances share the static table names, column lists and transaction counter, so a begin on
    /// one instance counts against a commit on another.
    /// </summary>
    public class DBFileOperations : IDisposable
    {
        /// <summary>
        /// Every SQL string in this class is built from these names, including the drop and create
        /// statements, so renaming one here renames the table on the next CreateTheDB.
        /// </summary>
        private static string BatchTableName = "Batch";
        private static string DirectoryTableName = "Directory";
        private static string DirectoryNameTableName = "DirectoryName";
        private static string DBBucketNameTableName = "DBBucket";
        private static string S3BucketNameTableName = "S3Bucket";

        /// <summary>
        /// Transaction compares its argument with these by string value, so callers must pass these
        /// fields or identical text.
        /// </summary>
        static string begin = "begin;";
        static string commit = "commit;";
        static string rollback = "rollback;";
        /// <summary>
        /// Counts open begins across all instances; Transaction keeps it at 0 or 1 by resetting it
        /// and showing a message whenever it drifts.
        /// </summary>
        static int trans = 0;
        public static int TransactionState => trans;

        /// <summary>
        /// Column definitions, filled once by the static constructor. Their order must match the
        /// positional value arrays given to insertStrings. For example, Directory's eight columns
        /// id, parentId, dirId, name, time, size, etag and dbId line up with the eight-element
        /// arrays in Fill, RecFill and InsertAFile.
        /// </summary>
        private static List<NameType> BatchVariableNames = new List<NameType>();
        private static List<NameType> DirectoryVariableNames = new List<NameType>();
        private static List<NameType> DirectoryNameVariableNames = new List<NameType>();
        private static List<NameType> DBBucketNameVariableNames = new List<NameType>();
        private static List<NameType> S3BucketNameVariableNames = new List<NameType>();

        /// <summary>
        /// The connection belongs to the caller: Dispose here is empty and never closes it.
        /// </summary>
        private SQLiteClient db;

        public DBFileOperations(SQLiteClient _db)
        {
            db = _db;
        }

        /// <summary>
        /// Runs once before the class is first used, so the column lists are complete before any
        /// create or insert string is built.
        /// </summary>
        static DBFileOperations() 
        {
            // Each table's first column is an autoincrement integer primary key. That is why every
            // insert array starts with "null": SQLite assigns the next id, which LastInsertID then
            // returns.
            DBBucketNameVariableNames.Add(new NameType("id", "integer primary key autoincrement"));
            DBBucketNameVariableNames.Add(new NameType("name", "text"));
            DBBucketNameVariableNames.Add(new NameType("dBStatus", "int"));
            DirectoryVariableNames.Add(new NameType("id", "integer primary key autoincrement"));
            DirectoryVariableNames.Add(new NameType("parentId", "int"));
            DirectoryVariableNames.Add(new NameType("dirId", "int"));
            DirectoryVariableNames.Add(new NameType("name", "text"));
            DirectoryVariableNames.Add(new NameType("time", "text"));
            DirectoryVariableNames.Add(new NameType("size", "text"));
            DirectoryVariableNames.Add(new NameType("etag", "text"));
            DirectoryVariableNames.Add(new NameType("dbId", "int"));
            DirectoryNameVariableNames.Add(new NameType("id", "integer primary key autoincrement"));
            DirectoryNameVariableNames.Add(new NameType("name", "text"));
            DirectoryNameVariableNames.Add(new NameType("dbId", "int"));
            S3BucketNameVariableNames.Add(new NameType("id", "integer primary key autoincrement"));
            S3BucketNameVariableNames.Add(new NameType("name", "text"));
            S3BucketNameVariableNames.Add(new NameType("S3Type", "text"));
            S3BucketNameVariableNames.Add(new NameType("originalName", "text"));
            S3BucketNameVariableNames.Add(new NameType("sissleBucket", "text"));
            S3BucketNameVariableNames.Add(new NameType("bucketApplication", "text"));
            S3BucketNameVariableNames.Add(new NameType("locationName", "text"));
            BatchVariableNames.Add(new NameType("id", "integer primary key autoincrement"));
            BatchVariableNames.Add(new NameType("name", "text"));
            BatchVariableNames.Add(new NameType("operation", "text"));
            BatchVariableNames.Add(new NameType("srcFolder", "text"));
            BatchVariableNames.Add(new NameType("srcFile", "text"));
            BatchVariableNames.Add(new NameType("dstFolder", "text"));
            BatchVariableNames.Add(new NameType("dstFile", "text"));
        }
        void IDisposable.Dispose()
        {
        }
        /// <summary>
        /// Rebuilds the whole schema and discards all mirrored data. Each drop is wrapped on its
        /// own so that a missing table, as on a first run, does not stop the rest. The Batch table
        /// is dropped and recreated by CreateBatch at the end.
        /// </summary>
        public void CreateTheDB()
        {
            try
            {
                db.Execute("drop table " + DirectoryTableName);
            }
            catch
            {
            }
            try
            {
                db.Execute("drop table " + DirectoryNameTableName);
            }
            catch
            {
            }
            try
            {
                db.Execute("drop table " + DBBucketNameTableName);
            }
            catch
            {
            }
            try
            {
                db.Execute("drop table " + S3BucketNameTableName);
            }
            catch
            {
            }
            try
            {
                #region Create Tables and Indeces
                // Directory gets indexes on the columns used by lookups: name and parentId for
                // FindRemoteFile, and dirId for the joins in FindRemoteFolder and ConvertS3ToDB.
                sqlbuilder sqb = new sqlbuilder();
                string sqb_string = sqb.createString(DirectoryTableName, DirectoryVariableNames);
                db.Execute(sqb_string);
                db.Execute("create index ind_dir_name on " + DirectoryTableName + " (name);");
                db.Execute("create index ind_dir_dirId on " + DirectoryTableName + " (dirId);");
                db.Execute("create index ind_dir_parentId on " + DirectoryTableName + " (parentId);");
                sqb_string = sqb.createString(DirectoryNameTableName, DirectoryNameVariableNames);
                db.Execute(sqb_string);
                // DirectoryName.name is the path string every folder lookup starts from.
                db.Execute("create index ind_dirName_name on " + DirectoryNameTableName + " (name);");
                sqb_string = sqb.createString(DBBucketNameTableName, DBBucketNameVariableNames);
                db.Execute(sqb_string);
                sqb_string = sqb.createString(S3BucketNameTableName, S3BucketNameVariableNames);
                db.Execute(sqb_string);
                // The access-control-list tables are created on the same connection, so a rebuilt
                // database also has empty ACL storage.
                AccessControlLists.DBCreate(db);
                CreateBatch();
                #endregion
            }
            catch (SQLiteException e)
            {
                // The message is shown and the exception rethrown, so the caller still sees the
                // schema build fail.
                MessageBox.Show("CreateTheDB::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Trace: with trans at 0, a begin sets it to 1 and runs "begin;". A second begin raises it
        /// to 2, commits the open work, resets it to 1 and then runs "begin;", so earlier changes
        /// are committed rather than nested. A commit with no begin takes trans to -1, shows a
        /// message, resets it to 0 and still runs "commit;". Failures from Execute are shown and
        /// swallowed, so callers continue.
        /// </summary>
        public void Transaction(string transaction)
        {
            try
            {
                if (transaction == begin)
                {
                    trans++;
                    if (trans != 1)
                    {
                        MyMessageBox.Show("Multiple Transaction Begins = " + trans.ToString() + "\nWill try and recover.", "Transaction Fault", MessageBoxButtons.OK);
                        db.Execute(commit);
                        trans = 1;
                    }
                }
                else if (transaction == commit)
                {
                    trans--;
                    if (trans != 0)
                    {
                        MyMessageBox.Show("Commit after Multiple Transaction Begins = " + trans.ToString() + "\nWill try and recover.", "Transaction Fault", MessageBoxButtons.OK);
                        trans = 0;
                    }
                }
                else
                {
                    // Any string that is not exactly begin or commit lands here and is counted as
                    // a rollback, then executed as given.
                    trans--;
                    if (trans != 0)
                    {
                        MyMessageBox.Show("Rollback after Multiple Transaction Begins = " + trans.ToString(), "Transaction Fault", MessageBoxButtons.OK);
                        trans = 0;
                    }
                }
                // Runs after the counter adjustment in all three branches, so the counter changes
                // even when the SQL statement itself fails.
                db.Execute(transaction);
            }
            catch (Exception e)
            {
                MyMessageBox.Show("Transaction::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Does nothing unless Ut.DBExists lists the item's name as a mirrored bucket. The root
        /// item gets a DirectoryName row for its path and a Directory row, and RecFill then adds
        /// everything below it under that Directory id. The bucket is switched to DBOk only after
        /// the whole tree is written.
        /// </summary>
        public void Fill(IBaseFolderItem item)
        {
            int parentrowid;

            string path = item.Path;
            try
            {
                if (Ut.DBExists(item.Name))
                {
                    DBBucketClass bcDB = Ut.DBBucketInfo[item.Name];
                    Transaction(begin);
                    {
                        #region Insert Parent
                        // Values follow DirectoryNameVariableNames: id (assigned by SQLite), the
                        // path, and the bucket's DBId, which later lets DeleteBucketDirectoryAll
                        // remove every row of one bucket.
                        string[] arrdir = new string[3] { "null", DB.quotes(path), bcDB.DBId.ToString() };
                        sqlbuilder sqb = new sqlbuilder();
                        string sqb_string = sqb.insertStrings(DirectoryNameTableName, arrdir);

                        db.Execute(sqb_string);
                        // parentrowid first holds the new DirectoryName id, which becomes the
                        // dirId of the Directory row below. It is then overwritten with that
                        // Directory row's own id, which becomes the parentId of the children.
                        parentrowid = db.LastInsertID();
                        // parentId is fixed at 2. If InsertRoot ran on empty tables, "/" took
                        // Directory id 1 and "/$/" took id 2, so bucket roots hang under "/$/".
                        // The time is stored as culture-formatted date and time text, and etag is
                        // the item's Md5Hash.
                        string[] arrfol = new string[8] {
                            "null", "2", parentrowid.ToString(), DB.quotes(item.Name),
                            item.ModifyDateUtc.ToShortDateString() + " " + item.ModifyDateUtc.ToLongTimeString(),
                            item.Size.ToString(), item.Md5Hash, bcDB.DBId.ToString()
                        };
                        sqlbuilder sqb2 = new sqlbuilder();
                        string sqb_string2 = sqb2.insertStrings(DirectoryTableName, arrfol);

                        db.Execute(sqb_string2);
                        parentrowid = db.LastInsertID();
                        #endregion Insert Parent
                        RecFill(item, parentrowid, bcDB);
                        // IsDBBucket accepts only DBOk, so every FH handler ignores this bucket
                        // until the full tree has been inserted.
                        bcDB.DBStatus = DBBucketClass.DBOk;
                        DBUpdateBucket(bcDB);
                    }
                    Transaction(commit);
                }
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("Fill::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                Transaction(rollback);
                throw;
            }
            catch (Exception)
            {
                Transaction(rollback);
                throw;
            }
        }
        /// <summary>
        /// Walks the tree depth-first inside the transaction Fill opened; it does not open one
        /// itself. Example: folder "a/" under Directory row 5 gets DirectoryName id 7 and a
        /// Directory row with parentId 5 and dirId 7, say id 12. All of a's children are then
        /// inserted with parentId 12.
        /// </summary>
        public void RecFill(IBaseFolderItem folditem, int parentrowid, DBBucketClass bc)
        {
            try
            {
                IBaseFolder fold = folditem.GetFolder;
                foreach (IBaseFolderItem it in fold.Items())
                {
                    // Stays 0 for files, so a file's Directory row has dirId 0. No autoincrement
                    // id is 0, so joins on dirId never match a file.
                    int rowiddir = 0;
                    string path = "";
                    if (it.IsFolder)
                    {
                        path = it.Path;
                        #region Insert Dir
                        string[] arrdir = new string[3] { "null", DB.quotes(path), bc.DBId.ToString() };
                        sqlbuilder sqb = new sqlbuilder();
                        string sqb_string = sqb.insertStrings(DirectoryNameTableName, arrdir);

                        db.Execute(sqb_string);
                        rowiddir = db.LastInsertID();
                        #endregion Insert Dir
                    }
                    #region Insert A Element
                    string[] arrfil = new string[8] { "null", parentrowid.ToString(), rowiddir.ToString(), DB.quotes(it.Name),
                        it.ModifyDateUtc.ToShortDateString() + " " + it.ModifyDateUtc.ToLongTimeString(),
                        it.Size.ToString(), it.Md5Hash, bc.DBId.ToString() };
                    sqlbuilder sqb2 = new sqlbuilder();
                    string sqb_string2 = sqb2.insertStrings(DirectoryTableName, arrfil);

                    db.Execute(sqb_string2);
                    // The new Directory id replaces the DirectoryName id so that the recursive
                    // call uses it as the parentId for this folder's children.
                    rowiddir = db.LastInsertID(); // Now contains REAL database pointer
                    #endregion Insert A Element

                    if (it.IsFolder)
                    {
                        RecFill(it, rowiddir, bc);
                    }
                }
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("RecFill::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Returns the new DBBucket id. On a SQLite error it shows a message and returns -1, so
        /// callers must check for -1 rather than catch.
        /// </summary>
        public int DBInsertBucket(string name, DBBucketClass bcDB)
        {
            try
            {
                string[] arrS3 = new string[3] { "null", DB.quotes(name), bcDB.DBStatus.ToString() };
                sqlbuilder sqb = new sqlbuilder();
                string sqb_string = sqb.insertStrings(DBBucketNameTableName, arrS3);

                db.Execute(sqb_string);
                return (db.LastInsertID());
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("S3InsertBucket::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
            }
            return -1;
        }
        /// <summary>
        /// Writes only dBStatus, for the row whose id equals DBId. Any failure propagates to the
        /// caller, which in Fill triggers the rollback.
        /// </summary>
        public void DBUpdateBucket(DBBucketClass bcDB)
        {
            try
            {
                List<NameValue> nv = new List<NameValue>();
                nv.Add(new NameValue("dBStatus", bcDB.DBStatus.ToString()));
                sqlbuilder sqb = new sqlbuilder();
                string str = sqb.updateStrings(DBBucketNameTableName, nv);
                // The id is compared as quoted text. SQLite converts a text operand compared with
                // an integer-affinity column to a number, so '5' matches id 5.
                str = str + " where id = '" + bcDB.DBId + "' ;";
                db.Execute(str);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the new row id, -1 after a shown SQLite error, or -2 when a row with this name
        /// already exists, as decided by S3CheckInsertBucket.
        /// </summary>
        public int S3InsertBucket(string name, BucketClass bc)
        {
            return S3CheckInsertBucket(name, bc);
        }
        public int S3CheckInsertBucket(string name, BucketClass bc)
        {
            if (!S3ReadBucketName(name))
            {
                return (S3InsertBucketOrig(name, bc));
            }
            return (-2);
        }
        /// <summary>
        /// True when at least one S3Bucket row has exactly this name. A null result set counts as
        /// no match.
        /// </summary>
        public bool S3ReadBucketName(string name)
        {
            string cmd = "SELECT *,rowid FROM " +
                            S3BucketNameTableName +
                            " where name = '" +
                            DB.quotes(name) +
                            "' ;";

            SQLiteResultSet rss = db.Execute(cmd);
            if ((rss == null) || !rss.IsMoreData)
            {
                return (false);
            }
            return (true);
        }
        /// <summary>
        /// The seven values follow S3BucketNameVariableNames. The sissle flag is stored as the
        /// literal "Sissle" or "NonSissle", and S3BucketsArrayToItem tests for exactly "Sissle"
        /// when reading it back.
        /// </summary>
        public int S3InsertBucketOrig(string name, BucketClass bc)
        {
            try
            {
                string[] arrS3 = new string[7] {
                    "null",
                    DB.quotes(name),
                    DB.quotes(S3TypePersist.S3TypeToString(bc.S3Type)),
                    DB.quotes(bc.OriginalName),
                    bc.SissleBucket?"Sissle":"NonSissle",
                    DB.quotes(BucketApplicationPersist.BucketApplicationToString(bc.BucketApplication)),
                    DB.quotes(bc.LocationName)
                };
                sqlbuilder sqb = new sqlbuilder();
                string sqb_string = sqb.insertStrings(S3BucketNameTableName, arrS3);

                db.Execute(sqb_string);
                return (db.LastInsertID());
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("S3InsertBucket::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
            }
            return -1;
        }
        /// <summary>
        /// Updates only the sissle flag and the bucket application. It matches on originalName, not
        /// name, and every exception is swallowed, so a failed update leaves no trace.
        /// </summary>
        public void S3UpdateBucket(BucketClass bc)
        {
            try
            {
                List<NameValue> nv = new List<NameValue>();
                nv.Add(new NameValue("sissleBucket", bc.SissleBucket?"Sissle":"NonSissle"));
                nv.Add(new NameValue("bucketApplication", 
                    BucketApplicationPersist.BucketApplicationToString(bc.BucketApplication)));
    
                sqlbuilder sqb = new sqlbuilder();
                string str = sqb.updateStrings(S3BucketNameTableName, nv);
                str = str + " where originalName = '" +
                    DB.quotes(bc.OriginalName) +
                    "' ;";
                db.Execute(str);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Removes only the S3Bucket row. Mirrored Directory rows and the Ut registries are left as
        /// they are; S3DeleteBucketDirectoryAllFH clears those as well.
        /// </summary>
        public void S3DeleteBucket(string buckName)
        {
            string str = "DELETE FROM " +
                S3BucketNameTableName +
                " WHERE name = '" +
                DB.quotes(buckName) +
                "' ;";
            db.Execute(str);
        }
        /// <summary>
        /// Folders are found by their own path through the dirId join. Files are found by name
        /// together with their parent folder's path. dbItem stays null when nothing matches.
        /// </summary>
        public void ConvertS3ToDB(IBaseFolderItem s3Item, out IBaseFolderItem dbItem)
        {
            dbItem = null;
            string query = "";
            if (s3Item.IsFolder)
            {
                query = "SELECT * FROM " +
                DirectoryTableName +
                " A," +
                DirectoryNameTableName +
                " B WHERE B.name = '" +
                DB.quotes(s3Item.Path) +
                "' and A.dirId = B.id ;";
            }
            else
            {
                string parentPath = s3Item.GetFolder.FolderItem.Path;
                query = "SELECT * FROM " +
                DirectoryTableName +
                " A," +
                DirectoryNameTableName +
                " B WHERE B.name = '" +
                DB.quotes(parentPath) +
                "' and A.name = '" +
                DB.quotes(s3Item.Name) +
                "' and A.parentId = B.id ;";
            }
            try
            {
                SQLiteResultSet rs = db.Execute(query);
                if (rs.IsMoreData)
                {
                    // Only the first matching row is converted; any further matches are ignored.
                    DBFileItem fi = new DBFileItem(rs.GetRow());
                    dbItem = fi.ArrayToDBFolderItem();
                }
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("ConvertS3ToDB::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Safe to repeat: names already stored make S3CheckInsertBucket return -2 without
        /// inserting.
        /// </summary>
        public void S3InsertAllBuckets()
        {
            foreach (BucketClass bc in Ut.BucketInfo.Values)
            {
                S3InsertBucket(bc.Name, bc);
            }
        }
        /// <summary>
        /// Each row is converted on its own, and any exception from one row is swallowed, so one
        /// bad row does not stop the others from loading.
        /// </summary>
        public void S3ReadBuckets()
        {
            string cmd = "SELECT *,rowid FROM " +
                            S3BucketNameTableName +
                            ";";
            SQLiteResultSet rss = db.Execute(cmd);
            while (rss.IsMoreData)
            {
                try
                {
                    S3BucketsArrayToItem(rss.GetRow());
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Columns are read by position. "SELECT *,rowid" puts the table's columns first, so
        /// position 0 is id, and the appended rowid is ignored.
        /// </summary>
        public void S3BucketsArrayToItem(ArrayList arr)
        {
            try
            {
                int i = 0;
                string rowid = (string)arr[i++];
                string name = (string)arr[i++];
                string s3TypeStr = (string)arr[i++];
                S3Type s3Type = S3TypePersist.StringToS3Type(s3TypeStr);
                string origName = (string)arr[i++];
                string sissBuck = (string)arr[i++];
                bool isSissBuck = (sissBuck == "Sissle");
                string bucketAppStr = (string)arr[i++];
                BucketApplication bucketApp = BucketApplicationPersist.StringToBucketApplication(bucketAppStr);
                string locName = (string)arr[i++];

                // A bucket already in the registry keeps its identity. If the stored original name
                // or type differs, the row is reported and skipped; otherwise only the sissle flag
                // and the application are copied over.
                if (Ut.BucketInfoExists(name))
                {
                    if (DBMessageReciever.debuging)
                    {
                        MessageBox.Show("BucketsArrayToItem::DataBase", "Still going through this section - not a problem.", MessageBoxButtons.OK);
                    }
                    BucketClass bc = Ut.BucketInfo[name];
                    if ((bc.OriginalName != origName) || (s3Type != bc.S3Type))
                    {
                        MessageBox.Show("BucketsArrayToItem::DataBase failure", "Bucket DB out of synch.", MessageBoxButtons.OK);
                        return;
                    }
                    bc.SissleBucket = isSissBuck;
                    bc.BucketApplication = bucketApp;
                }
                else
                {
                    // External buckets are never added to the registry from stored rows.
                    if (Ut.IsExternalBucket(name))
                    {
                        return;
                    }
                    BucketClass bc = new BucketClass(name, s3Type);
                    bc.SissleBucket = isSissBuck;
                    bc.Name = name;
                    bc.OriginalName = origName;
                    bc.LocationName = locName;
                    bc.BucketApplication = bucketApp;
                    Ut.BucketInfo.Add(name, bc);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Loads every stored DBBucket row into Ut.DBBucketInfo. Per-row failures, such as a
        /// non-numeric status, are swallowed.
        /// </summary>
        public void DBReadBuckets()
        {
            string cmd = "SELECT *,rowid FROM " +
                            DBBucketNameTableName +
                            ";";
            SQLiteResultSet rss = db.Execute(cmd);
            while (rss.IsMoreData)
            {
                try
                {
                    DBBucketsArrayToItem(rss.GetRow());
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// The DBBucket table has three columns, so "SELECT *,rowid" yields id, name, dBStatus and
        /// then rowid. DBId is taken from position 3, the rowid, which for an integer primary key
        /// table equals id.
        /// </summary>
        public void DBBucketsArrayToItem(ArrayList arr)
        {
            try
            {
                int i = 0;
                string rowid = (string)arr[i++];
                string name = (string)arr[i++];
                string dBStatusStr = (string)arr[i++];
                int dBStatus = int.Parse(dBStatusStr);
                string dBIdStr = (string)arr[i++];
                int dBId = int.Parse(dBIdStr);

                DBBucketClass dBbc = new DBBucketClass("");
                dBbc.Name = name;
                dBbc.DBStatus = dBStatus;
                dBbc.DBId = dBId;

                // External buckets are read but not registered, matching S3BucketsArrayToItem.
                if (Ut.IsExternalBucket(dBbc.Name))
                {
                    return;
                }
                Ut.DBBucketInfo.Add(dBbc.Name, dBbc);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Three outcomes. A found row with rowid other than "0" gets its time, size and etag
        /// refreshed from the source item. A found row with rowid "0" is left alone. No row at all
        /// leads to InsertFile, which itself needs the parent folder to be recorded.
        /// </summary>
        public void LocalToRemoteFH(CentralCommMsg commMsg)
        {
            DBFileItem di = FindRemoteFile(commMsg.order);
            if (di != null)
            {
                if (di.rowid != "0")
                {
                    // Local file already recorded in db, so updated database.
                    IBaseFolderItem it = commMsg.order.SrcItem;
                    if (it != null)
                    {
                        UpdateFile(di.rowid, it);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Debug LocalToRemoteFH: it=commMsg.order.srcItem was null",
                            "Only for debugging ");
                    }
                }
            }
            else
            {
                // Local file not recorded in db, so inserting into database.
                InsertFile(commMsg);
            }
        }
        /// <summary>
        /// InsertFolder adds only this one folder, and only when its parent path is already
        /// recorded.
        /// </summary>
        public void RemoteMkDirFH(CentralCommMsg commMsg, DBBucketClass bc)
        {
            DBFileItem di = FindRemoteFolder(commMsg.order.Buck.NameS3);
            if (di != null)
            {
                return;
            }
            //  At this point, we need allocate the directory in question,
            //  plus all of the subdirectories on that path, if they aren't
            //  yet allocated.
            InsertFolder(commMsg.order.Buck, bc.DBId);
        }
        /// <summary>
        /// The new Directory row takes its parent's etag, size 0 and DateTime.Now as its time. This
        /// is local time, while Fill and InsertFile store UTC modify times.
        /// </summary>
        public void InsertFolder(BucketAndKeyName buck, int dbId)
        {
            DBFileItem di = FindRemoteFolder(buck.Parent);
            if (di == null)
            {
                return;
            }
            int newdir = InsertAFolder(buck.NameS3, buck.FileName, dbId);
            InsertAFile(di.rowid, newdir.ToString(), buck.FileName, DateTime.Now, 0, di.etag, dbId);
        }
        /// <summary>
        /// Removes only the file's Directory row, found through the order's folder and file name.
        /// </summary>
        public void DeleteKeyFH(CentralCommMsg commMsg)
        {
            DBFileItem di = FindRemoteFile(commMsg.order);
            if (di != null)
            {
                DeleteFile(di.rowid);
            }
        }
        /// <summary>
        /// Removes the folder's Directory row and then its DirectoryName row, found by dirId. Rows
        /// for the folder's contents are not touched here. Any exception is swallowed.
        /// </summary>
        public void DeleteDirFH(CentralCommMsg commMsg)
        {
            DBFileItem di = FindRemoteFolder(commMsg.order.SrcItem.Path);
            if (di != null)
            {
                try
                {
                    DeleteFile(di.rowid);
                    DeleteDir(di.dirId);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// If the bucket is mirrored, its mirror rows and DBBucket record go first. The S3Bucket
        /// row and the Ut.BucketInfo entry are removed in every case.
        /// </summary>
        public void S3DeleteBucketDirectoryAllFH(string buckName)
        {
            if (Ut.DBExists(buckName))
            {
                DeleteBucketDirectoryAll(buckName, Ut.DBBucketInfo[buckName].DBId.ToString());
            }
            string str = "DELETE FROM " +
            S3BucketNameTableName +
            " WHERE name = '" +
            DB.quotes(buckName) +
            "' ;";
            db.Execute(str);
            Ut.BucketInfo.Remove(buckName);
        }
        /// <summary>
        /// Deletes by dbId in DirectoryName and Directory and by id in DBBucket, then drops the
        /// registry entry. The loop runs this body twice, and a SQLite failure on one pass is shown
        /// without stopping the other pass.
        /// </summary>
        public void DeleteBucketDirectoryAll(string name, string sid)
        {
            if (DBMessageReciever.debuging)
            {
                MyMessageBox.Show("DeleteBucketDirectoryAll : Deletion of the Bucket '"
                    + name + "'. Did you expect this ? ", "Bucket DB about to be deleted", MessageBoxButtons.OK);
            }
            for (int k = 0; k < 2; k++)
            {
                try
                {
                    string str = "DELETE FROM " +
                    DirectoryNameTableName +
                    " WHERE dbId = '" +
                    DB.quotes(sid) +
                    "' ;";
                    string str2 = "DELETE FROM " +
                    DirectoryTableName +
                    " WHERE dbId = '" +
                    DB.quotes(sid) +
                    "' ;";

                    string str3 = "DELETE FROM " +
                    DBBucketNameTableName +
                    " WHERE id = '" +
                    DB.quotes(sid) +
                    "' ;";

                    db.Execute(str);
                    db.Execute(str2);
                    db.Execute(str3);
                    Ut.DBBucketInfo.Remove(name);
                }
                catch (SQLiteException e)
                {
                    MessageBox.Show("DeleteBucketDirectoryAll::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                }
            }
        }
        public void WriteAclFH(CentralCommMsg commMsg)
        {
        }
        /// <summary>
        /// A folder source becomes a mkdir, but only for mirrored buckets. A file source follows
        /// the same update-or-insert logic as LocalToRemoteFH, with the lookup given as explicit
        /// folder and file name.
        /// </summary>
        public void CopyLocalToRemoteFH(CentralCommMsg commMsg)
        {
            if (commMsg.order.SrcItem.IsFolder)
            {
                DBBucketClass bc = null;
                if (Ut.DBExists(commMsg.order.Buck.BucketName))
                {
                    bc = Ut.DBBucketInfo[commMsg.order.Buck.BucketName];
                    RemoteMkDirFH(commMsg, bc);
                }
            }
            else
            {
                DBFileItem di = FindRemoteFile(commMsg.order.RemoteFolderChanged, commMsg.order.Buck.FileName);
                if (di != null)
                {
                    if (di.rowid != "0")
                    {
                        // Local file already recorded in db, so updated database.
                        IBaseFolderItem it = commMsg.order.SrcItem;
                        if (it != null)
                        {
                            UpdateFile(di.rowid, it);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Debug LocalToRemoteFH: it=commMsg.order.srcItem was null",
                                "Only for debugging ");
                        }
                    }
                }
                else
                {
                    // Local file not recorded in db, so inserting into database.
                    InsertFile(commMsg);
                }
            }
        }
        /// <summary>
        /// An order is handled only when its Status is true and its bucket is mirrored with status
        /// DBOk.
        /// </summary>
        public bool IsSuitable(CentralCommMsg commMsg)
        {
            if (commMsg.order.Status)
            {
                if (IsDBBucket(commMsg.order.Buck.BucketName))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Starts at DBUninitialised, so an unknown bucket or any exception while reading the
        /// registry gives false.
        /// </summary>
        public static bool IsDBBucket(string buck)
        {
            int dbs = DBBucketClass.DBUninitialised;
            try
            {
                if (Ut.DBExists(buck))
                {
                    dbs = Ut.DBBucketInfo[buck].DBStatus;
                }
            }
            catch (Exception)
            {
            }
            return (dbs == DBBucketClass.DBOk);
        }
        public void CopyFH(CentralCommMsg commMsg)
        {
            if (IsSuitable(commMsg))
            {
                CopyLocalToRemoteFH(commMsg);
            }
        }
        /// <summary>
        /// The destination side is updated first. The same order object is then rewritten in place
        /// to point at the source (Buck and RemoteFolderChanged), so the caller sees the changed
        /// order afterwards. The second IsSuitable checks the source bucket, so a move between a
        /// mirrored and an unmirrored bucket updates only the mirrored side.
        /// </summary>
        public void MoveFH(CentralCommMsg commMsg)
        {
            if (IsSuitable(commMsg))
            {
                CopyLocalToRemoteFH(commMsg);
            }

            commMsg.order.Buck = commMsg.order.SourceCopy;
            commMsg.order.RemoteFolderChanged = commMsg.order.Buck.Parent;

            if (IsSuitable(commMsg))
            {
                if (commMsg.order.SrcItem.IsFolder)
                {
                    DeleteDirFH(commMsg);
                }
                else
                {
                    DeleteKeyFH(commMsg);
                }
            }
        }
        /// <summary>
        /// Looks up the file named by the order's key inside the order's changed remote folder.
        /// </summary>
        public DBFileItem FindRemoteFile(Order order)
        {
            return (FindRemoteFile(order.RemoteFolderChanged, order.Buck.FileName));
        }
        /// <summary>
        /// Two steps: the folder is found by its exact path, and the file is then found among rows
        /// with that parentId. The single-argument rowid lookup relies on the parent's rowid from
        /// the joined folder row. The false flag is passed for this single-table row, while joined
        /// rows elsewhere use the one-argument constructor.
        /// </summary>
        public DBFileItem FindRemoteFile(string dir, string name)
        {
            DBFileItem parent = FindRemoteFolder(dir);
            if (parent == null)
            {
                return null;
            }
            string query = "SELECT * FROM " +
            DirectoryTableName +
            " A WHERE A.parentId = '" +
            parent.rowid +
            "' and A.name = '" +
            DB.quotes(name) +
            "' ;";
            try
            {
                SQLiteResultSet rs = db.Execute(query);
                if (rs.IsMoreData)
                {
                    #region better method to access data
                    DBFileItem di = new DBFileItem(rs.GetRow(), false);
                    return di;
                    #endregion
                }
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("FindRemoteFile-string::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
            return null;
        }
        /// <summary>
        /// Joins on dirId, so only folder rows can match; file rows carry dirId 0.
        /// </summary>
        public DBFileItem FindRemoteFile(int id)
        {
            string query = "SELECT * FROM " +
                DirectoryTableName +
                " A," +
                DirectoryNameTableName +
                " B WHERE A.id = '" +
                id +
                "' and A.dirId = B.id ;";
            try
            {
                SQLiteResultSet rs = db.Execute(query);
                if (rs.IsMoreData)
                {
                    #region better method to access data
                    DBFileItem di = new DBFileItem(rs.GetRow());
                    return di;
                    #endregion
                }
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("FindRemoteFile-int::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
            return null;
        }
        /// <summary>
        /// Uses the same culture-formatted UTC date-and-time text as the insert paths, so an
        /// updated row keeps the stored format.
        /// </summary>
        public void UpdateFile(string rowid, IBaseFolderItem it)
        {
            try
            {
                UpdateFile(rowid, it.ModifyDateUtc.ToShortDateString() + " " + it.ModifyDateUtc.ToLongTimeString(),
                            it.Size.ToString(), it.Md5Hash);
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("UpdateFile::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Matches on rowid, which for a table with an integer primary key is the same value as id.
        /// </summary>
        public void UpdateFile(string rowid, string dt, string size, string etag)
        {
            try
            {
                List<NameValue> nv = new List<NameValue>();
                nv.Add(new NameValue("time", dt));
                nv.Add(new NameValue("size", size));
                nv.Add(new NameValue("etag", etag));
                sqlbuilder sqb = new sqlbuilder();
                string str = sqb.updateStrings(DirectoryTableName, nv);
                str = str + " where rowid = '" + DB.quotes(rowid) + "' ;";
                db.Execute(str);
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("UpdateFile::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Folder paths must match the stored string exactly, as written from item.Path or NameS3;
        /// no trailing-slash or case folding is done here.
        /// </summary>
        public DBFileItem FindRemoteFolder(string dir)
        {
            string query = "SELECT * FROM " +
                DirectoryTableName +
                " A," +
                DirectoryNameTableName +
                " B WHERE B.name = '" +
                DB.quotes(dir) +
                "' and A.dirId = B.id ;";
            try
            {
                SQLiteResultSet rs = db.Execute(query);
                if (rs.IsMoreData)
                {
                    #region better method to access data
                    DBFileItem di = new DBFileItem(rs.GetRow());
                    return di;
                    #endregion
                }
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("FindRemoteFolder::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
            return null;
        }
        /// <summary>
        /// Seeds two top-level entries with dbId 0. On empty tables: "/" gets DirectoryName id 1
        /// and Directory row 1 with parentId -1. "/$/" gets DirectoryName id 2 and Directory row 2
        /// with parentId 1. Fill's fixed parentId 2 places bucket roots under "/$/".
        /// </summary>
        public void InsertRoot()
        {
            int dbId = 0;
            string name = "/";
            int dirId = InsertAFolder(name, name, dbId);
            InsertAFile((-1).ToString(), dirId.ToString(), name, DateTime.Now, 0, "", dbId);

            string namedol = "/$/";
            int dirIdDol = InsertAFolder(namedol, namedol, dbId);
            InsertAFile("1", dirIdDol.ToString(), namedol, DateTime.Now, 0, "", dbId);
        }
        /// <summary>
        /// Returns the new DirectoryName id for the caller to store as the dirId of the folder's
        /// Directory row.
        /// </summary>
        public int InsertAFolder(string dirName, string name, int dbId)
        {
            try
            {
                {
                    #region Insert Dir
                    string[] arrdir = new string[3] { "null", DB.quotes(dirName), dbId.ToString() };
                    sqlbuilder sqb = new sqlbuilder();
                    string sqb_string = sqb.insertStrings(DirectoryNameTableName, arrdir);

                    db.Execute(sqb_string);
                    return (db.LastInsertID());
                    #endregion Insert Dir
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The eight values follow DirectoryVariableNames. parentid and dirId are written as given,
        /// and dirId "0" marks a file.
        /// </summary>
        public void InsertAFile(string parentid, string dirId, string name, DateTime dt, long size, string etag, int dbId)
        {
            try
            {
                {
                    #region Insert A File
                    string[] arrfil = new string[8] {
                            "null", parentid, dirId, DB.quotes(name),
                            dt.ToShortDateString() + " " + dt.ToLongTimeString(),
                            size.ToString(), etag, dbId.ToString()
                        };
                    sqlbuilder sqb2 = new sqlbuilder();
                    string sqb_string2 = sqb2.insertStrings(DirectoryTableName, arrfil);

                    db.Execute(sqb_string2);
                    db.LastInsertID();
                    #endregion Insert A Element
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Inserts only when the parent folder is recorded. The time is the source item's UTC
        /// modify time; without a source item, the order's display time is used, converted to UTC
        /// unless Options.TimeInUTC says it already is. Etag falls back to an empty string.
        /// </summary>
        public void InsertFile(CentralCommMsg commMsg)
        {
            DBFileItem parent = FindRemoteFolder(commMsg.order.Buck.Parent);
            DBBucketClass bc = Ut.DBBucketInfo[commMsg.order.Buck.BucketName];
            if (parent != null)
            {
                string dirId = "0";
                DateTime time = commMsg.order.SrcItem != null ? commMsg.order.SrcItem.ModifyDateUtc
                    : (Options.TimeInUTC ? commMsg.order.DtDisplay
                    : commMsg.order.DtDisplay.ToUniversalTime());
                InsertAFile(parent.rowid, dirId, commMsg.order.Buck.FileName, time,
                    commMsg.order.Size, commMsg.order.SrcItem != null ? commMsg.order.SrcItem.Md5Hash : "", bc.DBId);
            }
        }
        /// <summary>
        /// If the folder is already recorded, every Directory row of this bucket named
        /// Ut.OldFileAsDirectory is deleted, wherever it sits in the tree. If it is not recorded,
        /// it is inserted the way RemoteMkDirFH does.
        /// </summary>
        public void ConvertFolders(CentralCommMsg commMsg, DBBucketClass bc)
        {
            DBFileItem parent = FindRemoteFolder(commMsg.order.Buck.NameS3);
            if (parent != null)
            {
                try
                {
                    string pdbId = bc.DBId.ToString();
                    string str = "DELETE FROM " +
                        DirectoryTableName +
                        " WHERE dbId = '" +
                        pdbId +
                        "' and name = '" +
                        Ut.OldFileAsDirectory +
                        "' ;";
                    db.Execute(str);
                }
                catch (SQLiteException e)
                {
                    MessageBox.Show("ConvertFolders::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                    throw;
                }
            }
            else
            {
                InsertFolder(commMsg.order.Buck, bc.DBId);
            }
        }
        /// <summary>
        /// Deletes one Directory row by id; children that name it as parentId are kept.
        /// </summary>
        public void DeleteFile(string id)
        {
            try
            {
                string str = "DELETE FROM " +
                    DirectoryTableName +
                    " WHERE id = '" +
                    DB.quotes(id) +
                    "' ;";
                db.Execute(str);
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("DeleteFile::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Deletes one DirectoryName row by id, so the folder path can no longer be found through
        /// the dirId join.
        /// </summary>
        public void DeleteDir(string id)
        {
            try
            {
                string str = "DELETE FROM " +
                    DirectoryNameTableName +
                    " WHERE id = '" +
                    DB.quotes(id) +
                    "' ;";
                db.Execute(str);
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("DeleteDir::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Ensures the ACL tables exist and then stores the current option access list under the
        /// fixed name "FromS3", renaming the option object itself. Nothing is stored when no option
        /// list is set. SQLite errors are shown and not rethrown.
        /// </summary>
        public void SaveACLsDB()
        {
            try
            {
                AccessControlLists acl = new AccessControlLists();
                com.amazon.s3.AccessControlLists.DBCreate(db);
                if (Options.OptAccessControlList != null)
                {
                    Options.OptAccessControlList.Name = "FromS3";
                    acl.ACLists.Add("FromS3", Options.OptAccessControlList);
                    acl.DBStore(db);
                }
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("Save::Writing to DataBase failed", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// SQLite errors while loading are shown and swallowed, so the caller continues either way.
        /// </summary>
        public void LoadACLsDB()
        {
            try
            {
                AccessControlLists acl = new AccessControlLists();
                acl.DBLoad(db);
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("Load::Reading from DataBase failed", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Returns the raw rows of all Directory entries whose parentId equals id, that is, the
        /// direct children of one Directory row.
        /// </summary>
        public ArrayList Items(string id)
        {
            string query = "SELECT * FROM " +
                DirectoryTableName +
                " WHERE parentId = '" +
                DB.quotes(id) +
                "'  ORDER BY 'name';";
            try
            {
                SQLiteResultSet rs = db.Execute(query);
                return (rs.Rows);
            }
            catch (SQLiteException e)
            {
                MessageBox.Show(e.Message + " - " + db.errorMessage, "Items-id::DataBase failure", MessageBoxButtons.OK);
                throw;
            }
        }

        #region Batch Operations

        /// <summary>
        /// Drops and recreates only the Batch table. CreateTheDB calls it, and it can also be
        /// called alone to clear batches. A failed drop is ignored because the table may not exist
        /// yet.
        /// </summary>
        public void CreateBatch()
        {
            try
            {
                db.Execute("drop table " + BatchTableName);
            }
            catch
            {
            }
            try
            {
                #region Create Tables and Indeces
                sqlbuilder sqb = new sqlbuilder();
                string sqb_string = sqb.createString(BatchTableName, BatchVariableNames);
                db.Execute(sqb_string);
                #endregion
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("CreateBatch::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Values follow BatchVariableNames with an assigned id. After the insert, the whole
        /// in-memory batch cache is rebuilt from the table.
        /// </summary>
        public void InsertABatch(string name, string operation,
            string srcFolder, string srcFile, string dstFolder, string dstFile)
        {
            try
            {
                string[] arrBatch = new string[7] {
                    "null",
                    DB.quotes(name),
                    DB.quotes(operation),
                    DB.quotes(srcFolder),
                    DB.quotes(srcFile),
                    DB.quotes(dstFolder),
                    DB.quotes(dstFile)
                };
                sqlbuilder sqb = new sqlbuilder();
                string sqb_string = sqb.insertStrings(BatchTableName, arrBatch);

                db.Execute(sqb_string);
                db.LastInsertID();
                ReadBatches();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Removes a single batch step by id and then rebuilds the cache.
        /// </summary>
        public void DeleteBatchId(string id)
        {
            try
            {
                string str = "DELETE FROM " +
                    BatchTableName +
                    " WHERE id = '" +
                    DB.quotes(id) +
                    "' ;";
                db.Execute(str);
                ReadBatches();
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("DeleteFile::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Removes every step sharing this batch name and then rebuilds the cache, so the name
        /// disappears from Ut.Batches.BatchArr.
        /// </summary>
        public void DeleteBatch(string name)
        {
            try
            {
                string str = "DELETE FROM " +
                    BatchTableName +
                    " WHERE name = '" +
                    DB.quotes(name) +
                    "' ;";
                db.Execute(str);
                ReadBatches();
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("DeleteFile::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Rewrites all six text columns of one row by id, with each value passed through DB.quotes
        /// before sqlbuilder builds the update, and then rebuilds the cache.
        /// </summary>
        public void UpdateBatch(string id, string name, string operation,
            string srcFolder, string srcFile, string dstFolder, string dstFile)
        {
            try
            {
                List<NameValue> nv = new List<NameValue>();
                nv.Add(new NameValue("name", DB.quotes(name)));
                nv.Add(new NameValue("operation", DB.quotes(operation)));
                nv.Add(new NameValue("srcFolder", DB.quotes(srcFolder)));
                nv.Add(new NameValue("srcFile", DB.quotes(srcFile)));
                nv.Add(new NameValue("dstFolder", DB.quotes(dstFolder)));
                nv.Add(new NameValue("dstFile", DB.quotes(dstFile)));
                sqlbuilder sqb = new sqlbuilder();
                string str = sqb.updateStrings(BatchTableName, nv);
                str = str + " where id = '" + DB.quotes(id) + "' ;";
                db.Execute(str);
                ReadBatches();
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("UpdateBatch::DataBase failure", e.Message + " - " + db.errorMessage, MessageBoxButtons.OK);
                throw;
            }
        }
        /// <summary>
        /// Clears Ut.Batches.BatchArr before reading, so the cache afterwards holds exactly the
        /// rows of this query.
        /// </summary>
        public void ReadBatches()
        {
            string cmd = "SELECT *,rowid FROM " +
                            BatchTableName +
                            ";";
            SQLiteResultSet rss = db.Execute(cmd);
            Ut.Batches.BatchArr.Clear();
            while (rss.IsMoreData)
            {
                BatchArrayToItem(rss.GetRow());
            }
        }
        /// <summary>
        /// Position 0 is the id, followed by the six text columns; the rowid appended by the query
        /// is not read. Rows are grouped by batch name, with a list created on a name's first row
        /// and later steps appended in query order.
        /// </summary>
        public void BatchArrayToItem(ArrayList arr)
        {
            int i = 0;
            string rowid = (string)arr[i++];
            string name = (string)arr[i++];
            string operation = (string)arr[i++];
            string src_folder = (string)arr[i++];
            string src_file = (string)arr[i++];
            string dst_folder = (string)arr[i++];
            string dst_file = (string)arr[i++];

            try
            {
                BatchSpace.Batch batch = new BatchSpace.Batch(rowid, name, operation,
                    src_folder, src_file, dst_folder, dst_file);
                if (!Ut.Batches.BatchArr.ContainsKey(name))
                {
                    Ut.Batches.BatchArr.Add(name, new List<BatchSpace.Batch>());
                }
                Ut.Batches.BatchArr[name].Add(batch);
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
