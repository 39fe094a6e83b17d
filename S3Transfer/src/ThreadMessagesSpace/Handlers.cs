/*
 * Builds the work orders, context objects and message types passed between threads, a blocking
 * queue that carries them, and a factory that picks database-backed or S3-backed file-system
 * objects. Order subclasses fill in the operation codes, the bucket/key path (Buck) and the
 * destination for one remote action. Contexts and worksheets are wrapped in message objects, which
 * are placed on a ThreadMessages queue for another thread to consume. With ProduceAndWait the
 * sender blocks until the consumer signals the message's AutoResetEvent, then reads the reply from
 * the same message object. ConstructFolderItem uses that round trip to run a lookup on the
 * database queue.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Threading;
using System.Diagnostics;
using System.Security.Cryptography;

using BaseFileSystem;
using AmazonFileSystem;
using S3Transfer.Forms;
using DBFileSystem;
using WindowForms;
using Util;
using OptionsSpace;
using ThreadMessagesSpace;
using com.amazon.s3;

namespace ThreadMessagesSpace
{
    /// <summary>
    /// Remote copy order: keeps the path the base constructor put in Buck as the copy source, then
    /// points Buck at the destination.
    /// </summary>
    public class OrdCopy : OrdSimpleRemoteOp
    {
        /// <summary>
        /// Source path, captured before Buck is overwritten with the destination; exposed through
        /// SourceCopy.
        /// </summary>
        private BucketAndKeyName srcBuck;

        public OrdCopy(Operations op, FHOperations fop, IBaseFolderItem src, string destFolder)
            : base(op, fop, src, destFolder)
        {
            // Must run before Buck is reassigned below; otherwise the source path is lost.
            srcBuck = Buck;
            if (destFolder.EndsWith("/*"))
                DestFolder = DestFolder.Substring(0, destFolder.IndexOf("/*") + 1) + src.Name;
            // From here Buck is the destination, and RemoteFolderChanged is its parent folder, the
            // folder whose contents change.
            Buck = new BucketAndKeyName(DestFolder);
            RemoteFolderChanged = Buck.Parent;
        }

        public override BucketAndKeyName SourceCopy
        {
            get
            {
                return srcBuck;
            }
            set
            {
                srcBuck = value;
            }
        }
    }

    public class OrdMove : OrdSimpleRemoteOp
    {
        public BucketAndKeyName srcBuck;

        public OrdMove(Operations op, FHOperations fop, IBaseFolderItem src, string destFolder)
            :
            base(op, fop, src, destFolder)
        {
            // Captured before the reassignment two lines down, so SourceCopy returns the original
            // location.
            srcBuck = Buck;
            if (destFolder.EndsWith("/*")) DestFolder = DestFolder.Substring(0, destFolder.IndexOf("/*") + 1) + src.Name;
            Buck = new BucketAndKeyName(DestFolder);
            RemoteFolderChanged = Buck.Parent;
        }

        public override BucketAndKeyName SourceCopy
        {
            get
            {
                return srcBuck;
            }
            set
            {
                srcBuck = value;
            }
        }
    }

    /// <summary>
    /// Remote delete: the item's IsFolder flag chooses between the folder and file delete codes,
    /// and the changed folder is the parent of the deleted path.
    /// </summary>
    public class OrdDeleteRemote : OrdSimpleRemoteOp
    {
        public OrdDeleteRemote(IBaseFolderItem src, string destFolder)
            : base(Operations.OpDeleteRemote, src.IsFolder ? FHOperations.FHDeleteRemoteFolder : FHOperations.FHDeleteRemoteFile, src, destFolder)
        {
            RemoteFolderChanged = Buck.Parent;
        }

    }

    /// <summary>
    /// Folder synchronisation fill order, carrying the FHGetUTC code.
    /// </summary>
    public class OrdSynchFill : OrdSimpleRemoteOp
    {
        public OrdSynchFill(IBaseFolderItem src, string destFolder)
            : base(Operations.OpSynchFolderFill, FHOperations.FHGetUTC, src, destFolder)
        {
            DestFolder = ""; //deletes anything put in here by OrderSimple
        }
    }

    /// <summary>
    /// Metadata order for one S3 object: stores the caller's SortedList and returns it through the
    /// Meta override.
    /// </summary>
    public class OrdMetaData : Order
    {
        SortedList meta;

        /// <summary>
        /// The list is stored by reference, so later edits by the caller show through Meta.
        /// </summary>
        public OrdMetaData(string name, SortedList met)
        {
            meta = met;
            Op = Operations.OpMetdata;
            Fop = FHOperations.FHMetdata;
            Buck = new BucketAndKeyName(name);
            BFolder = false;
            IntTypeSrc = Ut.S3;
        }

        public override SortedList Meta
        {
            get
            {
                return meta;
            }
            set
            {
                meta = value;
            }
        }
    }

    /// <summary>
    /// Order to rewrite an S3 object's metadata in place.
    /// </summary>
    public class OrdChangeMetaData : Order
    {
        public OrdChangeMetaData(string name) : this(name, 0L) { } //changing meta does not allow changing size, so don't bother
        /// <summary>
        /// Size is recorded only for the order's own bookkeeping; the one-argument overload passes
        /// 0.
        /// </summary>
        public OrdChangeMetaData(string name, long size)
        {
            Op = Operations.OpChangeMetdata;
            Fop = FHOperations.FHChangeMetdata;
            Buck = new BucketAndKeyName(name);
            BFolder = false;
            IntTypeSrc = Ut.S3;
            // Source and destination are the same object path, because the metadata change is made
            // in place.
            From = Buck.NameS3;
            DestFolder = From;
            Size = size;
            DtDisplay = DateTime.Now;
        }
    }

    /// <summary>
    /// Bucket-creation order, built on the make-directory order with the path reset to the bucket
    /// root.
    /// </summary>
    public class OrdRemoteMkBck : OrdRemoteMkDir
    {
        public OrdRemoteMkBck(string buck, string key, string destFolder, S3Properties s3p, string from)
            : base(buck, key, destFolder, from)
        {
            Fop = FHOperations.FHRemoteMkBck;
            // Overrides whatever the base constructor built from buck and key. The path is always
            // the bucket root "/$/" + buck + "/", for example "/$/photos/", and that same string
            // becomes DestFolder and the changed folder.
            Buck = new BucketAndKeyName("/$/" + buck + "/");
            RemoteFolderChanged = Buck.NameS3;
            DestFolder = "/$/" + buck + "/";
            S3p = s3p;
        }

        /// <summary>
        /// Short form for a bare bucket: chains with empty key, destination and from strings, then
        /// assigns the same bucket-root values again.
        /// </summary>
        public OrdRemoteMkBck(string buck, S3Properties s3p)
            : this(buck, "", "", s3p, "")
        {
            Fop = FHOperations.FHRemoteMkBck;
            Buck = new BucketAndKeyName("/$/" + buck + "/");
            RemoteFolderChanged = Buck.NameS3;
            DestFolder = "/$/" + buck + "/";
            S3p = s3p;
        }

    }

    /// <summary>
    /// Tool order that runs the folder-conversion operation on an S3 path. It is always marked as a
    /// folder, with size 0.
    /// </summary>
    public class OrdConvertDir : Order
    {
        public OrdConvertDir(string bck, string key, string destFolder, string from)
        {
            Op = Operations.OpTool;
            Fop = FHOperations.FHConvertFolders;
            // Path is "/$/" + bucket + "/" + key. With the one-argument constructor the key is
            // empty, giving the bucket root, for example "/$/b/".
            Buck = new BucketAndKeyName("/$/" + bck + "/" + key);
            RemoteFolderChanged = Buck.NameS3;
            BFolder = true;
            DestFolder = Buck.NameS3;
            From = from;
            Size = 0;
            DtDisplay = DateTime.Now;
            IntTypeSrc = Ut.S3;
        }

        /// <summary>
        /// Converts a whole bucket: the key, destination and from strings are all empty.
        /// </summary>
        public OrdConvertDir(string buck)
            : this(buck, "", "", "")
        {
        }
    }

    /// <summary>
    /// Base for the work-schedule contexts. Each property throws CalvotecException 4000 on get and
    /// set unless a subclass overrides it, so reading a field that a context type does not carry
    /// fails loudly instead of returning null.
    /// </summary>
    public class ContextPWSVirtual
    {
        static string getStr = "get not implemented for ";
        static string setStr = "set not implemented for ";
        /// <summary>
        /// The exception message names the property, for example "get not implemented for
        /// RemoteFile".
        /// </summary>
        public virtual String RemoteFile { get { throw new CalvotecException(4000, getStr + "RemoteFile"); } set { throw new CalvotecException(4000, setStr + "RemoteFile"); } }
        public virtual ArrayList SynchItems { get { throw new CalvotecException(4000, getStr + "SynchItems"); } set { throw new CalvotecException(4000, setStr + "SynchItems"); } }
        public virtual String RemoteBucket { get { throw new CalvotecException(4000, getStr + "RemoteBucket"); } set { throw new CalvotecException(4000, setStr + "RemoteBucket"); } }
        public virtual String RemoteDir { get { throw new CalvotecException(4000, getStr + "RemoteDir"); } set { throw new CalvotecException(4000, setStr + "RemoteDir"); } }
        public virtual AutoResetEvent Are { get { throw new CalvotecException(4000, getStr + "Are"); } set { throw new CalvotecException(4000, setStr + "Are"); } }
        public virtual String BatchName { get { throw new CalvotecException(4000, getStr + "BatchName"); } set { throw new CalvotecException(4000, setStr + "BatchName"); } }
        public virtual AmazonS3Transfer AST { get { throw new CalvotecException(4000, getStr + "AST"); } set { throw new CalvotecException(4000, setStr + "AST"); } }
        public virtual FileSystemListView S3RemoteFileSystem { get { throw new CalvotecException(4000, getStr + "S3RemoteFileSystem"); } set { throw new CalvotecException(4000, setStr + "S3RemoteFileSystem"); } }
        public virtual FileSystemListView LocalFileSystem { get { throw new CalvotecException(4000, getStr + "LocalFileSystem"); } set { throw new CalvotecException(4000, setStr + "LocalFileSystem"); } }
        public virtual ArrayList SelectedItems { get { throw new CalvotecException(4000, getStr + "SelectedItems"); } set { throw new CalvotecException(4000, setStr + "SelectedItems"); } }
        public virtual Operations Op { get { throw new CalvotecException(4000, getStr + "Op"); } set { throw new CalvotecException(4000, setStr + "Op"); } }
    }

    /// <summary>
    /// General context: overrides Are, BatchName, AST, the two list views, SelectedItems and Op.
    /// RemoteFile, SynchItems, RemoteBucket and RemoteDir still throw here.
    /// </summary>
    public class ContextPWS : ContextPWSVirtual
    {
        FileSystemListView localFileSystem;
        FileSystemListView s3RemoteFileSystem;
        AmazonS3Transfer aST;
        AutoResetEvent are;
        string batchName;

        Operations op;
        ArrayList selectedItems;

        public ContextPWS() { }

        /// <summary>
        /// Does not set Are or BatchName; they stay null until assigned through their properties.
        /// </summary>
        public ContextPWS(Operations op, ArrayList _selectedItems, FileSystemListView _localFileSystem, FileSystemListView _s3RemoteFileSystem, AmazonS3Transfer _aST)
        {
            this.op = op;
            selectedItems = _selectedItems; localFileSystem = _localFileSystem; s3RemoteFileSystem = _s3RemoteFileSystem; aST = _aST;
        }

        #region override ContextPWSVirtual implementations
        public override AutoResetEvent Are
        {
            get
            {
                return are;
            }

            set
            {
                are = value;
            }
        }

        public override string BatchName
        {
            get
            {
                return batchName;
            }

            set
            {
                batchName = value;
            }
        }

        public override AmazonS3Transfer AST
        {
            get
            {
                return aST;
            }

            set
            {
                aST = value;
            }
        }

        public override FileSystemListView S3RemoteFileSystem
        {
            get
            {
                return s3RemoteFileSystem;
            }

            set
            {
                s3RemoteFileSystem = value;
            }
        }

        public override FileSystemListView LocalFileSystem
        {
            get
            {
                return localFileSystem;
            }

            set
            {
                localFileSystem = value;
            }
        }

        public override ArrayList SelectedItems
        {
            get
            {
                return selectedItems;
            }

            set
            {
                selectedItems = value;
            }
        }

        public override Operations Op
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
        #endregion
    }

    /// <summary>
    /// Synchronisation context: adds SynchItems to the general context.
    /// </summary>
    public class ContextSynchPWS : ContextPWS
    {
        ArrayList synchItems;

        /// <summary>
        /// Runs the parameterless base constructor, then fills the fields through the overridden
        /// property setters.
        /// </summary>
        public ContextSynchPWS(Operations op, ArrayList _selectedItems, FileSystemListView _localFileSystem, FileSystemListView _s3RemoteFileSystem, AmazonS3Transfer aST, ArrayList _synchItems)
        {
            Op = op; synchItems = _synchItems; SelectedItems = _selectedItems; LocalFileSystem = _localFileSystem;
            S3RemoteFileSystem = _s3RemoteFileSystem; AST = aST;
        }

        public override ArrayList SynchItems
        {
            get
            {
                return synchItems;
            }

            set
            {
                synchItems = value;
            }
        }
    }

    /// <summary>
    /// Copy context: adds the remote bucket, directory and file, which ContextPWS leaves
    /// unimplemented.
    /// </summary>
    public class ContextCopyPWS : ContextPWS
    {
        private String remoteBucket;
        private String remoteDir;
        private String remoteFile;

        public ContextCopyPWS(Operations op, ArrayList _selectedItems, String _remoteBucket, String _remoteDir, String _remoteFile, FileSystemListView _localFileSystem, FileSystemListView _s3RemoteFileSystem, AmazonS3Transfer aST)
        {
            Op = op; SelectedItems = _selectedItems; remoteBucket = _remoteBucket; remoteDir = _remoteDir; remoteFile = _remoteFile;
            LocalFileSystem = _localFileSystem; S3RemoteFileSystem = _s3RemoteFileSystem; AST = aST;
        }

        public override string RemoteFile
        {
            get
            {
                return remoteFile;
            }

            set
            {
                remoteFile = value;
            }
        }

        #region ContextPWSVirtual stuff

        public override String RemoteBucket
        {
            get
            {
                return remoteBucket;
            }

            set
            {
                remoteBucket = value;
            }
        }

        public override String RemoteDir
        {
            get
            {
                return remoteDir;
            }

            set
            {
                remoteDir = value;
            }
        }
        #endregion

    }

    /// <summary>
    /// Records the source file name and line number of a stack frame. Level 1 is the caller of
    /// LineNumber, and higher levels walk further up the stack.
    /// </summary>
    public class DebugInfo
    {
        public String srcFile;
        public int lineNo;
        int level;

        public DebugInfo()
        {
            level = 1;
        }

        public DebugInfo(int levelp)
        {
            level = levelp;
        }

        /// <summary>
        /// Conditional("DEBUG") drops calls to this method from builds without DEBUG defined. In
        /// those builds srcFile stays null and lineNo stays 0.
        /// </summary>
        [Conditional("DEBUG")]
        public void LineNumber()
        {
            // The true argument asks for file and line data. Without symbol information
            // GetFileName returns null and the line is 0, and Path.GetFileName passes that null
            // through.
            StackFrame stackFrame = new StackFrame(level, true);
            srcFile = Path.GetFileName(stackFrame.GetFileName());
            lineNo = stackFrame.GetFileLineNumber();
        }

        /// <summary>
        /// Same as above, but the caller chooses how many frames to skip instead of using the
        /// stored level.
        /// </summary>
        [Conditional("DEBUG")]
        public void LineNumber(int levelp)
        {
            StackFrame stackFrame = new StackFrame(levelp, true);
            srcFile = Path.GetFileName(stackFrame.GetFileName());
            lineNo = stackFrame.GetFileLineNumber();
        }
    }

    /// <summary>
    /// A batch of orders for one operation. The AutoResetEvent is signalled when work is done, and
    /// obj is a free slot.
    /// </summary>
    public class WorkSheet
    {
        public Operations op;
        public List<Order> workOrder;
        public object obj;
        public AutoResetEvent are;

        /// <summary>
        /// Starts with an empty order list. are stays null unless the third constructor or
        /// ProduceWorkScheduleMsg sets it.
        /// </summary>
        public WorkSheet(Operations _op)
        {
            op = _op;
            workOrder = new List<Order>();
        }

        /// <summary>
        /// Keeps the caller's list itself, so orders added later on either side are shared.
        /// </summary>
        public WorkSheet(Operations _op, List<Order> _workOrder)
        {
            op = _op; workOrder = _workOrder;
        }

        public WorkSheet(Operations _op, List<Order> _workOrder, AutoResetEvent _are)
        {
            op = _op; workOrder = _workOrder; are = _are;
        }
    }

    /// <summary>
    /// Base message: input is the request, output the reply, and procAre the event the sender may
    /// wait on.
    /// </summary>
    public class ProcMsg
    {
        public object input;
        public object output;
        public AutoResetEvent procAre;
        /// <summary>
        /// Starts as true; handlers may set it to false to report failure.
        /// </summary>
        public bool status = true;
        public DebugInfo debugInfo;

        public ProcMsg() { }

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

        public DebugInfo DebugInfo
        {
            get
            {
                return debugInfo;
            }

            set
            {
                debugInfo = value;
            }
        }

        public object Input
        {
            get
            {
                return input;
            }

            set
            {
                input = value;
            }
        }
    }

    /// <summary>
    /// Message to the central thread. cmType selects the action, and each constructor fills only
    /// the payload that action needs.
    /// </summary>
    public class CentralCommMsg : ProcMsg
    {
        public CMType cmType;
        /// <summary>
        /// Defaults to an empty ContextPWS, so ctx is never null, though its fields are.
        /// </summary>
        public ContextPWS ctx = new ContextPWS();
        public Order order;
        public WorkSheet workSheet;
        public bool abort;

        public CentralCommMsg(CMType cmType)
        {
            this.cmType = cmType;
            this.debugInfo = new DebugInfo(2);
        }

        /// <summary>
        /// The only constructor that sets procAre, so only messages built with it can be sent
        /// through ProduceAndWait as is.
        /// </summary>
        public CentralCommMsg(CMType cmType, Object ip, AutoResetEvent autoEvent)
        {
            this.cmType = cmType; this.input = ip; this.procAre = autoEvent;
            this.debugInfo = new DebugInfo(2);
        }

        public CentralCommMsg(CMType cmType, ContextPWS ctx) { this.cmType = cmType; this.ctx = ctx; this.debugInfo = new DebugInfo(2); }

        public CentralCommMsg(CMType cmType, Order order)
        {
            this.cmType = cmType;
            this.order = order;
            this.debugInfo = new DebugInfo(2);
        }

        public CentralCommMsg(CMType cmType, WorkSheet workSheet)
        {
            this.cmType = cmType;
            this.workSheet = workSheet;
            this.debugInfo = new DebugInfo(2);
        }
    }

    /// <summary>
    /// Request to build a work schedule from a context into a worksheet.
    /// </summary>
    public class ProduceWorkScheduleMsg : ProcMsg
    {
        private WSType wsType;
        private ContextPWS ctx = new ContextPWS();
        private WorkSheet workSheet;

        public ProduceWorkScheduleMsg(WSType wsType, ContextPWS ctx, WorkSheet workSheet)
        {
            // Copies the context's Are into the worksheet, replacing any event it held, so the
            // worksheet signals the same event the context carries. ctx and workSheet must both be
            // non-null, or a NullReferenceException is thrown here.
            this.wsType = wsType; this.ctx = ctx; this.workSheet = workSheet; workSheet.are = this.ctx.Are;
            this.debugInfo = new DebugInfo(2);
        }

        public WSType WsType
        {
            get
            {
                return wsType;
            }

            set
            {
                wsType = value;
            }
        }

        public ContextPWS Ctx
        {
            get
            {
                return ctx;
            }

            set
            {
                ctx = value;
            }
        }

        public WorkSheet WorkSheet
        {
            get
            {
                return workSheet;
            }

            set
            {
                workSheet = value;
            }
        }
    }

    /// <summary>
    /// Request to execute either a single order or a whole worksheet, depending on which
    /// constructor is used and on ewType.
    /// </summary>
    public class ExecuteWorkSheetMsg : ProcMsg
    {
        private EWType ewType;
        private Order order;
        private WorkSheet workSheet;

        public ExecuteWorkSheetMsg(EWType ewType)
        {
            status = true; this.ewType = ewType;
            this.debugInfo = new DebugInfo(2);
        }

        public ExecuteWorkSheetMsg(EWType ewType, Order order)
        {
            status = true; this.ewType = ewType; this.order = order;
            this.debugInfo = new DebugInfo(2);
        }

        public ExecuteWorkSheetMsg(EWType ewType, WorkSheet workSheet)
        {
            status = true; this.ewType = ewType; this.workSheet = workSheet;
            this.debugInfo = new DebugInfo(2);
        }

        #region Accssors
        public EWType EwType
        {
            get
            {
                return ewType;
            }

            set
            {
                ewType = value;
            }
        }

        public Order Order
        {
            get
            {
                return order;
            }

            set
            {
                order = value;
            }
        }

        public WorkSheet WorkSheet
        {
            get
            {
                return workSheet;
            }

            set
            {
                workSheet = value;
            }
        }
        #endregion
    }

    #region thread 

    /// <summary>
    /// Unbounded producer/consumer queue guarded by one lock, with Monitor Wait/Pulse to wake
    /// blocked consumers.
    /// </summary>
    public class ThreadMessages
    {
        readonly Object listLock = new Object();
        Queue queue;

        public ThreadMessages()
        {
            queue = new Queue();
        }

        /// <summary>
        /// Pulse wakes at most one waiting consumer per item enqueued.
        /// </summary>
        public void Produce(object o)
        {
            lock (listLock)
            {
                queue.Enqueue(o);
                Monitor.Pulse(listLock);
            }
        }

        /// <summary>
        /// Blocks while the queue is empty and returns the oldest item (FIFO).
        /// </summary>
        public Object Consume()
        {
            Object o;
            lock (listLock)
            {
                // A loop, not an if: a woken consumer rechecks the count, because another consumer
                // may have taken the item first. Wait releases the lock while blocked.
                while (queue.Count == 0)
                {
                    Monitor.Wait(listLock);
                }
                o = queue.Dequeue();
            }
            return o;
        }

        /// <summary>
        /// Non-blocking. It returns null when the queue is empty, which is indistinguishable from a
        /// null item at the head.
        /// </summary>
        public Object Peek()
        {
            lock (listLock)
            {
                if (queue.Count > 0) return queue.Peek();
                else return null;
            }
        }

        // produce and wait for message to be processes
        public object ProduceAndWait(object o, AutoResetEvent are)
        {
            // The item is enqueued under the lock like Produce, but the lock is released before
            // waiting. Holding it would stop the consumer from dequeuing and deadlock.
            lock (listLock)
            {
                queue.Enqueue(o);
                Monitor.Pulse(listLock);
            }
            // Blocks until the consumer calls Set on this event; if that never happens, the caller
            // waits forever. The same object is returned so the caller can read the output the
            // consumer stored in it.
            are.WaitOne();
            return o;
        }
    }

    #endregion
}

namespace BaseFileSystem
{
    /// <summary>
    /// Chooses the database-backed or the S3-backed implementation of the folder interfaces for a
    /// path or type code.
    /// </summary>
    public static class ConstructFileSystem
    {
        #region Construction
        /// <summary>
        /// Any exception from the lookups counts as "not database", so errors fall back to S3.
        /// </summary>
        static bool IsDB(BucketAndKeyName buck)
        {
            // With DBForDisplay set, every path is treated as database-backed.
            if (Options.DBForDisplay) return true; // For Explorer

            try
            {
                // The bucket list root "/$/" is always served from the database, even without a
                // per-bucket entry.
                if (buck.NameS3 == "/$/") return true;
                // A bucket uses the database only when it has an entry and that entry's status is
                // DBOk; a missing entry or any other status means S3.
                if (Ut.DBExists(buck.BucketName) && Ut.DBBucketInfo[buck.BucketName].DBStatus == DBBucketClass.DBOk) return true;
            }
            catch { ; }
            return false;
        }

        /// <summary>
        /// Looks only at the global option, not at the per-bucket status that IsDB checks.
        /// </summary>
        static bool IsDBExplorer(BucketAndKeyName buck)
        {
            if (Options.DBForDisplay) return true; // For Explorer

            return false;
        }

        /// <summary>
        /// The folder type depends only on DBForDisplay; bucket database state is not consulted.
        /// </summary>
        public static IBaseFolder ConstructFolder(BucketAndKeyName name)
        {
            if (IsDBExplorer(name))
                return new DBFileSystem.DBFolder(name.NameS3);
            else
                return new S3Folder(name);
        }

        /// <summary>
        /// The integer is passed straight to the chosen constructor, and the path decides the type
        /// through IsDB.
        /// </summary>
        public static IBaseFolderItems ConstructFolderItems(int notused, String name)
        {
            if (IsDB(new BucketAndKeyName(name)))
                return new DBFolderItems(notused);
            else
                return new S3FolderItems(notused);
        }

        // return the type corresponding to database or S3 backup
        public static IBaseFolderItems ConstructFolderItems(int intType)
        {
            // Maps a type code: Ut.DB gives database items, and any other value gives S3 items.
            int notused = 1; // so does not get confused with basic overload
            if (intType == Ut.DB)
                return new DBFolderItems(notused);
            else
                return new S3FolderItems(notused);
        }

        /// <summary>
        /// For Ut.DB the item comes from a database lookup, and dt, _folderMkr, _size and _etag are
        /// ignored. Any other type builds an S3 item from exactly those values.
        /// </summary>
        public static IBaseFolderItem ConstructFolderItem(int intType, BucketAndKeyName fullName, DateTime dt, bool _folderMkr, long _size, string _etag)
        {
            if (intType == Ut.DB)
            {
                string keyn = fullName.KeyName;
                string parentKeyn = PathBuilder.ParentOfFolder(keyn);

                // insure happens on the DBSqlSpace thread
                TwoStrings x = new TwoStrings(fullName.Parent, parentKeyn);
                // Sends the parent of the full name together with the parent of the key, and
                // carries a fresh unsignalled event for the reply.
                CentralCommMsg cm = new CentralCommMsg(CMType.CMTDBFindRemoteFile, x, new AutoResetEvent(false));
                // Blocks until the database thread signals procAre; the lookup result arrives in
                // cm.output.
                DBSqlSpace.DBMessageReciever.queueDB.ProduceAndWait(cm, cm.procAre);
                cm.procAre.Close();

                // A null output casts to null; any other non-DBFileItem output throws
                // InvalidCastException.
                DBFileItem dbItem = (DBFileItem)cm.output;

                // No database record: the caller gets null, not an S3 item.
                if (dbItem == null) return null;
                return dbItem.ArrayToDBFolderItem();
            }
            else
                return new S3FolderItem(fullName, dt, _folderMkr, _size, _etag);
        }
        #endregion
    }
}
