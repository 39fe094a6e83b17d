/*
 * Keeps process-wide state and helpers for the bucket browser in static members: a registry of
 * known buckets keyed by decoded name, a bucket location cache, lists of folder markers,
 * compressed extensions and excluded folders, and flags read across threads. Bucket names from the
 * service pass through DWDecodeBucketName and, when they carry the MD5-of-access-key prefix,
 * through RemoveAccessKeyBucketName before they are stored or shown. Work for other threads is
 * sent as CentralCommMsg objects on the DB queue or the central queue, usually blocking on an
 * AutoResetEvent until it is handled. Other members hash strings and files, save and reload
 * split-transfer state in a text file, validate bucket, file and crypto inputs, and format sizes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using ThreadMessagesSpace;
using ThreadCentralSpace;
using S3Transfer.Forms;
using System.Collections;
using RC4Space;
using com.amazon.s3;
using AmazonFileSystem;
using DBSqlSpace;
using BatchSpace;
using OptionsSpace;
using System.Security.Cryptography;
using System.Windows.Forms;
using BaseFileSystem;

namespace Util
{
    public static class Ut
    {
        static private AmazonS3Transfer aST;
        static public AmazonS3Transfer AST
        {
            get { return Ut.aST; }
            set { Ut.aST = value; }
        }

        /// <summary>
        /// DB, S3 and Shell always return the fixed codes 2, 1 and 0; DebugItem compares an item's
        /// IntType with Shell.
        /// </summary>
        static public int DB
        {
            get { return 2; }
        }
        static public int S3
        {
            get { return 1; }
        }
        static public int Shell
        {
            get { return 0; }
        }

        /// <summary>
        /// The path is rebuilt on every read from the current working directory, so it moves if
        /// that directory changes during the run.
        /// </summary>
        static public string DBName
        {
            get { return System.IO.Directory.GetCurrentDirectory() + "\\" + "sissleDataBase.db"; }
        }

        private static string oldFileAsDirectory = "DirectoryDirectoryDirectory.dir";
        private static string fileAsDirectory = "";
        private static string endFileAsDirectory = "/";
        /// <summary>
        /// Cleared only when the user answers No to DirMarker's prompt, after which that prompt
        /// stays hidden for the rest of the process.
        /// </summary>
        private static bool ShowOldDirBox = true;

        static public string OldFileAsDirectory
        {
            get { return oldFileAsDirectory; }
            set { oldFileAsDirectory = value; }
        }

        static public string FileAsDirectory
        {
            get { return fileAsDirectory; }
            set { fileAsDirectory = value; }
        }

        static public string EndFileAsDirectory
        {
            get { return endFileAsDirectory; }
            set { endFileAsDirectory = value; }
        }

        /// <summary>
        /// Decides whether an object key stands for a folder. A key ending in the old-style marker
        /// always counts and may raise a warning, and so does a key equal to dir. The remaining
        /// test applies only when Options.Foreign is set: then a key ending with any FolderMarkers
        /// entry counts. Example: with Foreign off, a key ending in a FolderMarkers suffix still
        /// returns false.
        /// </summary>
        static public bool DirMarker(string key, string dir)
        {
            if (key.EndsWith(OldFileAsDirectory))
            {
                if (ShowOldDirBox)
                {
                    // MyMessageBox returns OK while a batch runs, and OK is not No, so a batch
                    // never turns this prompt off; only a user's No does.
                    if(MyMessageBox.Show(
                        "Old Style Directory Marker found, consider converting this bucket (while in bucket left click and select Tools / Convert Folder).\r\n" +
                        "Otherwise certain operations (copy, move) wll not work with this old style.\r\n" +
                        "Actually they should work but extremely slowly while the folders are being processed.\r\n\r\n" +
                        "Yes Simply dismisses this box,      No does the same but will not show this box again.", "Old style Folder Markers found", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        ShowOldDirBox = false;
                    }
                }
                return true;
            }

            if (key == dir) return true;   // the listed folder's own marker, as the program writes it

            // No further if not foreign
            if (!Options.Foreign)
                return false;

            // String.EndsWith here is case-sensitive and culture-sensitive, and the first matching
            // marker ends the search.
            foreach (string mkr in FolderMarkers)
            {
                if (key.EndsWith(mkr)) return true;
            }

            return false;
        }

        private static Batches batches = new Batches();
        static public Batches Batches
        {
            get { return Ut.batches; }
            set { Ut.batches = value; }
        }

        /// <summary>
        /// Returns the MD5 digest as 32 lowercase hex characters. Encoding.Default is the machine's
        /// ANSI code page, so a string with non-ASCII characters can hash differently on machines
        /// with other code pages. BucketNameIsBackup compares bucket names against this digest.
        /// </summary>
        static public string Md5Hash(string str)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] data = md5.ComputeHash(Encoding.Default.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hashes the stream from its current position to its end, so callers must rewind it first,
        /// as Md5HashFile does for the memory stream.
        /// </summary>
        static public string Md5Hash(Stream str)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] data = md5.ComputeHash(str);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("x2"));
            }
            return sb.ToString();

        }

        /// <summary>
        /// Hashes a local file in the form chosen for it. The gzip-compressed bytes are hashed only
        /// when compression is allowed, the file is non-empty and below Options.ZipSmallFilesSize,
        /// its extension is not in AlreadyCompressedTypes, and compression makes it smaller.
        /// Otherwise the raw bytes are hashed. Example: a 5,000-byte .txt file that gzips to 1,200
        /// bytes yields the hash of those 1,200 bytes, while one that gzips to 5,100 bytes falls
        /// back to the raw hash.
        /// </summary>
        static public string Md5HashFile(string str)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            
            FileStream fs = File.OpenRead(str);
            bool bComp = LetsCompress(str);
            bool bCompSmall = false;
            if (fs.Length > 0 && fs.Length < Options.ZipSmallFilesSize )
            {
                bCompSmall = true;
            }
            if (Options.AllowCompression)
            {
                if (bCompSmall)
                {
                    if (bComp)
                    {
                        using (MemoryStream msc = new MemoryStream())
                        {
                            // create the compressed stream
                            using (GZipStream cs = new GZipStream(msc, CompressionMode.Compress, true))
                            {
                                // copy contents into the compressed stream
                                byte[] d = new byte[1024];
                                int num = 0;
                                // Copies the file in 1024-byte chunks until Read returns 0, so the
                                // whole compressed file is held in memory, bounded by
                                // ZipSmallFilesSize.
                                while (true)
                                {
                                    num = fs.Read(d, 0, d.Length);
                                    if (num == 0)	// nothing read: eof
                                        break;
                                    cs.Write(d, 0, num);
                                }

                                // leaveOpen was passed as true, so closing cs flushes the gzip
                                // trailer into msc while msc stays open. msc.Length is then the
                                // final compressed size used in the comparison.
                                cs.Close();
                                if (msc.Length >= fs.Length)
                                {
                                    // Compressing left the file position at the end, so it must be
                                    // rewound or the hash would cover zero bytes.
                                    fs.Seek(0, SeekOrigin.Begin);
                                    byte[] data = md5.ComputeHash(fs);
                                    fs.Close();
                                    StringBuilder sb = new StringBuilder();
                                    for (int i = 0; i < data.Length; i++)
                                    {
                                        sb.Append(data[i].ToString("x2"));
                                    }
                                    return sb.ToString();
                                }
                                else
                                {
                                    fs.Close();
                                    // Rewound because writing left msc positioned at its end, and
                                    // Md5Hash(Stream) hashes from the current position.
                                    msc.Seek(0, SeekOrigin.Begin);
                                    string m = Md5Hash(msc);
                                    return m;

                                }
                            }
                        }
                    }
                }
            }

            // Reached for every case not returned above; nothing has read fs on these paths, so it
            // is still at its start.
            byte[] dataN = md5.ComputeHash(fs);
            fs.Close();

            StringBuilder sbN = new StringBuilder();
            for (int i = 0; i < dataN.Length; i++)
            {
                sbN.Append(dataN[i].ToString("x2"));
            }
            return sbN.ToString();

        }

        // Bucket type tests
        static public bool BucketNameIsBackup(string Name)
        {
            // A backup bucket name starts with the 32-character MD5 hex of Options.AwsAccessKeyId
            // followed by a dash. Example: with digest D, "D-photos" is a backup name and "photos"
            // is not.
            if (string.IsNullOrEmpty(Name)) return false;

            if (Name.StartsWith(Md5Hash(Options.AwsAccessKeyId) + "-")) return true;

            return false;
        }

        /// <summary>
        /// Strips the first 33 characters (32 hex digits plus the dash) without comparing them to
        /// the digest; callers test BucketNameIsBackup first. A name shorter than 33 characters
        /// comes back unchanged. Example: "D-photos" with a 32-character D returns "photos".
        /// </summary>
        static public string RemoveAccessKeyBucketName(string Name)
        {
            if (Name.Length < Md5Hash(Options.AwsAccessKeyId).Length + 1)
                return Name;
            else
                return Name.Substring(Md5Hash(Options.AwsAccessKeyId).Length + 1);
        }

        /// <summary>
        /// Maps a decoded name back to the OriginalName of its registry entry. For an unknown name
        /// the SortedList indexer throws KeyNotFoundException, which is caught, and the input is
        /// returned unchanged.
        /// </summary>
        static public string EncodeBucketName(string Name)
        {
            try
            {
                BucketClass bc = BucketInfo[Name];
                return bc.OriginalName;

            }
            catch (Exception)
            {
                return Name;

            }
        }

        /// <summary>
        /// Registry of known buckets. Entries are keyed by decoded display name with the backup
        /// prefix removed, or by the raw name when decoding failed, and are kept sorted by key.
        /// </summary>
        static private SortedList<string, BucketClass> bucketInfo = new SortedList<string, BucketClass>();
        static public SortedList<string, BucketClass> BucketInfo
        {
            get { return Ut.bucketInfo; }
            set { Ut.bucketInfo = value; }
        }

        static public bool BucketInfoExists(string key)
        {
            return BucketInfo.ContainsKey(key);
        }

        /// <summary>
        /// Sets every entry's SissleMkr to false. If AddToBucketInfo is then called for each bucket
        /// currently listed, the flag is set back to true for those, and SissleFalseMkrs returns
        /// the entries that were not seen again.
        /// </summary>
        static public void SetAllSissleMkrs()
        {
            foreach (BucketClass bc in BucketInfo.Values)
            {
                bc.SissleMkr = false;
            }
        }

        /// <summary>
        /// Returns the Name of each entry whose SissleMkr is still false, in key order. The list is
        /// empty when every entry is marked.
        /// </summary>
        static public List<string> SissleFalseMkrs()
        {
            List<string> bl = new List<string>();
            foreach (BucketClass bc in BucketInfo.Values)
            {
                if (!bc.SissleMkr)
                {
                    bl.Add(bc.Name);
                }
            }
            return bl;
        }

        /// <summary>
        /// A separate registry of DBBucketClass entries. DBExists reads the field directly, which
        /// is the same list the property returns.
        /// </summary>
        static private SortedList<string, DBBucketClass> dBBucketInfo = new SortedList<string, DBBucketClass>();
        static public SortedList<string, DBBucketClass> DBBucketInfo
        {
            get { return Ut.dBBucketInfo; }
            set { Ut.dBBucketInfo = value; }
        }

        static public bool DBExists(string key)
        {
            return dBBucketInfo.ContainsKey(key);
        }

        /// <summary>
        /// Produces the display form of a service bucket name: escapes are decoded, then the
        /// access-key prefix is removed if present. A malformed escape makes DWDecodeBucketName
        /// throw, and the raw name is returned instead.
        /// </summary>
        static public string DecodeTheName(string Name)
        {
            try
            {
                string nw = DWDecodeBucketName(Name);
                if (BucketNameIsBackup(nw))
                {
                    nw = RemoveAccessKeyBucketName(nw);
                }
                return nw;
            }
            catch (Exception)
            {
                return Name;
            }
        }

        /// <summary>
        /// On any thread not named "DBOperations", queues a CMTDBAddingToBucketInfo message
        /// carrying bc and blocks until procAre is signalled. On the DBOperations thread itself it
        /// does nothing.
        /// </summary>
        static public void AddingToBucketInfo(BucketClass bc)
        {
            // Outside the DBOperations thread the update has to go through the queue
            if (Thread.CurrentThread.Name != "DBOperations")
            {
                CentralCommMsg m = new CentralCommMsg(CMType.CMTDBAddingToBucketInfo, null, new AutoResetEvent(false));
                m.input = bc;
                DBMessageReciever.queueDB.ProduceAndWait(m, m.procAre);
            }
        }
        /// <summary>
        /// Checks only ExtBuckets.ExternalBuckets; a null or empty list counts as no match.
        /// List.Contains matching is exact and case-sensitive.
        /// </summary>
        static public bool IsExternalBucket(string buck)
        {
            return ExtBuckets.ExternalBuckets != null && ExtBuckets.ExternalBuckets.Count != 0 && ExtBuckets.ExternalBuckets.Contains(buck);
        }

        /// <summary>
        /// Registers a bucket name as returned by the service, keyed by its display form. External
        /// buckets are skipped, and known buckets only get SissleMkr set to true. A new entry uses
        /// BackUpMode when the access-key prefix is present and PlainMode otherwise, and is passed
        /// to AddingToBucketInfo. If decoding throws, the code after the catch registers the raw
        /// name instead.
        /// </summary>
        static public void AddToBucketInfo(string Name)
        {
            // loc stays empty on every path, so new entries have no location until GrabLocations
            // fills one in.
            string loc = "";
            string buckName = "";
            try
            {
                buckName = DWDecodeBucketName(Name);
                if (BucketNameIsBackup(buckName))
                {
                    string nw = RemoveAccessKeyBucketName(buckName);
                    if (IsExternalBucket(nw)) return;
                    
                    if (BucketInfoExists(nw))
                    {
                        BucketInfo[nw].SissleMkr = true;
                        return;
                    }

                    // The constructor receives the raw service name; Name is then overwritten with
                    // the stripped form that also serves as the key.
                    BucketClass bc = new BucketClass(Name, S3Type.BackUpMode);

                    bc.LocationName = loc;
                    bc.SissleMkr = true;
                    bc.Name = nw;
                    // The entry is added before the DB hand-off, so the in-memory registry already
                    // holds it while AddingToBucketInfo waits.
                    BucketInfo.Add(nw, bc);
                    AddingToBucketInfo(bc);
                }
                else
                {
                    if (IsExternalBucket(buckName)) return;

                    if (BucketInfoExists(buckName))
                    {
                        BucketInfo[buckName].SissleMkr = true;
                        return;
                    }

                    BucketClass bc = new BucketClass(Name, S3Type.PlainMode);

                    bc.LocationName = loc;
                    bc.SissleMkr = true;
                    bc.Name = buckName;
                    BucketInfo.Add(buckName, bc);
                    AddingToBucketInfo(bc);
                }

                return;
            }
            catch (Exception)
            {

            }

            if (IsExternalBucket(Name)) return;

            if (BucketInfoExists(Name))
            {
                BucketInfo[Name].SissleMkr = true;
                return;
            }

            // Fallback entry for a name that would not decode. It is keyed by the raw name, with
            // SissleBucket cleared and a separate BucketApplication value.
            BucketClass bcs = new BucketClass(Name, S3Type.PlainMode);
            bcs.SissleBucket = false;
            bcs.BucketApplication = BucketApplication.JungleDisk;

            bcs.LocationName = loc;
            bcs.SissleMkr = true;
            bcs.Name = Name;
            BucketInfo.Add(Name, bcs);
            AddingToBucketInfo(bcs);

            return;
        }

        /// <summary>
        /// Unless Options.Plain is set, each '_' plus the four hex digits after it becomes the
        /// single character with that code. Example: "my_0041bucket" becomes "myAbucket", since
        /// 0x41 is 'A'. Each pass rescans from the start of the current text. An underscore
        /// followed by fewer than four characters, or by non-hex text, throws; DecodeTheName and
        /// AddToBucketInfo catch this.
        /// </summary>
        static public string DWDecodeBucketName(string Name)
        {
            if (Options.Plain)
                return Name;
            else
            {
                StringBuilder sb = new StringBuilder(Name);
                int n = -1;
                do
                {
                    n = sb.ToString().IndexOf('_');
                    if (n >= 0)
                    {
                        string cs = sb.ToString().Substring(n + 1, 4);
                        int v = Int32.Parse(cs, System.Globalization.NumberStyles.AllowHexSpecifier); // The 'x' parse option 
                        sb[n] = (char)v;
                        sb.Remove(n + 1, 4);
                    }
                } while (n >= 0);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Lower-cases with the current culture when Options.ItemsInLowerCase is set; otherwise the
        /// name passes through unchanged.
        /// </summary>
        static public string EncodeName(string Name)
        {
            if (Options.ItemsInLowerCase)
            {
                return Name.ToLower();
            }
            else
            {
                return Name;
            }
        }

        /// <summary>
        /// Returns its input unchanged; NextMarker passes every marker through it.
        /// </summary>
        static public string DecodeName(string Name)
        {
            return Name;
        }

        /// <summary>
        /// A non-generic SortedList keyed by extension. LetsCompress treats any extension whose
        /// value is non-null as already compressed.
        /// </summary>
        static private SortedList alreadyCompressedTypes = new SortedList();
        static public SortedList AlreadyCompressedTypes
        {
            get { return Ut.alreadyCompressedTypes; }
            set { Ut.alreadyCompressedTypes = value; }
        }

        /// <summary>
        /// Suffixes that DirMarker treats as folder markers when Options.Foreign is set.
        /// </summary>
        static private ArrayList folderMarkers = new ArrayList();
        static public ArrayList FolderMarkers
        {
            get { return Ut.folderMarkers; }
            set { folderMarkers = value; }
        }

       /// <summary>
       /// Path.GetExtension keeps the leading dot and the result is lower-cased, so keys must be
       /// stored in lower case with the dot, for example ".zip". A file whose extension is not
       /// listed counts as compressible.
       /// </summary>
       static public bool LetsCompress(string file)
        {
            string ext = Path.GetExtension(file).ToLower();
            return Ut.AlreadyCompressedTypes[ext] == null;
        }

        static private SortedList contentTypes = new SortedList();
        static public SortedList ContentTypes
        {
            get { return Ut.contentTypes; }
            set { Ut.contentTypes = value; }
        }

        /// <summary>
        /// Name prefixes that CheckBaddies rejects.
        /// </summary>
        static private ArrayList badFolders = new ArrayList();
        static public ArrayList BadFolders
        {
            get { return Ut.badFolders; }
            set { Ut.badFolders = value; }
        }

        /// <summary>
        /// Returns false when name starts with any BadFolders entry, using case-sensitive,
        /// culture-sensitive StartsWith. Otherwise it returns true, including when the list is
        /// empty.
        /// </summary>
        static public bool CheckBaddies(string name)
        {
            foreach (string s in BadFolders)
            {
                if (name.StartsWith(s)) return false;
            }

            return true;
        }

        // Getting out Split information from a previous download in order to get size only
        // But folder driven so not dependent on any awsts being in worksheet
        static public void WriteManager(string folder, string bucket, string path, string slocalfolder, string sTag, ArrayList splits, ReadersDigest rd)
        {
            // Writes splits.txt in folder with one value per line, in this order: bucket, path,
            // local folder, tag, the five scalar fields of rd, the 256 box entries, the split
            // count, then start, end and done for each split. ReadManager reads the same order
            // back, so a change here must be matched there. A value containing a line break would
            // shift every later line. File.CreateText overwrites an existing file.
            using (StreamWriter sw = File.CreateText(PathBuilder.FormFile(folder, "splits.txt", PathBuilder.WindowSlash)))
            {
                sw.WriteLine(bucket);
                sw.WriteLine(path);
                sw.WriteLine(slocalfolder);
                sw.WriteLine(sTag);
                sw.WriteLine(rd.a);
                sw.WriteLine(rd.i);
                sw.WriteLine(rd.j);
                sw.WriteLine(rd.k);
                sw.WriteLine(rd.tmp);
                // Exactly 256 entries, matching the fixed count that ReadManager reads.
                for (int n = 0; n < 256; n++)
                {
                    sw.WriteLine(rd.box[n]);
                }
                sw.WriteLine(splits.Count.ToString());
                // The foreach casts each item, so any item in splits that is not a splitCell
                // throws InvalidCastException.
                foreach (splitCell split in splits)
                {
                    sw.WriteLine(split.start);
                    sw.WriteLine(split.end);
                    sw.WriteLine(split.done);
                }

                sw.Close();
            }

        }

        /// <summary>
        /// Parses the next line as an Int32. At end of file ReadLine returns null and Int32.Parse
        /// throws ArgumentNullException, so a truncated file fails the whole read.
        /// </summary>
        static int ReadInt(StreamReader sr)
        {
            return Int32.Parse(sr.ReadLine());
        }

        /// <summary>
        /// Restores the state written by WriteManager. Values go into rd and splits in place;
        /// splits is cleared first, so afterwards it holds only the file's cells. Parse errors
        /// propagate to the caller, and rd may already be partly overwritten when that happens.
        /// </summary>
        static public void ReadManager(string folder, out string bucket, out string path, out string slocalfolder, out string sTag, ArrayList splits, ReadersDigest rd)
        {
            sTag = "";
            using (StreamReader sr = File.OpenText(PathBuilder.FormFile(folder, "splits.txt", PathBuilder.WindowSlash)))
            {
                bucket = sr.ReadLine();
                path = sr.ReadLine();
                slocalfolder = sr.ReadLine();
                sTag = sr.ReadLine();
                rd.a = ReadInt(sr);
                rd.i = ReadInt(sr);
                rd.j = ReadInt(sr);
                rd.k = ReadInt(sr);
                rd.tmp = ReadInt(sr);
                for (int n = 0; n < 256; n++)
                {
                    rd.box[n] = ReadInt(sr);
                }
                // Number of split cells that follow; each cell takes three lines.
                int splitCount = ReadInt(sr);
                splits.Clear();
                for (int i = 0; i < splitCount; i++)
                {
                    splitCell split = new splitCell();
                    string ss = sr.ReadLine();
                    split.start = Int64.Parse(ss);
                    string se = sr.ReadLine();
                    split.end = Int64.Parse(se);
                    string sd = sr.ReadLine();
                    split.done = Int32.Parse(sd);
                    splits.Add(split);
                }

                sr.Close();
            }

        }

        /// <summary>
        /// Every exception is swallowed, so a file that cannot be deleted stays in place without
        /// any signal to the caller.
        /// </summary>
        static public void FileDelete(string sfile)
        {
            try
            {
                File.Delete(sfile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Like FileDelete, any failure, such as a non-empty folder with rec false, is silently
        /// ignored.
        /// </summary>
        static public void DirectoryDelete(string sfile, bool rec)
        {
            try
            {
                Directory.Delete(sfile, rec);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Joins name and newDir with a backslash through PathBuilder and creates the folder if it
        /// is missing; failures are swallowed.
        /// </summary>
        static public void MkDir(string name, string newDir, DateTime dt)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(PathBuilder.FormFolder(name, newDir, PathBuilder.WindowSlash));
                if (!di.Exists)
                {
                    di.Create();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Serialises the calls to Path.GetRandomFileName in GetFullTempName.
        /// </summary>
        static object thisLock = new Object();

        /// <summary>
        /// Returns a random file path under a "temp" folder of the current directory, creating that
        /// folder if needed. The file itself is not created.
        /// </summary>
        static public string GetFullTempName()
        {
            string sfile = "";
            lock (thisLock)
            {
                sfile = Path.GetRandomFileName();
            }
            string path = Directory.GetCurrentDirectory() + "\\" + "temp";
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
            {
                di.Create();
            }
            sfile = PathBuilder.FormFile(path, sfile, PathBuilder.WindowSlash);
            return sfile;
        }

        /// <summary>
        /// Same pattern for the "tempDrag" folder, but returns the folder path instead of a file
        /// path.
        /// </summary>
        static public string GetTempPath()
        {
            string path = Directory.GetCurrentDirectory() + "\\tempDrag";
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists)
            {
                di.Create();
            }
            return path;
        }

        // Removing the crlfs ensures that the template file we sent out is identical to the one we use
        static public void RemoveCRLFFromFile(string sfile)
        {
            // Reads at most the first 5000 characters. The file is rewritten only when at least
            // one CR or LF was found, and the rewrite contains just what was read, without any CR,
            // LF or NUL. Errors are swallowed.
            char[] text = null;
            int n = 0;
            try
            {
                if (File.Exists(sfile))
                {
                    using (StreamReader sr = File.OpenText(sfile))
                    {
                        text = new char[5000];
                        sr.Read(text, 0, text.Length);
                    }
                    char[] chk = new char[5000];
                    bool bClrf = false;
                    foreach (char ch in text)
                    {

                        // The buffer is zero-filled past what Read returned, so skipping NUL drops
                        // that unused tail as well as any NUL in the text.
                        if (ch == '\0') continue;
                        if (ch == '\n' || ch == '\r')
                        {
                            bClrf = true;
                            continue;
                        }

                        chk[n++] = ch;
                    }

                    if (bClrf)
                    {
                        using (StreamWriter sw = new StreamWriter(sfile, false))
                        {
                            sw.Write(chk, 0, n);
                        }
                    }

                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Checks IV and key string lengths for a numeric type code. Type 5 passes only when both
        /// are empty. Types 1 and 4 need exact lengths: IV 8 and key 8 for type 1; IV 8 and key 16
        /// or 24 for type 4. Type 3 needs IV and key of at least 16; any other code needs IV at
        /// least 8 and key at least 16. Example: type 4 with an 8-character IV and a 24-character
        /// key returns true; with a 20-character key it returns false.
        /// </summary>
        static public bool CheckOutCrypto(int type, string IV, string pass)
        {
            int ivlen = IV.Length;
            int passlen = pass.Length;

            if (type == 5 && ivlen == 0 && passlen == 0)
                return true;

            if (type == 5)
                return false;
            
            bool bD = false;
            int validivlen = 8;
            int validpasslen = 16;
            int validpass32 = 0;

            switch (type)
            {
                case 1:
                    validpasslen = 8;
                    bD = true;
                    break;

                case 3:
                    validpasslen = 16;
                    validivlen = 16;
                    break;

                case 4:
                    validpasslen = 16;
                    validpass32 = 24;
                    bD = true;
                    break;

            }

            if (bD)
            {
                if (ivlen == validivlen && (passlen == validpasslen || (validpass32 != 0 && passlen == validpass32)))
                {
                    return true;
                }

            }
            else
            {
                if (ivlen >= validivlen && passlen >= validpasslen)
                {
                    return true;
                }

            }

            return false;

        }
        /// <summary>
        /// Parses with the current culture. Any failure returns default(DateTime), which equals
        /// DateTime.MinValue, so a failed parse cannot be told apart from that value.
        /// </summary>
        static public DateTime DateParse(string stime)
        {
            DateTime dt;
            dt = new DateTime();
            try
            {
                dt = DateTime.Parse(stime);
            }
            catch (Exception)
            {
            }
            return dt;


        }

        /// <summary>
        /// volatile, so a value set on one thread is seen by MyMessageBox on another thread without
        /// a lock.
        /// </summary>
        static volatile private bool batchRunning = false;
        static public bool BatchRunning
        {
            get { return Ut.batchRunning; }
            set { Ut.batchRunning = value; }
        }

        /// <summary>
        /// Sends a bare command to the DB queue and blocks until procAre is signalled. A null
        /// output reads as false; any other output is cast to bool.
        /// </summary>
        static public bool DBMsgAndWait(CMType cmt)
        {
            CentralCommMsg ccm = new CentralCommMsg(cmt, null, new AutoResetEvent(false));
            DBMessageReciever.queueDB.ProduceAndWait(ccm, ccm.procAre);
            if (ccm.output == null) return false;
            return (bool)ccm.output;
        }

        /// <summary>
        /// Posts to the central queue with status true and returns at once. Unlike DBMsgAndWait, it
        /// neither waits nor reads a result.
        /// </summary>
        static public void TCMsg(CMType cmt)
        {
            CentralCommMsg ccmQ = new CentralCommMsg(cmt);
            ccmQ.status = true;
            ThreadCentral.QueueMC.Produce(ccmQ);
        }

        /// <summary>
        /// Maps a bucket name to its location string. SetLocationCache fills it and GrabLocations
        /// reads it.
        /// </summary>
        static private System.Collections.Generic.SortedList<string, string> LocationCache = new  System.Collections.Generic.SortedList<string, string>();


        static public Stopwatch StartWatch()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            return sw;
        }

        /// <summary>
        /// Expects the Stopwatch returned by StartWatch, passed as object; anything else throws
        /// InvalidCastException. Returns whole elapsed milliseconds.
        /// </summary>
        static public long StopWatch(object watch)
        {
            Stopwatch sw = (Stopwatch)watch;
            sw.Stop();
            return sw.ElapsedMilliseconds;
        }

        /// <summary>
        /// Uses decimal units with integer division and moves to a larger unit only above ten of
        /// it. Examples: 15,000,000,000 gives "15 GB", 5,000,000,000 gives "5,000 MB", 1,500 gives
        /// "1 KB", and 1,000 gives "1,000  b". Byte results have two spaces before "b".
        /// </summary>
        static public string PrintSize(long fileSize)
        {
            if (fileSize > 10000000000)
            {
                long sz = fileSize / 1000000000;
                return sz.ToString("#,0") + " GB";
            }

            if (fileSize > 10000000)
            {
                long sz = fileSize / 1000000;
                return sz.ToString("#,0") + " MB";
            }

            if (fileSize > 1000)
            {
                long sz = fileSize / 1000;
                return sz.ToString("#,0") + " KB";
            }

            if(fileSize > 0)
            {
            return fileSize.ToString("#,0") + "  b";
            }
            else if (fileSize == 0)
            {
                return 0.ToString("#,0") + "  b";
            }
            return 1.ToString("#,0") + "  b"; // tidy reporting infinitisimal file sizes
        }

        /// <summary>
        /// Copies BucketInfo's keys into a list and passes it to the list overload.
        /// </summary>
        static public void GrabLocations()
        {
            List<string> buckets = new List<string>();
            foreach(string key in Ut.BucketInfo.Keys)
            {
                buckets.Add(key);
            }
            GrabLocations(buckets);
        }
        /// <summary>
        /// Sets LocationName from the cache where possible and collects every other bucket into a
        /// single location worksheet. A bucket missing from BucketInfo makes the indexer throw; the
        /// catch clears sloc, so that bucket is queued like a cache miss. Nothing is sent when
        /// every bucket hit the cache.
        /// </summary>
        static public void GrabLocations(List<string> buckets)
        {
            string sloc;

            List<Order> ord = new List<Order>();
            foreach (string sbucket in buckets)
            {
                try
                {
                    sloc = Ut.GetLocationCache(sbucket);
                    if(!String.IsNullOrEmpty(sloc))
                    {
                        Ut.BucketInfo[sbucket].LocationName = sloc;
                    }
                }
                catch
                {
                    sloc = "";
                }

                if (String.IsNullOrEmpty(sloc))
                {
                    Order ordl = new OrdLocation(sbucket);
                    ord.Add(ordl);
                }
            }

            if (ord.Count > 0)
            {
                // The same AutoResetEvent is given to the worksheet and to ProduceAndWait, and
                // this thread blocks until that event is signalled.
                WorkSheet ws = new WorkSheet(Operations.OpLocation, ord);
                CentralCommMsg ccm = new CentralCommMsg(CMType.WorkSheetEditted, ws);
                ccm.status = true;
                ccm.procAre = new AutoResetEvent(false);
                ccm.workSheet.are = ccm.procAre;
                ThreadCentral.QueueMC.ProduceAndWait(ccm, ccm.procAre);
            }
        }

        static public void ClearLocationCache()
        {
            LocationCache.Clear();

        }
        /// <summary>
        /// Returns an empty string for an unknown bucket, which GrabLocations treats as a miss.
        /// </summary>
        static public string GetLocationCache(string key)
        {
            if (LocationCache.ContainsKey(key))
                return LocationCache[key];
            return "";
        }

        /// <summary>
        /// Inserts a new entry or overwrites an existing one.
        /// </summary>
        static public void SetLocationCache(string key, string loc)
        {
            if (LocationCache.ContainsKey(key))
            {
                LocationCache[key] = loc;
            }
            else
            {
                LocationCache.Add(key, loc);
            }
        }

        /// <summary>
        /// Splits the entries of all by whether their key appears in descr: matches go into the
        /// returned list, and the rest go into left, which is cleared first. Matching is exact
        /// string equality, and the scan costs the number of keys times the number of descr
        /// entries. Example: all {a,b,c} and descr [b,x] return {b} and leave {a,c} in left.
        /// </summary>
        static public System.Collections.Generic.SortedList<string, string> Intersect(System.Collections.Generic.List<string> descr, System.Collections.Generic.SortedList<string, string> all, System.Collections.Generic.SortedList<string, string> left)
        {
            System.Collections.Generic.SortedList<string, string> slsIntersect = new SortedList<string, string>();
            left.Clear();
            bool bf;
            foreach (string sall in all.Keys)
            {
                bf = false;
                foreach (string sdesc in descr)
                {
                    if (sall == sdesc)
                    {
                        slsIntersect.Add(sall, all[sall]);
                        bf = true;
                        break;
                    }
                }

                if (!bf)
                {
                    left.Add(sall, all[sall]);
                }

            }

            return slsIntersect;
        }

        public static bool BCurse
        {
            get { return bCurse; }
        }
        static bool bCurse = false;

        /// <summary>
        /// Sets the flag that BCurse reports: true while locks is true, false otherwise.
        /// </summary>
        public static void WaitCurse(bool locks)
        {
            bCurse = locks;
        }

        /// <summary>
        /// Rejects null, empty, and any name containing one of the characters listed below; every
        /// other character passes.
        /// </summary>
        static public bool CheckLegalChars(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;

            char[] CantContains = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            if (name.IndexOfAny(CantContains) != -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts 3 to 63 characters made only of lowercase letters, digits, dots and dashes. The
        /// name must start with a letter or digit, must not end with a dash and must not contain
        /// "-.". Char.IsLower accepts any Unicode lowercase letter, not only a to z. Example:
        /// "my-bucket.1" passes, while "My-bucket", "ab" and "a-.b" fail.
        /// </summary>
        static public bool CheckBucketLegalChars(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            foreach (char v in name)
            {
                if (Char.IsLower(v)) continue;
                if (Char.IsDigit(v)) continue;
                if (v == '.') continue;
                if (v == '-') continue;
                return false;

            }
            if (!Char.IsLetterOrDigit(name[0]))
            {
                return false;
            }

            if (name.Length < 3 || name.Length > 63)
            {
                return false;
            }

            if (name[name.Length - 1] == '-')
            {
                return false;
            }

            if (name.Contains("-."))
            {
                return false;
            }

            // A name formed like an IP address is not permitted
            int digits = 0;
            int dot = 0;
            foreach (char v in name)
            {
                if (Char.IsDigit(v))
                {
                    digits++;
                    continue;
                }
                if (v == '.')
                {
                    dot++;
                    continue;
                }
                return true;
            }

            if (dot == 3 && (digits > 3 && digits < 13))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads every property of item into locals, so a getter that throws fails here; for
        /// Shell-type folders it also reads GetFolder. Calls to this method are removed from builds
        /// without DEBUG defined.
        /// </summary>
        [Conditional("DEBUG")]
        static public void DebugItem(IBaseFolderItem item)
        {
            string x = item.Name;
            x = item.Path;
            bool y = item.IsFolder;
            bool z = item.IsFileSystem;
            z = item.IsBrowsable;
            x = item.Md5Hash;
            DateTime dt = item.ModifyDate;
            dt = item.ModifyDateUtc;
            long n = item.Size;
            x = item.Type;
            int ty = item.IntType;
            if (ty == Shell)
            {
                if (y)
                {
                    IBaseFolder ifold = item.GetFolder;
                }
            }
        }

        /// <summary>
        /// Reads Title, Path and ParentFolder of a folder in the same way; calls disappear unless
        /// DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        static public void DebugFolderItem(IBaseFolder item)
        {
            string x = item.Title;
            x = item.Path;
            x = item.ParentFolder.Path;
            bool bItem = false;
            if (bItem)
            {
                Shell32.Folder f = ((Shell32FileSystem.ShellFolder)item).Folder;
                x = f.Title;
            }

        }

        // Sometimes .Net DateTime.MinValue tests bad due to local time offset so 
        // we do a explicit creation 
        static public DateTime MyMinValue()
        {
            // Always returns DateTime.MinValue advanced by two days, so subtracting a time-zone
            // offset from it stays in range.
            bool bRight = true;
            if (bRight)
            {
                DateTime dt = DateTime.MinValue;
                TimeSpan ts = new TimeSpan(2, 0, 0, 0);
                DateTime dt2 = dt.Add(ts);
                return dt2;
            }
            else
            {
                return new DateTime(1970, 2, 1);
            }
        }

        /// <summary>
        /// Changes marker only when resp is truncated. Without a NextMarker, the next start is the
        /// later of the last key and the last common prefix.
        /// </summary>
        static public void NextMarker(ListBucketResponse resp, ref string marker)
        {
            if (resp.IsTruncated)
            {
                if (resp.NextMarker != null)
                {
                    marker = Ut.DecodeName(resp.NextMarker);
                }
                else
                {
                    if (resp.Entries.Count == 0) // If only there are only CommonPrefixEntries (case no files)
                        marker = ((CommonPrefixEntry)resp.CommonPrefixEntries[resp.CommonPrefixEntries.Count - 1]).Prefix;
                    else if (resp.CommonPrefixEntries.Count == 0) // if only there are only ListEntries (case no folders)
                        marker = ((ListEntry)resp.Entries[resp.Entries.Count - 1]).Key;
                    else
                    {
                        string key, pref;
                        key = ((ListEntry)resp.Entries[resp.Entries.Count - 1]).Key;
                        pref = ((CommonPrefixEntry)resp.CommonPrefixEntries[resp.CommonPrefixEntries.Count - 1]).Prefix;
                        // CompareTo is culture-sensitive and returns 1 when key sorts after pref;
                        // on a tie, or when pref sorts later, pref is used. Example: key "b/x.txt"
                        // and prefix "a/" give "b/x.txt".
                        if (key.CompareTo(pref) == 1)
                            marker = key;
                        else
                            marker = pref;
                    }
                    marker = Ut.DecodeName(marker);
                }
            }
        }

        /// <summary>
        /// vers needs at least four entries; {2, 1, 0, 7} gives "2.1.0 Revision 7".
        /// </summary>
        static public string Version(int[] vers)
        {
            return vers[0].ToString() + "." + vers[1].ToString() + "." + vers[2].ToString() + " Revision " + vers[3].ToString();
        }

        /// <summary>
        /// Returns only the major number of Environment.OSVersion, so versions that share a major
        /// number look the same.
        /// </summary>
        static public int GetOS()
        {
            OperatingSystem osV = System.Environment.OSVersion;
            System.Version ver = osV.Version;
            return ver.Major;
        }

        /// <summary>
        /// Applies Options.Filters as case-insensitive regular expressions. With no filters every
        /// name passes. When IncOrExc is true, a name passes only if some pattern matches; when it
        /// is false, a name passes only if no pattern matches. Example: the filter \.tmp$ in
        /// exclude mode rejects "a.tmp" and keeps "a.txt". Each pattern is compiled again on every
        /// call, and an invalid pattern throws ArgumentException.
        /// </summary>
        static public bool FilterFile(string sname)
        {
            bool bNot = false;
            if (Options.Filters.Count == 0)
                return true;

            if (Options.IncOrExc)
            {
                foreach (string s in Options.Filters)
                {
                    Regex re = new Regex(s, RegexOptions.IgnoreCase);
                    bool b = re.Match(sname).Success;
                    if (b)
                    {
                        bNot = true;
                        break;
                    }
                }

                if (!bNot)
                    return false;

                bNot = true;
            }
            else
            {
                foreach (string s in Options.Filters)
                {
                    Regex re = new Regex(s, RegexOptions.IgnoreCase);
                    bool b = re.Match(sname).Success;
                    if (b)
                    {
                        bNot = true;
                        break;
                    }
                }

                if (bNot)
                    return false;

                bNot = true;
            }
            return bNot;
        }
    }

    /// <summary>
    /// Holds the external bucket names that IsExternalBucket checks and AddToBucketInfo skips. The
    /// add, remove and clear helpers act on whatever list is passed in.
    /// </summary>
    public static class ExtBuckets
    {
        private static System.Collections.Generic.List<string> externalBuckets = new System.Collections.Generic.List<string>();

        public static List<string> ExternalBuckets
        {
            get { return ExtBuckets.externalBuckets; }
            set { ExtBuckets.externalBuckets = value; }
        }
        
        /// <summary>
        /// Adds bucket only when no equal string is already present, so lists filled only through
        /// this method contain no duplicates.
        /// </summary>
        public static void AddExternalBucket(string bucket, List<string> external)
        {
            Predicate p1 = new Predicate(bucket);

            if (!external.Exists(p1.Compare))
                external.Add(bucket);
        }

        /// <summary>
        /// List.Remove removes only the first equal entry and does nothing when there is none.
        /// </summary>
        public static void RemoveExternalBucket(string bucket, List<string> external)
        {
            external.Remove(bucket);
        }
        public static void ClearExternalBucket(List<string> external)
        {
            external.Clear();
        }

        // The following class just to provide a string argument to the predicate external.Exists(p1.compare)
        class Predicate
        {
            private string sval;
            public Predicate(string sv)
            {
                sval = sv;
            }

            public bool Compare(string sbuck)
            {
                return sbuck == sval;
            }
        }


    }
}
