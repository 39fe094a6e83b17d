/*
 * Defines the order objects that describe a single S3 or local file operation. BaseOrder carries
 * the operation codes, status, error and a per-order key, and DisplayOrder adds the source text,
 * time and size. Order adds the bucket or key, the folders, the source item and the S3 properties.
 * Each Ord* subclass constructor fills in the fields its operation needs and reads Options for the
 * time format and S3 properties at construction time.
 */
namespace ThreadMessagesSpace
{
    using System;
    using System.Threading;

    using Util;
    using BaseFileSystem;
    using AmazonFileSystem;
    using OptionsSpace;
    using com.amazon.s3;

    /// <summary>
    /// Pairs two strings as public mutable fields with no checks, so either may be null.
    /// </summary>
    public class TwoStrings
    {
        public string string1;
        public string string2;
        public TwoStrings(string _string1, string _string2)
        {
            string1 = _string1;
            string2 = _string2;
        }
    }
    
    /// <summary>
    /// Declares SourceCopy and Meta as virtual properties whose get and set accessors both throw
    /// CalvotecException with code 4000. No class in this file overrides them, so touching either
    /// property on any of these orders throws.
    /// </summary>
    public class OrderVirtual
    {
        /// <summary>
        /// Each message is a prefix joined with the property name, for example "get not implemented
        /// for Meta".
        /// </summary>
        private static string getStr = "get not implemented for ";
        private static string setStr = "set not implemented for ";

        public virtual BucketAndKeyName SourceCopy
        {
            get
            {
                throw new com.amazon.s3.CalvotecException(4000, getStr + "SourceCopy");
            }
            set
            {
                throw new com.amazon.s3.CalvotecException(4000, setStr + "SourceCopy");
            }
        }
        public virtual System.Collections.SortedList Meta
        {
            get
            {
                throw new com.amazon.s3.CalvotecException(4000, getStr + "Meta");
            }
            set
            {
                throw new com.amazon.s3.CalvotecException(4000, setStr + "Meta");
            }
        }

    }

    public class BaseOrder : OrderVirtual
    {
        /// <summary>
        /// This counter is shared by all orders and starts at 1. Each constructor bumps it with
        /// Interlocked.Increment, so the first order gets 2 and the next gets 3, with no repeats
        /// across threads. The counter wraps to int.MinValue after int.MaxValue, and values stay
        /// distinct only while nobody reassigns KeyIndex.
        /// </summary>
        static int keyIndexCnt = 1;

        Operations op;
        FHOperations fop;
        int eventStopIndex;
        bool status;
        string error;
        int keyIndex;

        
        /// <summary>
        /// A new order starts with eventStopIndex -1, status true, an empty error and both
        /// operation codes set to their not-set values.
        /// </summary>
        public BaseOrder()
        {
            eventStopIndex = -1;
            status = true;
            error = "";
            keyIndex = Interlocked.Increment(ref keyIndexCnt);
            op = Operations.OpNotSet;
            fop = FHOperations.FHNotSet;
        }

        public Operations Op
        {
            get
            {
                return op;
            }
            set
            {
                op = value;
            }
        }

        public FHOperations Fop
        {
            get
            {
                return fop;
            }
            set
            {
                fop = value;
            }
        }

        public int EventStopIndex
        {
            get
            {
                return eventStopIndex;
            }
            set
            {
                eventStopIndex = value;
            }
        }

