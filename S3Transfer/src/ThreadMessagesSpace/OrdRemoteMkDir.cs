/*
 * The order that creates a folder on Amazon S3: the folder's key gets a folder marker. It is made
 * for a local folder being uploaded or synchronised (the src forms), for a folder typed in the GUI
 * (the two-argument form, whose Fop the caller changes to FHGUIRemoteMkDir) and as the base of
 * OrdRemoteMkBck. dummyOperation marks a folder that only gives the work its structure: FileHandling
 * then reports it done without creating anything. BFolder is true, so ExecuteWorkSchedule runs it
 * with the folder work before the files.
 */
namespace ThreadMessagesSpace
{
    using System;

    using Util;
    using BaseFileSystem;
    using AmazonFileSystem;
    using OptionsSpace;

    public class OrdRemoteMkDir : Order
    {
        public bool dummyOperation;

        public OrdRemoteMkDir(string bck, string key, string destFolder, string from)
        {
            Op = Operations.OpRemoteMkDir;
            Fop = FHOperations.FHRemoteMkDir;
            // the key of a folder always ends with the slash, so its marker names a folder
            Buck = new BucketAndKeyName(PathBuilder.FormFolder("/$/" + bck, key, "/"));
            RemoteFolderChanged = Buck.NameS3;
            DestFolder = destFolder;
            BFolder = true;
            From = from;
            Size = 0;
            DtDisplay = DateTime.Now;
            IntTypeSrc = Ut.S3;
            S3p = Options.S3PropertiesGlobal;
            dummyOperation = false;
        }

        public OrdRemoteMkDir(string bck, string key)
            : this(bck, key, "", "")
        {
            From = Buck.NameS3;
        }

        public OrdRemoteMkDir(string bck, string key, string destFolder, IBaseFolderItem src)
            : this(bck, key, destFolder, src.Path)
        {
            SrcItem = src;
            Size = src.Size;
            DtDisplay = Options.TimeInUTC ? src.ModifyDateUtc : src.ModifyDate;
            IntTypeSrc = src.IntType;
        }

        public OrdRemoteMkDir(string bck, string key, string destFolder, IBaseFolderItem src, bool dummyOp)
            : this(bck, key, destFolder, src)
        {
            dummyOperation = dummyOp;
        }
    }
}