        public bool Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        public int KeyIndex
        {
            get
            {
                return keyIndex;
            }
            set
            {
                keyIndex = value;
            }
        }
        public string Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }
    }

    public class DisplayOrder : BaseOrder
    {
        string from;
        DateTime dtDisplay;
        long size;


        /// <summary>
        /// The display time defaults to local DateTime.Now. Subclasses below replace it with the
        /// source item's modify time.
        /// </summary>
        public DisplayOrder()
        {
            from = "";
            size = 0;
            dtDisplay = DateTime.Now;
        }

        public string From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }

        public DateTime DtDisplay
        {
            get
            {
                return dtDisplay;
            }
            set
            {
                dtDisplay = value;
            }
        }
        public long Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
    }

    public class Order : DisplayOrder
    {
        public string DestFolder { get; set; }
        public BucketAndKeyName Buck { get; set; }
        public string LocalFileName { get; set; }
        public int IntTypeSrc { get; set; }
        public string RemoteFolderChanged { get; set; }
        public bool BFolder { get; set; }
        public IBaseFolderItem SrcItem { get; set; }

        public S3Properties S3p { get; set; }


        /// <summary>
        /// Gives every order a default BucketAndKeyName, so Buck is never null unless it is
        /// reassigned. LocalFileName, SrcItem and S3p stay null unless a subclass sets them.
        /// </summary>
        public Order()
        {
            Buck = new BucketAndKeyName();
            DestFolder = "";
            IntTypeSrc = Ut.Shell;
            RemoteFolderChanged = "";
            BFolder = false;
        }

        /// <summary>
        /// Sets Status and Error together, so the two values describe the same transfer result.
        /// </summary>
        public void OrdTransferStatusInfoChange(bool status, String error)
        {
            Status = status;
            Error = error;
        }
    }

    /// <summary>
    /// Lists a remote folder. The same string becomes From and DestFolder and is parsed into Buck.
    /// </summary>
    public class OrdGrabItems : Order
    {
        public OrdGrabItems(string from)
        {
            Op = Operations.OpGrabItems;
            Fop = FHOperations.FHListFolder;
            From = from;
            DestFolder = from;
            Buck = new BucketAndKeyName(from);
            BFolder = true;
            IntTypeSrc = Ut.S3;
            S3p = Options.S3PropertiesGlobal;
        }
    }

    /// <summary>
    /// Carries the bucket name only in DestFolder. Buck keeps its default value, and S3p is left
    /// null.
    /// </summary>
    public class OrdLocation : Order
    {
        public OrdLocation(string bucketshort)
        {
            Op = Operations.OpLocation;
            Fop = FHOperations.FHGetLocation;
            DestFolder = bucketshort;
            BFolder = true;
            IntTypeSrc = Ut.S3;
        }
    }






    /// <summary>
    /// Always builds a file upload: Fop and BFolder are fixed whatever src.IsFolder says. The S3
    /// key joins destFolder with src.Path using the S3 slash, and src must be non-null because its
    /// members are read at once.
    /// </summary>
    public class OrdLocalToRemoteFile : Order
    {
        public OrdLocalToRemoteFile(IBaseFolderItem src, string destFolder)
        {
            Op = Operations.OpLocalToRemote;
            Fop = FHOperations.FHLocalToRemoteFile;
            DestFolder = destFolder;
            BFolder = false;
            SrcItem = src;
            Buck = new BucketAndKeyName(PathBuilder.FormFileFromPath(destFolder, src.Path, PathBuilder.S3Slash));
            RemoteFolderChanged = destFolder;
            From = src.Path;
            Size = src.Size;
            // Options.TimeInUTC picks between the UTC and the local modify time; the same choice
            // is repeated in each subclass below.
            DtDisplay = Options.TimeInUTC ? src.ModifyDateUtc : src.ModifyDate;
            IntTypeSrc = Ut.Shell;
            S3p = Options.S3PropertiesGlobal;
        }
    }


    /// <summary>
    /// The Fop value depends on src.IsFolder. RemoteFolderChanged is set to the local item's own
    /// path, and no S3 properties are attached.
    /// </summary>
    public class OrdLocalDelete : Order
    {
        public OrdLocalDelete(IBaseFolderItem src)
        {
            Op = Operations.OpDeleteLocal;
            Fop = (src.IsFolder) ? FHOperations.FHDeleteLocalFolder : FHOperations.FHDeleteLocalFile;
            BFolder = src.IsFolder;
            SrcItem = src;
            RemoteFolderChanged = SrcItem.Path;
            From = src.Path;
            Size = src.Size;
            DtDisplay = Options.TimeInUTC ?  src.ModifyDateUtc : src.ModifyDate;
            IntTypeSrc = Ut.Shell;
        }
    }


    /// <summary>
    /// Parses the remote path into Buck. It builds the local target name from destFolder and
    /// src.Path using the Windows slash.
    /// </summary>
    public class OrdRemoteToLocal : Order
    {

        public OrdRemoteToLocal(IBaseFolderItem src, string destFolder)
        {
            Op = Operations.OpRemoteToLocal;
            Fop = (src.IsFolder) ? FHOperations.FHRemoteToLocalFolder : FHOperations.FHRemoteToLocalFile;
            Buck = new BucketAndKeyName(src.Path);
            LocalFileName = PathBuilder.FormFileFromPath(destFolder, src.Path, PathBuilder.WindowSlash);
            DestFolder = destFolder;
            SrcItem = src;
            BFolder = src.IsFolder;
            From = src.Path;
            Size = src.Size;
            DtDisplay = Options.TimeInUTC ? src.ModifyDateUtc : src.ModifyDate;
            IntTypeSrc = Ut.S3;
            S3p = Options.S3PropertiesGlobal;

        }
    }



    /// <summary>
    /// The caller supplies the operation pair, so one class serves several remote operations. S3p
    /// is not set here.
    /// </summary>
    public class OrdSimpleRemoteOp : Order
    {
        public OrdSimpleRemoteOp(Operations op, FHOperations fop, IBaseFolderItem src, string destFolder)
        {
            Op = op;
            Fop = fop;
            SrcItem = src;
            BFolder = src.IsFolder;
            Buck = new BucketAndKeyName(src.Path);
            DestFolder = destFolder;
            From = src.Path;
            Size = src.Size;
            DtDisplay = Options.TimeInUTC ? src.ModifyDateUtc : src.ModifyDate;
            IntTypeSrc = Ut.S3;
        }
    }

    /// <summary>
    /// Builds its order from a path string alone, so SrcItem stays null, From stays empty and Size
    /// stays 0.
    /// </summary>
    public class OrdWriteAclDlg : Order
    {
        public OrdWriteAclDlg(Operations op, FHOperations fop, string from)
        {

            Op = op;
            Fop = fop;
            S3p = Options.S3PropertiesGlobal;
            IntTypeSrc = Ut.S3;
            Buck = new BucketAndKeyName(from);
        }
    }

    /// <summary>
    /// Fixes the operation pair to the ACL write codes and passes everything else to
    /// OrdSimpleRemoteOp, so S3p is left null here too.
    /// </summary>
    public class OrdWriteAcl : OrdSimpleRemoteOp
    {
        public OrdWriteAcl(IBaseFolderItem src, string destFolder) : base(Operations.OpWriteAcl, FHOperations.FHWriteAcl, src, destFolder)
        {
        }
    }
}
