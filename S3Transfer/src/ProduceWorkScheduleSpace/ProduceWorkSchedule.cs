/*
 * Turns each request taken from a static message queue into a list of Order objects and posts it
 * back to the central thread in a CentralCommMsg. For an ordinary request, OperationStart
 * dispatches on ctx.Op to a builder that walks local or S3 folder trees. The builder appends
 * orders to workOrderNew through FillOutOrder, sends a checked ThreeStateTreeNode tree to the
 * transfer window, and finishes with CommWithCentral. Synchronisation flattens both sides into
 * SortedLists keyed by path relative to the synchronised folder and sorts the entries into
 * one-side-only and newer-on-one-side sets. Options.SynchType then picks which uploads, downloads,
 * copies, folder creations and deletes are emitted. Stop requests are polled by CheckAbort, which
 * throws a WebException whose message the handlers recognise so they return without reporting.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using OptionsSpace;
using BaseFileSystem;
using AmazonFileSystem;
using S3Transfer.Forms;
using System.Threading;
using System.Drawing;
using com.amazon.s3;
using ThreadMessagesSpace;
using ExecuteWorkScheduleSpace;
using System.Net;
using System.Diagnostics;
using Util;

namespace ProduceWorkScheduleSpace
{
    /// <summary>
    /// A single worker object: the per-request lists are rebuilt for each message and the
    /// synchronisation lists are cleared by InitArrays, so only one message is processed at a time,
    /// on the thread running ProduceWorkScheduleStart.
    /// </summary>
    public class ProduceWorkSchedule
    {
        /// <summary>
        /// Static, yet every constructor call replaces it with a new queue, so producers reaching
        /// it through QueueFO talk to the most recently constructed instance.
        /// </summary>
        static private ThreadMessages  queueFO;
        static public ThreadMessages QueueFO { get { return queueFO; } set { queueFO = value; } }

        /// <summary>
        /// Context of the message being processed: operation, selection, current folders and the
        /// remote bucket, folder and file names used by the builders.
        /// </summary>
        ContextPWS ctx;
        /// <summary>
        /// Starts as the incoming WorkSheet's list; most builders replace it with WorkOrder(), and
        /// CommWithCentral sends whatever it holds.
        /// </summary>
        List<Order> workOrder;
        WorkSheet workSheet;
        /// <summary>
        /// List that FillOutOrder results are appended to; WorkOrder() hands out this same List
        /// object, not a copy.
        /// </summary>
        List<Order> workOrderNew;
        List<Order> dirItems;
        List<string> dirPathItems;
        List<string> dirNotRequired;
        /// <summary>
        /// Destination path saved by IterateThruUseSelection and passed as the starting destination
        /// to every top-level selected item.
        /// </summary>
        public string SaveDestFolderPath;
        public string  DestFolderPath;
        AmazonS3Transfer aST;
        /// <summary>
        /// Call counter for LetDisplayUpdate's periodic pause; it persists across messages.
        /// </summary>
        private long count;
        /// <summary>
        /// Set by Copy or Move just before CopyCommon; FillOutOrder reads this pair for OpCopy and
        /// OpMove orders.
        /// </summary>
        Operations copyop;
        FHOperations copyfop;
        /// <summary>
        /// Created on first use by FillCache and reset before each fill round trip; it travels as
        /// the fill WorkSheet's are, and FillCache blocks until it is set.
        /// </summary>
        AutoResetEvent synchItemsAutoEvent;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public AmazonS3Transfer AST
        {
            get { return aST; }
            set { aST = value; }
        }

        /// <summary>
        /// Creates the shared queue, so this object must exist before anything produces to QueueFO.
        /// </summary>
        public ProduceWorkSchedule(AmazonS3Transfer AST)
        {
            aST = AST;
            queueFO = new ThreadMessages();
        }


        /// <summary>
        /// The loop never exits on its own. Each pass blocks for the next message, rebuilds the
        /// per-message state and handles exactly one request.
        /// </summary>
        public void ProduceWorkScheduleStart()
        {
            while (true)
            {
                // Dropping the previous message's objects before waiting keeps them from staying
                // referenced while the queue is idle.
                ctx = null;
                workSheet = null;
                workOrder = null;
                workOrderNew = null;
                dirItems = null;
                dirPathItems = null;
                dirNotRequired = null;
                // Every message on this queue must be a ProduceWorkScheduleMsg. The cast below and
                // the pwsm.WorkSheet dereference on the next lines run for every message type, so
                // Abort and FillCache messages must carry a WorkSheet too.
                ProduceWorkScheduleMsg pwsm = (ProduceWorkScheduleMsg)queueFO.Consume();
                workSheet = pwsm.WorkSheet;
                workOrder = pwsm.WorkSheet.workOrder;
                ctx = pwsm.Ctx;
                // Fresh lists per message, so orders published with a previous message are never
                // cleared by a later Initialise.
                workOrderNew = new List<Order>();
                dirItems = new List<Order>();
                dirPathItems = new List<string>();
                dirNotRequired = new List<string>();
                switch (pwsm.WsType)
                {
                    // OperationStart reports to the central thread itself, through
                    // CommWithCentral.
                    case WSType.ProduceWorkSheet: OperationStart(); break;

                    case WSType.Abort:
                        // WaitOne(0, true) only polls. If a stop request is pending, its
                        // acknowledgement is raised here; the PWSAborted notice below goes to the
                        // central thread in either case.
                        if (ThreadCentralSpace.ThreadCentral.PWSEventStopThread.WaitOne(0, true))
                            ThreadCentralSpace.ThreadCentral.PWSEventThreadStopped.Set();
                        CentralCommMsg ccm = new CentralCommMsg(CMType.PWSAborted);
                        ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
                        break;

                    // Synchronous fill request: the sender waits on pwsm.procAre and then reads
                    // pwsm.status.
                    case WSType.FillCache:
                        try
                        {
                            AmazonFileSystem.S3Folder ifold = (AmazonFileSystem.S3Folder) pwsm.input;
                            // UTCNeeded is true, so FillCache also posts a fill work sheet and
                            // blocks until it is processed; an abort during that wait throws and
                            // ends up as status false.
                            FillCache(ifold, true, true);
                            pwsm.status = true;
                        }
                        catch (Exception)
                        {
                            pwsm.status =  false;
                        }
                        // Set on both the success and the failure path so the waiting sender is
                        // always released.
                        pwsm.procAre.Set();
                        break;

                }
            }
        }

        /// <summary>
        /// Routes ctx.Op to its builder. The write-ACL pair and the metadata pair each share one
        /// builder. An operation not listed here produces no report to the central thread.
        /// </summary>
        public void OperationStart()
        {
            try
            {
                switch (ctx.Op)
                {
                    case Operations.OpLocalToRemote:      LocalToRemoteStart();    break;
                    case Operations.OpRemoteToLocal:      RemoteToLocalStart();    break;
                    case Operations.OpSearch:             Search();                break;
                    case Operations.OpDeleteLocal:        LocalDelete();           break;
                    case Operations.OpRemoteDeleteBucket: RemoteDeleteBucket();    break;
                    case Operations.OpRemoteDeleteKey:    RemoteDeleteKey();       break;
                    case Operations.OpWriteAcl:
                    case Operations.OpDlgWriteAcl:        WriteACL();              break;
                    case Operations.OpSynchronisation:    Synchronisation();       break;
                    case Operations.OpCopy:               Copy();                  break;
                    case Operations.OpMove:               Move();                  break;
                    case Operations.OpSynch:              Synch();                 break;
                    case Operations.OpChangeMetdata:
                    case Operations.OpDlgChangeMetdata:   ChangeMetadata();        break;
                }
                // A stop request that arrived while the order was built is acknowledged here. Its
                // WebException is caught by the general clause below, so CommWithCentral(false) is
                // also sent.
                CheckAbort();
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // A failure that escaped a builder, for example a non-web exception from
                // RemoteDeleteKey or RemoteDeleteBucket, still produces a failure report so the
                // central thread is not left waiting.
                CommWithCentral(false);
            }
        }

        private void CommWithCentral(bool bstatus)
        {
            // The message box is shown on this worker thread and blocks the worker until it is
            // dismissed, before anything is posted.
            if (!bstatus)
            {
                MyMessageBox.Show("PSW: Operation Failed to Evaluate WorkOrder", "Operation Failed", MessageBoxButtons.OK);
            }
            // Pairs the request's op and are with the current workOrder field, so builders must
            // assign workOrder = WorkOrder() before reporting success. On failure the field may
            // still hold the incoming list or a partly built one.
            WorkSheet wsRet = new WorkSheet(workSheet.op, workOrder, workSheet.are);
            CentralCommMsg ccm = new CentralCommMsg(CMType.WorkSheetProduced, wsRet);
            ccm.status = bstatus;
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        //-------------file ops-------------------

        public void LocalToRemoteStart()
        {
            string dp = ctx.S3RemoteFileSystem.ParentItem.FolderItem.Path;
            IBaseFolder rdir = ctx.S3RemoteFileSystem.ParentFolderItem.GetFolder;

            try
            {
                // Byte totals restart at zero and the per-build lists are emptied before the walk
                // adds orders and sizes.
                TransferStatsInit();
                Initialise();
                ProduceWorkorderAndTree lcp = new ProduceWorkorderAndTree(Operations.OpLocalToRemote, AST);
                lcp.errorcode = "ok";
                // The destination is the remote view's parent folder. A false return means the
                // transfer window closed, or a step failed, while the selection was walked.
                if (IterateThruUseSelection(ctx.SelectedItems, ctx.S3RemoteFileSystem.ParentItem.FolderItem, lcp) == false)
                {
                    CommWithCentral(false);
                    return;
                }
                // Publishes the built list; CommWithCentral then sends it with success status.
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException luex)
            {
                // Abort exceptions return without any report. The first text is the one thrown by
                // CheckAbort, which has already acknowledged the stop; the second is the text .NET
                // gives a WebException for a cancelled request.
                if (luex.Message == "User Requested Abort" || luex.Message == "The request was aborted: The request was canceled.")
                    return;
                // Any other web error is logged and then falls through to the failure report
                // below; non-web exceptions are swallowed and reach the same report.
                AWSExcLogProc.LogHandleWebException(luex, "");
            }
            catch (Exception)
            {
            }
            CommWithCentral(false);
        }

        /// <summary>
        /// Mirror of LocalToRemoteStart; the destination is the local view's parent folder, and
        /// FillOutOrder builds OrdRemoteToLocal orders.
        /// </summary>
        public void RemoteToLocalStart()
        {
            string dp = ctx.LocalFileSystem.ParentFolderItem.Path;
            IBaseFolder rdir = ctx.S3RemoteFileSystem.ParentFolderItem.GetFolder;

            try
            {
                TransferStatsInit();
                Initialise();
                ProduceWorkorderAndTree lcp = new ProduceWorkorderAndTree(Operations.OpRemoteToLocal, AST);
                lcp.errorcode = "ok";
                if (IterateThruUseSelection(ctx.SelectedItems, ctx.LocalFileSystem.ParentItem.FolderItem, lcp) == false)
                {
                    CommWithCentral(false);
                    return;
                }
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                if (wex.Message == "User Requested Abort" || wex.Message == "The request was aborted: The request was canceled.")
                    return;
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            catch (Exception)
            {
            }
            CommWithCentral(false);
        }

        /// <summary>
        /// Same walk as a download, with the local parent folder as destination; FillOutOrder
        /// builds a download order and retags it with OpSearch and FHSearch.
        /// </summary>
        public void Search()
        {
            string dp = ctx.LocalFileSystem.ParentFolderItem.Path;
            IBaseFolder rdir = ctx.S3RemoteFileSystem.ParentFolderItem.GetFolder;
            
            try
            {
                TransferStatsInit();
                Initialise();
                ProduceWorkorderAndTree lcp = new ProduceWorkorderAndTree(Operations.OpSearch, AST);
                lcp.errorcode = "ok";
                if (IterateThruUseSelection(ctx.SelectedItems, ctx.LocalFileSystem.ParentItem.FolderItem, lcp) == false)
                {
                    CommWithCentral(false);
                    return;
                }
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                if (wex.Message == "User Requested Abort" || wex.Message == "The request was aborted: The request was canceled.")
                    return;
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            catch (Exception)
            {
            }
            CommWithCentral(false);
        }

        public void TransferStatsInit()
        {
            // Only the byte counters are reset. NumberFiles is overwritten by FillOutOrder and
            // AddToWorkOrder as orders are added.
            TransferStatusInfo.TotalSumBytes = 0;
            TransferStatusInfo.CurrentTotalBytes = 0;
        }


       public void WriteACL()
       {
            // OpWriteAcl is passed for both ACL operations; the empty destFolder reaches
            // OrdWriteAcl unchanged.
            TransferStatsInit();
            try
            {
                Initialise();
                FillOutWorkOrder(Operations.OpWriteAcl, ctx.SelectedItems, "");
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                if (wex.Message == "User Requested Abort" || wex.Message == "The request was aborted: The request was canceled.")
                    return;
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            catch (Exception)
            {
            }
            CommWithCentral(false);
        }


        public void Copy()
        {
            // Copy and Move differ only in this operation pair, which FillOutOrder reads, so it
            // must be set before CopyCommon runs.
            copyop  = Operations.OpCopy;
            copyfop = FHOperations.FHCopy;
            CopyCommon();
        }

        public void Move()
        {
            copyop  = Operations.OpMove;
            copyfop = FHOperations.FHMove;
            CopyCommon();
        }

        public void Synch()
        {
            // Routes to the S3-to-S3 form of synchronisation, which uses '/' on both sides and
            // emits copies instead of transfers.
            NewSynchronisation();
        }

        public void ChangeMetadata()
        {
            TransferStatsInit();
            try 
            {
                Initialise();
                // The current remote folder is passed as destFolder, but OrdChangeMetaData is
                // built from the source path and size alone.
                FillOutWorkOrder(Operations.OpChangeMetdata, ctx.SelectedItems, ctx.S3RemoteFileSystem.CurrentDir);
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                if (wex.Message == "User Requested Abort" || wex.Message == "The request was aborted: The request was canceled.")
                    return;
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            catch (Exception)
            {
            }
            CommWithCentral(false);
        }

        public void CopyCommon()
        {
            TransferStatsInit();
            try
            {
                Initialise();
                // Paths are joined by plain concatenation: RemoteBucket "b" and RemoteDir "x/"
                // give "/$/b/x/", so a file a.txt later maps to "/$/b/x/a.txt".
                string  destFolder = "/$/" + ctx.RemoteBucket + "/" + ctx.RemoteDir;
                FillOutWorkOrder(copyop, ctx.SelectedItems, destFolder);
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                if (wex.Message == "User Requested Abort" || wex.Message == "The request was aborted: The request was canceled.")
                    return;
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            catch (Exception)
            {
            }
            CommWithCentral(false);
        }

        /// <summary>
        /// Appends one OrdSimpleRemoteOp per item straight into workOrder rather than workOrderNew.
        /// The item type picks folderOp or fileOp. Each order's size and a count of one are added
        /// to the transfer totals under their lock.
        /// </summary>
        public void FlatFill(IBaseFolderItem item, Operations op, FHOperations fileOp, FHOperations folderOp)
        {
           ArrayList remItems = new ArrayList();

            if (item.IsFolder)
            {
                // With UTCNeeded false, FillCache only trims the cache and lists the folder;
                // nothing is posted to the central thread.
                remItems = FillCache(item.GetFolder, false, true);
            }
            else
                remItems.Add(item); //single remote file

            Order ord; 
            foreach (IBaseFolderItem rit in remItems) 
	        {
                ord = new OrdSimpleRemoteOp(op, ((rit.IsFolder) ? folderOp : fileOp), rit, "");
                workOrder.Add(ord);
                lock (TransferStatusInfo.transferStatusLock)
                {
                    TransferStatusInfo.TotalSumBytes += ord.Size;
                    TransferStatusInfo.NumberFiles += 1;
                }
	        }
      }

        /// <summary>
        /// Trims cached entries under the folder, then lets the folder fill remItems. With
        /// UTCNeeded it also builds an OpSynchFolderFill order for the folder itself, posts it to
        /// the central thread and waits for completion. extAct chooses between WorkSheetProduced
        /// and WorkSheetProducedNoChildAction as the message type.
        /// </summary>
        public ArrayList FillCache(BaseFileSystem.IBaseFolder rfold, bool UTCNeeded, bool extAct)
        {
            ArrayList remItems = new ArrayList();

            Cache.CacheItems.TrimCacheRecursive(rfold.Path);

            rfold.S3AllFolderItems(remItems);

            if (UTCNeeded) //get UTC date and times
            {
                // Initialise clears workOrderNew, so any order being built by the caller is
                // discarded by a fill with UTCNeeded set.
                Initialise();
                ArrayList fillcacheItem = new ArrayList();
                fillcacheItem.Add(rfold.FolderItem);
                FillOutWorkOrder(Operations.OpSynchFolderFill, fillcacheItem, rfold.Path);
                workOrder = WorkOrder();
                if (synchItemsAutoEvent == null)
                {
                    synchItemsAutoEvent = new AutoResetEvent(false);
                }
                // Reset before posting, so a signal left over from an earlier fill cannot end this
                // wait early.
                synchItemsAutoEvent.Reset();
                WorkSheet wsRet = new WorkSheet(Operations.OpSynchFolderFill, workOrder);
                wsRet.are = synchItemsAutoEvent;
                CentralCommMsg ccm = new CentralCommMsg((extAct == true) ? CMType.WorkSheetProduced :
                                                CMType.WorkSheetProducedNoChildAction, wsRet);
                ccm.status = true;
                ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
                while (true)
                {

                    // Waits in 100 ms slices so CheckAbort can run between them; a stop request
                    // ends the wait by throwing.
                    if (synchItemsAutoEvent.WaitOne(100, false))
                    {
                        // workOrder refers to the same List as workOrderNew here, so both are
                        // emptied once the fill completes.
                        workOrder.Clear();
                        break;
                    }
                    CheckAbort();
                }

            }
            return remItems;
        }

        public void RemoteDeleteBucket()
        {
            // Only the first selected item that names a bucket with an empty key is handled: its
            // contents are queued for deletion first and the bucket deletion last, then success is
            // reported. If no item qualifies, the failure report is sent.
            try
            {
                BucketAndKeyName bakn;
                string bucket;
                foreach (IBaseFolderItem ifi in ctx.SelectedItems)
                {
                    bakn = new BucketAndKeyName(ifi.Path);
                    bucket = bakn.BucketName;
                    if (bucket != "/" && bakn.KeyName == "")
                    {
                        RemoteDeleteAllKeys(bucket);
                        Order ord = new OrdSimpleRemoteOp(Operations.OpRemoteDeleteBucket, FHOperations.FHRemoteDeleteBucket, ifi, "");
                        // Marks the root listing "/$/" as the folder changed by this order.
                        ord.RemoteFolderChanged = "/$/";
                        workOrder.Add(ord);
                        CommWithCentral(true);
                        return;
                    }
                }
            }
            catch (WebException wex)
            {
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            CommWithCentral(false);
        }

        public void RemoteDeleteAllKeys(string bucket)
        {
           
           // Opens the bucket as a folder at "/$/<bucket>/"; for bucket "b" that is "/$/b/".
           IBaseFolder bucketitem = new S3Folder(new BucketAndKeyName("/$/" + bucket + "/"));
           IBaseFolderItems items = bucketitem.Items();
           // Drops whatever the incoming list held, so only the delete orders added below and the
           // bucket order added by the caller remain.
           workOrder.Clear();
            if(items.Count > 0)
            {
                foreach (IBaseFolderItem ifi in items)
                {
                    // Each top-level item is flattened, so a folder contributes delete orders for
                    // itself and everything FillCache lists under it.
                    FlatFill(ifi, ctx.Op, FHOperations.FHDeleteRemoteFile, FHOperations.FHDeleteRemoteFolder);
                }
            }
            else
            {
                // For an empty listing, the bucket's own folder item is handed to FlatFill
                // instead.
                FlatFill(bucketitem.FolderItem, ctx.Op, FHOperations.FHDeleteRemoteFile, FHOperations.FHDeleteRemoteFolder);
            }
        }

        /// <summary>
        /// All selected items are taken to share the first item's folder, which becomes the
        /// destFolder of every OrdDeleteRemote.
        /// </summary>
        public void RemoteDeleteKey()
        {
            try
            {
                TransferStatsInit();
                Initialise();

                // Empties the incoming list before it is replaced by the newly built one.
                workOrder.Clear();
                //everything is in the same folder
                if (ctx.SelectedItems.Count == 0)
                    throw new Exception("Nothing Selected");
                // The "Nothing Selected" exception above is not caught by this method's
                // WebException handler; it reaches OperationStart, which sends the failure report.
                BaseFileSystem.IBaseFolderItem bf = (BaseFileSystem.IBaseFolderItem)ctx.SelectedItems[0];
                string rdir = bf.GetFolder.Path;

                DeleteFillOutWorkOrder(Operations.OpDeleteRemote, ctx.SelectedItems, rdir);
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            CommWithCentral(false);
        }

        public void LocalDelete()
        {
            try
            {
                TransferStatsInit();
                Initialise();

                // The selection must consist of Shell32FileSystem.ShellFolderItem objects, because
                // DeleteFillOutWorkOrder casts each one for this operation.
                DeleteFillOutWorkOrder(Operations.OpDeleteLocal, ctx.SelectedItems, "");
                workOrder = WorkOrder();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            CommWithCentral(false);
        }

        /// <summary>
        /// Empties the per-build lists in place. Any List already published through WorkOrder() is
        /// the same object as workOrderNew, so it is emptied too.
        /// </summary>
        public void Initialise()
        {
            workOrderNew .Clear();
            dirItems     .Clear();
            dirNotRequired.Clear();
            dirPathItems .Clear();

        }

        /// <summary>
        /// Maps the operation to an Order subclass. The source size is added to TotalSumBytes
        /// before the switch, so an unmatched operation still counts bytes and returns null. Any
        /// exception is swallowed, and callers skip or stop on a null result.
        /// </summary>
        public Order FillOutOrder(Operations op, IBaseFolderItem src, string destFolder)
        {
            Order ord = null;
            try
            {
                lock (TransferStatusInfo.transferStatusLock)
                {
                    TransferStatusInfo.TotalSumBytes += src.Size;
                    // Count + 1 anticipates the caller appending this order; AddToWorkOrder then
                    // sets the exact count.
                    TransferStatusInfo.NumberFiles = workOrderNew.Count + 1;
                }

                switch (op)
                {
                    case Operations.OpLocalToRemote: //
                        if (src.IsFolder)
                        {
                            // The destination path is split into bucket and key, and the new
                            // folder's key is the parent key joined to the folder name with '/';
                            // for destFolder "/$/b/x/" and folder "docs", FormFolder receives the
                            // key part and "docs".
                            BucketAndKeyName baknsrc = new BucketAndKeyName(destFolder);
                            string skeyn = PathBuilder.FormFolder(baknsrc.KeyName, src.Name, "/");
                            ord = new OrdRemoteMkDir(baknsrc.BucketName, skeyn, destFolder, src);
                        }
                        else
                        {
                            ord = new OrdLocalToRemoteFile(src, destFolder);
                        }
                        break;

                    case Operations.OpSearch:
                        ord = new OrdRemoteToLocal(src, destFolder);
                        // A search reuses the download order and changes only its operation tags.
                        ord.Op = Operations.OpSearch;
                        ord.Fop = FHOperations.FHSearch;
                        break;

                    case Operations.OpRemoteToLocal:
                        ord = new OrdRemoteToLocal(src, destFolder);
                        break;

                    case Operations.OpDeleteLocal:
                        ord = new OrdLocalDelete(src);
                        break;

                    case Operations.OpDeleteRemote:
                        ord = new OrdDeleteRemote(src, destFolder);
                        break;

                    case Operations.OpWriteAcl:
                    case Operations.OpDlgWriteAcl:
                        ord = new OrdWriteAcl(src, destFolder);
                        break;

                    case Operations.OpSynchFolderFill:
                        ord = new OrdSynchFill(src, destFolder);
                        break;

                    case Operations.OpCopy:  //copyop and copy fop
                        // Folders always keep their own name plus "/". Files take ctx.RemoteFile
                        // when it is set: destFolder "/$/b/x/" with a.txt gives "/$/b/x/a.txt", or
                        // "/$/b/x/c.txt" when RemoteFile is "c.txt". A set RemoteFile applies to
                        // every file order built here.
                        string destpath = "";
                        if (src.IsFolder)
                        {
                            destpath = destFolder + src.Name + "/";
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(ctx.RemoteFile))
                                destpath = destFolder + src.Name;
                            else
                                destpath = destFolder + ctx.RemoteFile;
                        }
 	                    // copyop and copyfop are passed rather than constants, so the pair set by
 	                    // Copy decides the order's tags.
 	                    ord = new OrdCopy(copyop, copyfop, src, destpath);
                        break;

                    case Operations.OpMove:
                        // Same destination rules as the copy case above.
                        string dpath = "";
                        if (src.IsFolder)
                        {
                            dpath = destFolder + src.Name + "/";
                        }
                        else if (string.IsNullOrEmpty(ctx.RemoteFile))
                            dpath = destFolder + src.Name;
                        else
                            dpath = destFolder + ctx.RemoteFile;
                        ord = new OrdMove(copyop, copyfop, src, dpath);
                        break;
                    case Operations.OpChangeMetdata:
                        ord = new OrdChangeMetaData(src.Path, src.Size);
                        break;
                }
                // Gives other threads a pause every couple of hundred orders during long walks.
                LetDisplayUpdate();
            }
            catch (Exception e) { string pos = e.Message; }
            return ord;
        }

        /// <summary>
        /// Non-blocking check for a stop request. It acknowledges the request and resets it so the
        /// next operation does not abort at once. The thrown WebException's message is the text the
        /// handlers match to return without reporting.
        /// </summary>
        private void CheckAbort()
        {
            if (ThreadCentralSpace.ThreadCentral.PWSEventStopThread.WaitOne(0, true))
            {
                ThreadCentralSpace.ThreadCentral.PWSEventThreadStopped.Set();
                ThreadCentralSpace.ThreadCentral.PWSEventStopThread.Reset();
                throw new WebException("User Requested Abort");
            }
        }


        /// <summary>
        /// A null order is skipped without stopping the walk.
        /// </summary>
        public void AddToWorkOrder(Operations op, IBaseFolderItem srcItem, string destFolderPath)
        {
            Order ordUpdate = FillOutOrder(op, srcItem, destFolderPath);
            if (ordUpdate == null)
                return; //some error other than an exception occurred

            workOrderNew.Add(ordUpdate);

            // Overwrites the provisional count that FillOutOrder set with the real number of
            // orders.
            TransferStatusInfo.NumberFiles = workOrderNew.Count;

        }
        /// <summary>
        /// New nodes start fully checked, with the item path kept in Tag.
        /// </summary>
        public ThreeStateTreeNode NewTreeNode(string name, string path)
        {
            ThreeStateTreeNode newNode = new ThreeStateTreeNode();
             newNode.Checked = true;
             newNode.ThreeStateChecked = ThreeState.Checked;
             newNode.Text = name;
             newNode.Tag = path;
           return newNode;
        }

        public ThreeStateTreeNode FolderNewTree(IBaseFolderItem it, ref string itemDestFolderPath)
        {
            ThreeStateTreeNode tn = NewTreeNode(it.Name, it.Path);

            // The caller's path variable is extended by the folder name, so orders built
            // afterwards in that scope target the subfolder.
            itemDestFolderPath = PathBuilder.FormFolder(itemDestFolderPath, it.Name);

            return tn;
         }

        /// <summary>
        /// Records the error and returns false, so callers can write return SetError(...).
        /// </summary>
        private bool SetError(ProduceWorkorderAndTree lcp, string error)
        {
            lcp.errorcode = error;
            return false;
        }

        /// <summary>
        /// Walks the user's selection into orders plus a display tree. Folders that are not
        /// file-system items, or for which Ut.CheckBaddies returns false, are skipped. Single files
        /// are added only when Ut.FilterFile accepts their name.
        /// </summary>
        public bool IterateThruUseSelection(ArrayList userSelectedItems, IBaseFolderItem destItem, ProduceWorkorderAndTree lcp)
        {

            if (CheckTranny() == false)
                return SetError(lcp, "Transfer Window Has Closed");

            ThreeStateTreeNode tn = NewTreeNode("root", "/");
            // Each top-level item starts from this saved destination; recursion works on copies of
            // it, so siblings do not see each other's subfolder paths.
            SaveDestFolderPath = destItem.Path;
            destItem = null;
            foreach (object o in userSelectedItems)
            {

                int leftcnt = 0;
                BaseFileSystem.IBaseFolderItem _destItem = destItem;

                // These later closed-window exits return false without SetError, so lcp.errorcode
                // stays "ok".
                if (CheckTranny() == false)
                    return false;

                BaseFileSystem.IBaseFolderItem selectedItem = (BaseFileSystem.IBaseFolderItem)o;

                if (selectedItem.IsFolder)
                {
                    if (selectedItem.IsFileSystem == false)
                        continue;
                    if (Ut.CheckBaddies(selectedItem.Path) == false)
                        continue;
                    // S3 folders have their cached listing refreshed before the walk reads them.
                    if (selectedItem.IntType == Ut.S3)
                    {
                        FillCache(selectedItem.GetFolder, false, true);
                    }
                    // selected folder,  iterate through all the files in folder, create a tree
                    if (!RecIterateThruFolders(selectedItem, ref _destItem, lcp, SaveDestFolderPath, tn, ref leftcnt))
                    {
                        return false;
                    }

                }
                else if (Ut.FilterFile(selectedItem.Name))  //one file
                {
                    if (!ChkAddWorkOrder(selectedItem, ref _destItem, SaveDestFolderPath, lcp))
                    {
                        return false;
                    }

                }

            }

            if (CheckTranny() == false)
                return false;

            // The window receives the tree root together with the dirNotRequired list.
            object[] param = { tn, dirNotRequired };

            ASTTrannyAddTreeNodeInvoke(param);

            return true;
        }

        /// <summary>
        /// With Options.JustDoIt the window is not touched and null is returned; otherwise the
        /// delegate is run through AST.tranny.Invoke and its result returned.
        /// </summary>
        public object ASTTrannyInvoke(Delegate method, params  object[] args)
        {
            if (Options.JustDoIt == true)
                return null;
            else
                return AST.tranny.Invoke(method, args);
        }

        /// <summary>
        /// Unlike ASTTrannyInvoke, this variant returns quietly when AST or its window is null.
        /// </summary>
        public void ASTTrannyAddTreeNodeInvoke(params  object[] args)
        {
            if (Options.JustDoIt == true)
                return;
            else
            {
                if (AST == null || AST.Tranny == null)
                    return;
                AST.Tranny.Invoke(new AddTreeNode(AST.Tranny.AddTreeNode), args);
            }
        }

          /// <summary>
          /// Adds the folder's own order at the parent destination first, then extends
          /// destFolderPath by the folder name for its contents. Children come from the filtered
          /// listing, files before folders. Each subfolder gets its own path copy, dp2, so sibling
          /// folders resolve against the same parent.
          /// </summary>
          public bool RecIterateThruFolders(IBaseFolderItem srcItem, ref IBaseFolderItem _destItem, ProduceWorkorderAndTree lcp, string destFolderPath, ThreeStateTreeNode  tn, ref int cnt)
        {

            IBaseFolder di = srcItem.GetFolder;
            ArrayList ar1 = Reorganise(di.FilteredItems(Options.Filters, Options.IncOrExc));

            if(!ChkAddWorkOrder(srcItem, ref _destItem, destFolderPath, lcp))
            {
                return false;
            }

            ThreeStateTreeNode tn1 = FolderNewTree(srcItem, ref destFolderPath);
            int leftcnt = 0;

            foreach (IBaseFolderItem ifi in ar1)
            {
                IBaseFolderItem _destItem1 = _destItem;

                string dp2 = destFolderPath;

                if (ifi.IsFolder)
                {
                    if (Ut.CheckBaddies(ifi.Path) == false)
                        continue;
                    // Checked once per subfolder, so a stop request is noticed even in deep trees.
                    CheckAbort();
                    if(!RecIterateThruFolders(ifi, ref _destItem1, lcp, dp2, tn1, ref leftcnt))
                    {
                        return false;
                    }
                }
                else            //one file
                {
                    if (!ChkAddWorkOrder(ifi, ref _destItem, destFolderPath, lcp))
                    {
                        return false;
                    }
                    // leftcnt counts only files added directly in this folder; subfolders do not
                    // raise it.
                    leftcnt++;
                }

            }

            // With Options.EmptyFolderOp, a folder without direct files has the last order removed
            // and its node left out of the tree. For a folder with no children at all, that last
            // order is the folder's own. Otherwise the node is attached and the caller's count
            // rises.
            if (Options.EmptyFolderOp && leftcnt == 0) //check whether a folder that is full of filtered out files
            {
                workOrderNew.RemoveAt(workOrderNew.Count - 1);
            }
            else
            {
                tn.Nodes.Add(tn1);
                cnt++;
            }

            // Per-folder scratch paths are cleared on the way out of each folder.
            lcp.lpath = lcp.rpath = null;

            return true;
        }

        public bool ChkAddWorkOrder( IBaseFolderItem srcItem, ref IBaseFolderItem destItem, string destFolderPath, ProduceWorkorderAndTree lcp)
        {
            // Always returns true, so a false result in the walk comes only from the closed-window
            // checks and the failed recursions that propagate it.
            AddToWorkOrder(lcp.operation, srcItem, destFolderPath);

            return true;
        }



        /// <summary>
        /// Returns the first item whose Name matches interest ignoring case under the current
        /// culture, or null if none matches.
        /// </summary>
        public IBaseFolderItem FindInItems(ArrayList bfi, string interest)
        {
            IEnumerator iEnum = bfi.GetEnumerator();

            while (iEnum.MoveNext())
            {
                IBaseFolderItem a = (IBaseFolderItem)iEnum.Current;

                if (interest.Equals(a.Name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return a;
                }
            }
            return null;
        }

        //reorganise the list so that files come first and folders after them

        ArrayList Reorganise(IBaseFolderItems items)
        {
            // Within each group, the items keep their listing order.
            ArrayList lfolders = new ArrayList();
            ArrayList lfiles = new ArrayList();
            ArrayList lretval = new ArrayList();

            foreach (IBaseFolderItem it in items)
            {
                if (it.IsFolder)
                {
                    lfolders.Add(it);
                }
                else
                {
                    lfiles.Add(it);
                }
            }

            foreach (IBaseFolderItem it in lfiles)
            {
                lretval.Add(it);
            }

            foreach (IBaseFolderItem it in lfolders)
            {
                lretval.Add(it);   //add folders after the files
            }
            return lretval;
        }

        //---------------------deleteop----------------------

        public void DeleteFillOutWorkOrder(Operations op, ArrayList srcItems, string destFolder)
        {
            // Same setup as FillOutWorkOrder, but the recursion keeps a folder whenever anything
            // under it was left out. For local deletes the selection is converted from
            // ShellFolderItem; for other operations the items go into a collection built for the
            // first item's IntType.
            if (CheckTranny() == false)
                return;

            workOrderNew.Clear();
            ThreeStateTreeNode tn = NewTreeNode("root", "/");
            int cnt = 0;

            IBaseFolderItems ifis = null;
            if (op == Operations.OpDeleteLocal)
            {
                ArrayList folderitems = new ArrayList();
                foreach (Shell32FileSystem.ShellFolderItem systemitem in srcItems)
                {
                    folderitems.Add(systemitem.GetFolderItem());
                }
                ifis = new Shell32FileSystem.ShellFolderItems(folderitems);
            }
            else
            {
                // An empty selection returns before any tree is sent, leaving workOrderNew empty.
                if (srcItems.Count == 0)
                    return;
                BaseFileSystem.IBaseFolderItem firstItem = (BaseFileSystem.IBaseFolderItem)srcItems[0];
                BaseFileSystem.IBaseFolderItems itms = ConstructFileSystem.ConstructFolderItems(firstItem.IntType);
                foreach (object o in srcItems)
                {
                    BaseFileSystem.IBaseFolderItem item = (BaseFileSystem.IBaseFolderItem)o;
                    itms.FolderItemsAdd(item);
                }
                ifis = itms;
            }

            RecDeleteFillOutWorkOrder(tn, op, ifis, destFolder, ref cnt);

            if (op != Operations.OpSynchFolderFill)
            {
                object[] param = { tn, dirNotRequired };
                ASTTrannyAddTreeNodeInvoke(param);
            }
        }

        /// <summary>
        /// Lists children unfiltered. Files accepted by Ut.FilterFile get orders and the rest raise
        /// leftcnt. A null order stops this whole level with return, not just the current item.
        /// </summary>
        public void RecDeleteFillOutWorkOrder(ThreeStateTreeNode tn, Operations op, IBaseFolderItems srcItems,
            string destFolder, ref int leftcnt)
        {
            if (CheckTranny() == false)
                return;

            foreach (IBaseFolderItem ifi in srcItems)
            {
                if (ifi.IsFolder)
                {
                    // The folder's order is added before its contents are walked, so it can be
                    // withdrawn if anything inside was kept.
                    Order ordset = FillOutOrder(op, ifi, destFolder);
                    if (ordset == null)
                        return;
                    workOrderNew.Add(ordset);
                    IBaseFolder folder = ifi.GetFolder;
                    IBaseFolderItems ffolder = folder.Items();
                    ThreeStateTreeNode tn1 = NewTreeNode(ifi.Name, ifi.Path);
                    int cnt = 0;
                    string dp2 = PathBuilder.FormFolder(destFolder, ifi.Name);
                    CheckAbort();
                    RecDeleteFillOutWorkOrder(tn1, op, ffolder, dp2, ref cnt);
                    // If folder A holds accepted x.txt and rejected y.tmp, cnt is 1: x.txt's order
                    // stays, A's own order is removed so A is not deleted, and the parent's count
                    // rises so every ancestor is kept too.
                    if (cnt > 0)
                    {
                        workOrderNew.Remove(ordset);   // the folder keeps the items left out
                        leftcnt++;
                    }
                    tn.Nodes.Add(tn1);

                }
                else if (Ut.FilterFile(ifi.Name))
                {
                    Order ordset = FillOutOrder(op, ifi, destFolder);
                    if (ordset == null)
                        return;
                    workOrderNew.Add(ordset);
                }
                else
                {
                    leftcnt++;
                }
            }
        }

 //---------------

        public void FillOutWorkOrder(Operations op, ArrayList srcItems, string destFolder)
        {
            // A closed transfer window aborts the build with an empty workOrderNew and no tree.
            if(CheckTranny() == false)
                return;

            workOrderNew.Clear(); 
            ThreeStateTreeNode tn = NewTreeNode("root","/");
            int cnt = 0;

            IBaseFolderItems ifis = null;
            // Local delete items are unwrapped from the shell items; any other operation copies
            // the selection into a collection built for the first item's IntType, so mixed item
            // types are not expected.
            if (op == Operations.OpDeleteLocal)
            {
                ArrayList folderitems = new ArrayList();
                foreach (Shell32FileSystem.ShellFolderItem systemitem in srcItems)
                {
                    folderitems.Add(systemitem.GetFolderItem());
                }
                ifis = new Shell32FileSystem.ShellFolderItems(folderitems);
            }
            else
            {
                if (srcItems.Count == 0)
                    return;
                BaseFileSystem.IBaseFolderItem firstItem = (BaseFileSystem.IBaseFolderItem)srcItems[0];
                BaseFileSystem.IBaseFolderItems itms = ConstructFileSystem.ConstructFolderItems(firstItem.IntType);
                foreach (object o in srcItems)
                {
                    BaseFileSystem.IBaseFolderItem item = (BaseFileSystem.IBaseFolderItem)o;
                    itms.FolderItemsAdd(item);
                }
                ifis = itms;
            }

            RecFillOutWorkOrder(tn, op, ifis, destFolder, ref cnt);

            // A fill order is internal, so no tree is shown for it.
            if (op != Operations.OpSynchFolderFill)
            {
                object[] param = { tn, dirNotRequired };
                ASTTrannyAddTreeNodeInvoke(param);
            }
        }

        /// <summary>
        /// Orders every folder before its contents and descends through the filtered listing. Files
        /// need Ut.FilterFile's approval. A null order is skipped with continue. cnt counts orders
        /// added at this level only; the child counter cnt1 is not passed back.
        /// </summary>
        public void RecFillOutWorkOrder(ThreeStateTreeNode tn, Operations op, IBaseFolderItems srcItems, string destFolder, ref int cnt)
        {
            if(CheckTranny() == false)
                return;

            foreach (IBaseFolderItem ifi in srcItems)
            {
                if (ifi.IsFolder)
            {

                    Order ordset = FillOutOrder(op, ifi, destFolder);
                    if (ordset == null)
                        continue;
                    workOrderNew.Add(ordset);
                    cnt++;


                    IBaseFolder folder = ifi.GetFolder;
                    IBaseFolderItems ffolder = folder.FilteredItems(Options.Filters, Options.IncOrExc);

                    ThreeStateTreeNode tn1 = NewTreeNode(ifi.Name, ifi.Path);
                    int cnt1 = 0;

                    string dp2 = PathBuilder.FormFolder(destFolder, ifi.Name);

                    CheckAbort();

                    RecFillOutWorkOrder(tn1, op, ffolder, dp2, ref cnt1);

                    tn.Nodes.Add(tn1);

                }
                else if (Ut.FilterFile(ifi.Name))
                {
                    Order ordset = FillOutOrder(op, ifi, destFolder);
                    if (ordset == null)
                        continue;
                    workOrderNew.Add(ordset);
                    cnt++;
                }
            }
        }


        /// <summary>
        /// Returns the live list, not a copy, so a later Initialise in the same message clears what
        /// was published.
        /// </summary>
        public List<Order> WorkOrder()
        {
            return workOrderNew;
        }


        //sensing closedown by the transfer window

        public bool CheckTranny()
        {
            // With JustDoIt, work proceeds without a window; otherwise the build continues only
            // while AST and its window reference are both non-null.
            if (Options.JustDoIt == true)
                return true;
            if (AST == null || AST.tranny == null)
                return false;
            else
                return true;
        }



        private void LetDisplayUpdate()
        {
            // Post-increment: count climbs from 0, and the call that finds 200 resets it and
            // sleeps 20 ms, so every 201st order pauses briefly.
            if (this.count++ >= 200)
            {
                count = 0;
                Thread.Sleep(20);
            }
        }

        //--------------------------------------------------------------------------
        public void Synchronisation()
        {
            // Local-disk against S3 form: local paths use backslashes, and local mode makes the
            // emitters produce transfers instead of copies. Exactly one selected item and one
            // synch item, both folders, are required; otherwise the method returns without
            // reporting.
            local = true;
            locSlash = @"\";
            locSlashChar = '\\';
            InitArrays();

            try
            {
                if (ctx.SelectedItems.Count != 1 || ctx.SynchItems.Count != 1)
                    return;
                TransferStatsInit();

                BaseFileSystem.IBaseFolderItem locItem = null;
                BaseFileSystem.IBaseFolderItem remItem = null;

                ArrayList locItems = null;
                ArrayList remItems = null;

                locItem = (BaseFileSystem.IBaseFolderItem)ctx.SelectedItems[0];
                remItem = (BaseFileSystem.IBaseFolderItem)ctx.SynchItems[0];
                if (locItem == null || remItem == null)
                    return;
                if (!locItem.IsFolder || !remItem.IsFolder)
                    return;

                remSynchDir = remItem.Name;  //paths relative to parent dir
                locSynchDir = locItem.Name;  //paths relative to parent dir

                remCurrDir = ctx.S3RemoteFileSystem.CurrentDir;

                // The prefix length strips item paths to relative keys: remCurrDir "/$/b/" (5
                // chars) plus "docs" (4) gives 9, and "/$/b/docs/a.txt".Substring(9) is "/a.txt".
                remLenCurrDir = remCurrDir.Length + remSynchDir.Length;

                // The same stripping applies locally: "C:\data\" (8 chars) plus "docs" gives 12,
                // and "C:\data\docs\a.txt" becomes "\a.txt", whose remote form is "/a.txt".
                locCurrDir = ctx.LocalFileSystem.CurrentDir;

                //post synch the local path becomes the local item path-since the user picks out the
                // 1. filesystem 2. drive in the first step
                if (locCurrDir.StartsWith("::") == true)
                {
                    string path = locItem.Path; //d:/folder/subfolder/
                    int first = path.IndexOf(locSlash);
                    path = path.Substring(0, first);//d:
                    locCurrDir = path; //d:
                    locSynchDir = ""; //ItemizingFolder assumes absolute path name, d:/newname/     
                }
                locLenCurrDir = locCurrDir.Length + locSynchDir.Length;

                remFullSynchDir = remCurrDir + remSynchDir + "/";

                locFullSynchDir = locCurrDir + locSynchDir + locSlash;

                // The remote listing may come from the database thread or from a fill round trip;
                // the local side is read directly by the recursive FlatFill.
                FillCacheForSynchronise(ref remItem, ref remItems);

                locItems = FlatFill(locItem);

                NewSynchhroniseOp(locItem, remItem, locItems, remItems, true);

                // The comparison lists are released before reporting; the synch op has already
                // placed its result in workOrder.
                InitArrays();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                if (wex.Message == "User Requested Abort" || wex.Message == "The request was aborted: The request was canceled.")
                {
                    InitArrays();
                    return;
                }
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            catch (Exception)
            {
            }
            InitArrays();
            CommWithCentral(false);
        }

        //--------------------------------------------------------------------------

        public void NewSynchronisation()
        {
            // S3-to-S3 form: both sides are parsed as bucket paths with '/' separators, and local
            // false makes ToLocal and ToRemote emit OrdCopy orders. The source is the first
            // selected item and the target is built from RemoteBucket and RemoteDir.
            local = false;
            locSlash = @"/";
            locSlashChar = '/';
            InitArrays();
            try
            {
                TransferStatsInit();

                string destFolder = "/$/" + ctx.RemoteBucket + "/" + ctx.RemoteDir;

                BucketAndKeyName baknfold = new BucketAndKeyName(destFolder);

                IBaseFolder tmpfold = ConstructFileSystem.ConstructFolder(baknfold);

                IBaseFolderItem remItem = tmpfold.FolderItem;
                // An empty selection throws here; the general handler turns that into a failure
                // report.
                IBaseFolderItem locItem = (BaseFileSystem.IBaseFolderItem)ctx.SelectedItems[0];

                ArrayList locItems = null;
                ArrayList remItems = null;

                if (locItem == null || remItem == null)
                    return;
                if (!locItem.IsFolder || !remItem.IsFolder)
                    return;

                remSynchDir = remItem.Name;  //paths relative to parent dir
                locSynchDir = locItem.Name;  //paths relative to parent dir

                BucketAndKeyName baknR = new BucketAndKeyName(remItem.Path);

                remFullSynchDir = baknR.NameS3; 

                remCurrDir = baknR.Parent;

                // Same prefix rule as the local-disk form, with the current folder taken as the
                // parent that BucketAndKeyName reports.
                remLenCurrDir = remCurrDir.Length + remSynchDir.Length;

                BucketAndKeyName baknL = new BucketAndKeyName(locItem.Path);

                locFullSynchDir = baknL.NameS3; 

                locCurrDir = baknL.Parent;

                locLenCurrDir = locCurrDir.Length + locSynchDir.Length;

                FillCacheForSynchronise(ref remItem, ref remItems);

                // Unlike the local-disk form, the source side is listed through the same database
                // or fill path as the target.
                FillCacheForSynchronise(ref locItem, ref locItems);

                NewSynchhroniseOp(locItem, remItem, locItems, remItems, false);
                
                InitArrays();
                CommWithCentral(true);
                return;
            }
            catch (WebException wex)
            {
                if (wex.Message == "User Requested Abort" || wex.Message == "The request was aborted: The request was canceled.")
                {
                    InitArrays();
                    return;
                }
                AWSExcLogProc.LogHandleWebException(wex, "");
            }
            catch (Exception)
            {
            }
            InitArrays();
            CommWithCentral(false);
        }

        //-------------------------------------
        //---------------------------------------------

        public void NewSynchhroniseOp(BaseFileSystem.IBaseFolderItem localItem, BaseFileSystem.IBaseFolderItem remoteItem,
            ArrayList locItems, ArrayList remItems, bool local)
        {
            // Keys both listings by relative path and sorts them into match sets, then lets
            // Options.SynchType choose the orders. rkey and lkey are fields, so
            // ProcessLocalFileItem reads the key of the item currently in the loop.
            TransferStatsInit();
            Initialise();

            // The root is entered up front under "/", which is why an item whose key is "/" is
            // skipped below: SortedList.Add throws on a duplicate key.
            rightDirs.Add("/", new BFIContainer(remoteItem, locSlash));

            if (remItems != null)
            {
                foreach (IBaseFolderItem it in remItems)
                {
                    rkey = it.Path;
                    rkey = rkey.Substring(remLenCurrDir);
                    // In S3 mode the separator is '/' on both sides, so lkey equals rkey.
                    lkey = rkey.Replace('/', locSlashChar);
                    if (rkey == "/")
                        continue; //avoid duplication

                    if (it.IsFolder)
                    {
                        CheckAbort();
                        // Remote folders go both into the directory index and into the match list,
                        // so a local folder can claim them.
                        rightDirs.Add(rkey, new BFIContainer(it, lkey));
                        rightList.Add(rkey, new BFIContainer(it, lkey));
                    }
                    else
                        if (Ut.FilterFile(it.Name))
                        {
                            rightList.Add(rkey, new BFIContainer(it, lkey));
                        }
                }
            }


            // The local root is keyed by the local separator, so in local mode it is "\" rather
            // than "/".
            leftDirs.Add(locSlash, new BFIContainer(localItem, "/"));

            if (locItems != null)
            {
                foreach (IBaseFolderItem it in locItems)
                {
                    lkey = it.Path;
                    lkey = lkey.Substring(locLenCurrDir);
                    rkey = lkey.Replace(locSlashChar, '/');
                    if (rkey == "/")
                        continue; //avoid duplication

                    if (it.IsFolder)
                    {
                        CheckAbort();
                        // A folder present on both sides leaves rightList; folders only present
                        // locally become upload candidates.
                        if (rightList.ContainsKey(rkey))
                        {
                            sameBFI.Add(lkey, new BFIContainer(it, rkey));
                            rightList.Remove(rkey);
                        }
                        else
                        {
                            //all the folders which dont exist in the remote filesystem 
                            leftOnlyListBFI.Add(lkey, new BFIContainer(it, rkey));
                        }
                        // In S3 mode the two keys are equal, so the branches differ only in local
                        // mode, where keying by lkey matches the local-separator keys of
                        // theLeftList.
                        if (local)
                            leftDirs.Add(lkey, new BFIContainer(it, rkey));
                        else
                            leftDirs.Add(rkey, new BFIContainer(it, lkey));
                    }
                    else if (Ut.FilterFile(it.Name))
                    {
                        ProcessLocalFileItem(it);
                    }
                }
            }

            // An alias, not a copy: whatever rightList still holds after matching is remote-only,
            // and later additions to rightOnlyListBFI appear in both.
            rightOnlyListBFI = rightList; //all the dirs and files not in local, left

            switch (Options.SynchType)
            {
                case Syncher.SynchTypes.RealsSynch:   NewRealsSynchOp(); break;
                case Syncher.SynchTypes.LocalMaster:  NewLocalMasterOp(); break;
                case Syncher.SynchTypes.RemoteMaster: NewRemoteMasterOp(); break;
            }
        }

        //-------------------------------------

        public void InspectArrays()
        {
            int cntrd;

            rightDirs.ToString();
            leftDirs.ToString();

            rightList.ToString();
            if (rightOnlyListBFI != null)
                rightOnlyListBFI.ToString();

            leftOnlyListBFI.ToString(); leftOnlyListDirs.ToString();
            rightOnlyListDirs.ToString(); leftOnlyListDirs.ToString(); rightOnlyListDirs.ToString();

            rightToLocalList.ToString(); localTorightList.ToString();

            sameBFI.ToString(); sameDirs.ToString();
            if (theLeftList != null)
                theLeftList.ToString();
     

            if (theRightList != null)
                theRightList.ToString();
      
            cntrd = rightDirs.Count;
            
        }

        //------------------------------------------

        //----------------------------------------

        public void FillCacheForSynchronise(ref BaseFileSystem.IBaseFolderItem item, ref ArrayList items)
        {
            // Without a database entry for the bucket, or with a status other than DBOk, the
            // folder is listed through FillCache with a fill round trip and the window is told to
            // show "wait...". Otherwise the database thread converts the item and is waited for.
            // The returned item, when non-null, replaces the caller's item before it is flattened.
            BucketAndKeyName bakn = new BucketAndKeyName(item.Path);
            DBBucketClass dbb = null;
            if (Ut.DBExists(bakn.BucketName))
                dbb = Ut.DBBucketInfo[bakn.BucketName];
            if (dbb == null || dbb.DBStatus != DBBucketClass.DBOk)
            {
                IBaseFolder ifold = item.GetFolder;
                items = FillCache(ifold, true, true);
                // The fill round trip's sizes are not meant for this transfer's totals, so the
                // counters are reset again afterwards.
                TransferStatsInit();
                Midway _mid = new Midway(AST.Tranny.Midway);
                ASTTrannyInvoke(_mid, "wait...");
                return;
            }

            CentralCommMsg ccm = new CentralCommMsg(CMType.CMTDBConvertS3ToDB, item, new AutoResetEvent(false));

            // Blocks until the database thread sets procAre; ccm.output then carries the item to
            // use.
            DBSqlSpace.DBMessageReciever.queueDB.ProduceAndWait(ccm, ccm.procAre);
            BaseFileSystem.IBaseFolderItem bfi = (BaseFileSystem.IBaseFolderItem)ccm.output;

            if (bfi != null)
                item = bfi;

            items = FlatFill(item);
 
        }

       /// <summary>
       /// Depth-first listing that puts each folder before its contents; a root holding a/ (which
       /// holds x) and b yields a/, a/x, b.
       /// </summary>
       public ArrayList FlatFill(BaseFileSystem.IBaseFolderItem bfi)
        {
            ArrayList al = new ArrayList();
 
            FlatFill(bfi, ref al);

            return al;
        }

        public void FlatFill(BaseFileSystem.IBaseFolderItem bfi, ref ArrayList list)
        {
            // Checked at every folder level, so a stop request interrupts large listings.
            CheckAbort();
            BaseFileSystem.IBaseFolder folder = bfi.GetFolder;
            BaseFileSystem.IBaseFolderItems items = folder.Items();

            foreach (IBaseFolderItem it in items)
            {
                list.Add(it);
                if (it.IsFolder)
                {
                    FlatFill(it, ref list);
                }
            }
           
        }
 //---------------------------------------------
 //---------------------------------------------

        public void ProcessLocalFileItem(IBaseFolderItem item)
        {
            // Relies on the rkey and lkey fields set by NewSynchhroniseOp for this item. A matched
            // remote file is removed from rightList so it is not treated as remote-only later.
            if (rightList.ContainsKey(rkey))
            {
                ReallyProcessLocalFileItem(item);
                rightList.Remove(rkey);
            }
            else
            {
                leftOnlyListBFI.Add(lkey, new BFIContainer(item, rkey));
            }
        }

        public void ReallyProcessLocalFileItem(IBaseFolderItem item)
        {
            BFIContainer bfic = (BFIContainer)rightList[rkey];
            BaseFileSystem.IBaseFolderItem ritem = bfic.bfi;

            // Folders are never compared by date.
            if (item.IsFolder)
                return;  //dont compare dates for directories

            if (item.ModifyDateUtc == ritem.ModifyDateUtc)
                return;

            // Differences under four seconds either way count as equal: local 3 s newer is
            // ignored, but a gap of exactly 4 s passes both strict tests and is treated as a
            // change.
            if (item.ModifyDateUtc > ritem.ModifyDateUtc.AddSeconds(-4))
                if (item.ModifyDateUtc < ritem.ModifyDateUtc.AddSeconds(4))
                    return; 

            // The newer side decides the direction: local newer queues an upload keyed by lkey,
            // otherwise a download keyed by rkey. Each container also carries the counterpart
            // item.
            if (item.ModifyDateUtc > ritem.ModifyDateUtc)
            {
                localTorightList.Add(lkey, new BFIContainer(item, rkey, ritem));
            }
            else
            {
                rightToLocalList.Add(rkey, new BFIContainer(ritem, lkey, item));
            }
        }

       

 //-----------------------------------------------

        void AddSLTotheRightList(SortedList<string, BFIContainer> SL)
        {
            // Ordinary entries are added with DummyOp false; the overload below is used with true
            // for pseudo folders.
            AddSLTotheRightList(SL, false);
        }
        void AddSLTotheLeftList(SortedList<string, BFIContainer> SL)
        {
            AddSLTotheLeftList(SL, false);
        }
        /// <summary>
        /// Existing keys win, so the first list added for a key decides its entry. The DummyOp flag
        /// is written on the shared container, so it also shows through SL.
        /// </summary>
        void AddSLTotheRightList(SortedList<string, BFIContainer> SL, bool dumm)
        {
            CheckAbort();
            foreach (string ikey in SL.Keys)
            {
                if (!theRightList.ContainsKey(ikey))
                {
                    SL[ikey].DummyOp = dumm;
                    theRightList.Add(ikey, SL[ikey]);
                }
            }
        }

        void AddSLTotheLeftList(SortedList<string, BFIContainer> SL, bool dumm)
        {
            CheckAbort();
            foreach (string ikey in SL.Keys)
            {
                if (!theLeftList.ContainsKey(ikey))
                {
                    SL[ikey].DummyOp = dumm;
                    theLeftList.Add(ikey, SL[ikey]);
                }
            }
        }

        /// <summary>
        /// The keys come out in the SortedList's sorted order.
        /// </summary>
        List<string> ConvertToList(SortedList<string, BFIContainer> SL)
        {
            CheckAbort();
            List<string> retlist = new List<string>();

            foreach (string ikey in SL.Keys)
            {
                retlist.Add(ikey);
            }
            return retlist;
        }

        /// <summary>
        /// Re-keys each entry by its destPath and stores val.obfi with the original key as its
        /// destination. An entry keyed "/a.txt" on one side thus becomes a left entry keyed by its
        /// local path, reversing its direction. Keys already present are left alone.
        /// </summary>
        void AddTwistedSLTotheLeftList(SortedList<string, BFIContainer> SL)
        {
            CheckAbort();
            BFIContainer val;
            foreach (string ikey in SL.Keys)
            {
                val = SL[ikey];
                if (!theLeftList.ContainsKey(val.destPath))
                {
                    theLeftList.Add(val.destPath, new BFIContainer(val.obfi, ikey));
                }
            }
        }

        /// <summary>
        /// Same reversal, into theRightList.
        /// </summary>
        void AddTwistedSLTotheRightList(SortedList<string, BFIContainer> SL)
        {
            CheckAbort();
            BFIContainer val;
            foreach (string ikey in SL.Keys)
            {
                val = SL[ikey];
                if (!theRightList.ContainsKey(val.destPath))
                {
                    theRightList.Add(val.destPath, new BFIContainer(val.obfi, ikey));
                }
            }
        }

 //--------------------------------------------

        void NewRealsSynchOp()
        {
            // Two-way merge: the left list gathers local-only plus locally newer entries, and the
            // right list remote-only plus remotely newer ones. Folders with content below them are
            // added as pseudo entries so the directory structure exists. Sorted keys place a
            // folder such as "/a" before "/a/x", so its order comes first.
            SortedList<string, BFIContainer> createdirs = new SortedList<string, BFIContainer>();
            SortedList<string, BFIContainer> pseudodirs = new SortedList<string, BFIContainer>();

            ThreeStateTreeNode treeroot = NewTreeNode("synch-root", "/");
            ThreeStateTreeNode locTree = NewAddATree(treeroot, "Local To Remote", locFullSynchDir);
            ThreeStateTreeNode remTree = NewAddATree(treeroot, "Remote To Local", remFullSynchDir);

            //when local updates exists between it and the remote
            //local to remote
            theLeftList = leftOnlyListBFI; //this contains all the files/folders which only exist in the local
            AddSLTotheLeftList(localTorightList); //all the files from local we want to upload
            // Only folders that are a prefix of some queued key appear in the display tree.
            createdirs = FoldersToCreateTree(leftDirs, theLeftList); //only dirs that exist in local db which have files to move to remote
            List<string> loclist = ConvertToList(createdirs);
            MakeATree(locTree, loclist, locFullSynchDir, locSlash);
            pseudodirs = AddPseudoFolders(leftDirs, theLeftList); //we need to add folders to create the directory structure
            AddSLTotheLeftList(pseudodirs, true);

            //remote to local
            theRightList = rightOnlyListBFI;
            AddSLTotheRightList(rightToLocalList);
            createdirs = FoldersToCreateTree(rightDirs, theRightList);
            List<string> remlist = ConvertToList(createdirs);
            // Remote keys always use '/', whatever the mode.
            MakeATree(remTree, remlist, remFullSynchDir, (local) ? "/" : "/");
            pseudodirs = AddPseudoFolders(rightDirs, theRightList);
            AddSLTotheRightList(pseudodirs, true);

            // A new List is assigned, so the orders no longer share an object with workOrderNew.
            workOrder = new List<Order>();
            foreach (string key in theLeftList.Keys)
            {
                ToRemote(key, theLeftList);
            }
            foreach (string key in theRightList.Keys)
            {
                ToLocal(key, theRightList);
            }
            if (CheckTranny() == true)
            {
                AddTreeNode mrg = new AddTreeNode(AST.Tranny.AddTreeNode);

                // No dirNotRequired list is sent with a synchronisation tree.
                object[] param = { treeroot, null };

                ASTTrannyAddTreeNodeInvoke(param);

            }

        }

        //--------------------------------------------

        void NewLocalMasterOp()
        {
            // Local wins. Local-only and locally newer entries are uploaded. Unless
            // InhibitForceOverwriteRemoteOld is set, remotely newer files are reversed so the
            // local copy overwrites them. Unless InhibitRemoteDeletesSynching is set, remote-only
            // entries are deleted.
            SortedList<string, BFIContainer> createdirs = new SortedList<string, BFIContainer>();

            SortedList<string, BFIContainer> pseudodirs = new SortedList<string, BFIContainer>();

            ThreeStateTreeNode treeroot = NewTreeNode("synch-root", "/");
            ThreeStateTreeNode locTree = NewAddATree(treeroot, "Local To Remote", locFullSynchDir);
            ThreeStateTreeNode remTree = NewAddATree(treeroot, "Remote To Local", remFullSynchDir);

            //when local updates exists between it and the remote
            //local to remote
            theLeftList = leftOnlyListBFI; //this contains all the files/folders which only exist in the local
            AddSLTotheLeftList(localTorightList); //all the files from local we want to upload
            if (!Options.InhibitForceOverwriteRemoteOld)
                AddTwistedSLTotheLeftList(rightToLocalList);

            createdirs = FoldersToCreateTree(leftDirs, theLeftList); //only dirs that exist in local db which have files to move to remote
            List<string> loclist = ConvertToList(createdirs);
            MakeATree(locTree, loclist, locFullSynchDir, locSlash);

            pseudodirs = AddPseudoFolders(leftDirs, theLeftList); //we need to add folders to create the directory structure

            AddSLTotheLeftList(pseudodirs, true);

            //remote to local
            theRightList = rightOnlyListBFI;

            if (!Options.InhibitRemoteDeletesSynching)
            {
                createdirs = FoldersToCreateTree(rightDirs, theRightList);
                List<string> remlist = ConvertToList(createdirs);
                MakeATree(remTree, remlist, remFullSynchDir, (local) ? "/" : "/");

                createdirs.Clear();
                createdirs = AddPseudoFolders(rightDirs, rightOnlyListBFI);
                // theRightList and rightOnlyListBFI are the same object, so the pseudo folders
                // added here are found by DeleteRemote, which turns them into folder-creation
                // orders instead of deletes.
                AddSLTotheRightList(createdirs, true);
            }

            workOrder = new List<Order>();
            foreach (string key in theLeftList.Keys)
            {
                ToRemote(key, theLeftList);
            }

            if (!Options.InhibitRemoteDeletesSynching)
            {
                // Removing "/" keeps the synchronised root itself out of the delete loop.
                theRightList.Remove("/"); //cant delete remote root item
                foreach (string key in theRightList.Keys)
                {
                    DeleteRemote(key);
                }
            }

            if (CheckTranny() == true)
            {
                object[] param = { treeroot, null };
                ASTTrannyAddTreeNodeInvoke(param);
            }

           

        }

        //-------------------------------------------------

        void NewRemoteMasterOp()
        {
            // Remote wins, mirroring NewLocalMasterOp with the sides swapped: remote-only and
            // remotely newer entries come down, locally newer files are reversed unless
            // InhibitForceOverwriteLocalOld is set, and local-only entries are deleted unless
            // InhibitLocalDeletesSynching is set.
            SortedList<string, BFIContainer> createdirs = new SortedList<string, BFIContainer>();
            SortedList<string, BFIContainer> pseudodirs = new SortedList<string, BFIContainer>();

            ThreeStateTreeNode treeroot = NewTreeNode("synch-root", "/");
            ThreeStateTreeNode locTree = NewAddATree(treeroot, "Local To Remote", locFullSynchDir);
            ThreeStateTreeNode remTree = NewAddATree(treeroot, "Remote To Local", remFullSynchDir);

            theRightList = rightOnlyListBFI;
            AddSLTotheRightList(rightToLocalList);
            if (!Options.InhibitForceOverwriteLocalOld)
                AddTwistedSLTotheRightList(localTorightList);
            createdirs = FoldersToCreateTree(rightDirs, theRightList);
            List<string> remlist = ConvertToList(createdirs);

            MakeATree(remTree, remlist, remFullSynchDir, (local) ? "/" : "/");

            pseudodirs = AddPseudoFolders(rightDirs, theRightList);
            AddSLTotheRightList(pseudodirs, true);

            // theLeftList is then the same object as leftOnlyListBFI, which DeleteLocal reads.
            theLeftList = leftOnlyListBFI;

            if (!Options.InhibitLocalDeletesSynching)
            {
                createdirs = FoldersToCreateTree(leftDirs, theLeftList);
                List<string> loclist = ConvertToList(createdirs);
                MakeATree(locTree, loclist, locFullSynchDir, locSlash);

                createdirs.Clear();
                createdirs = AddPseudoFolders(leftDirs, leftOnlyListBFI);
                AddSLTotheLeftList(createdirs, true);
            }
            workOrder = new List<Order>();
            foreach (string key in theRightList.Keys) 
            {
                ToLocal(key, theRightList);
            }

            if (!Options.InhibitLocalDeletesSynching)
            {
                // The local root key is removed so the synchronised folder itself is not queued
                // for deletion.
                theLeftList.Remove("/"); //cant delete local root item
                foreach (string key in theLeftList.Keys)
                {
                    DeleteLocal(key);
                }
            }

            if (CheckTranny() == true)
            {
                object[] param = { treeroot, null };
                ASTTrannyAddTreeNodeInvoke(param);
            }
        }
   //--------------------------------------
        //--------------------------------------------------------------------------

        private void ToLocal(string key, SortedList<string, BFIContainer> list)
        {
            // The destination is locCurrDir + locSynchDir + destPath, for example "C:\data\" +
            // "docs" + "\a.txt". Local mode downloads into the parent folder of that path; S3 mode
            // copies to the full path. The item's size is added to the totals either way.
            BaseFileSystem.IBaseFolderItem rcheck = list[key].bfi; //this contains relative path, size and ModifyDate
            string itempath = locCurrDir + locSynchDir + list[key].destPath;
            if (local)
                workOrder.Add(new OrdRemoteToLocal(rcheck, (rcheck.IsFolder)
                                                                ? PathBuilder.ParentOfFolder(itempath)
                                                                : PathBuilder.ParentOfFile(itempath)));
            else
                workOrder.Add(new OrdCopy(Operations.OpCopy, FHOperations.FHCopy, rcheck, itempath));

            lock (TransferStatusInfo.transferStatusLock)
            {
                TransferStatusInfo.TotalSumBytes += rcheck.Size;
            }
        }

        //--------------------------------------------------------------------------

        private void DeleteLocal(string key)
        {
            // In local mode, non-pseudo entries become local deletes. In S3 mode the left side is
            // itself a bucket location: pseudo folders become folder-creation orders, names equal
            // to Ut.OldFileAsDirectory are skipped, and the rest become remote deletes. Any
            // exception is swallowed so the loop goes on to the next key.
            try
            {
                string delpath;
                if (local)
                {
                    // a pseudo folder (the root too) holds kept items: only its local-only content goes
                    if (!leftOnlyListBFI[key].DummyOp)
                        workOrder.Add(new OrdLocalDelete(leftOnlyListBFI[key].bfi));
                }
                else
                {

                    if (Path.GetFileName(key) == Ut.OldFileAsDirectory)
                        return;
                    if (leftOnlyListBFI[key].bfi.IsFolder)
                    {
                        if (leftOnlyListBFI[key].DummyOp == true)
                        {
                            ToRemoteDir(leftOnlyListBFI[key]);
                            return;
                        }


                        // The delete is addressed by the parent of the item's full path, built
                        // from the synch folder and the relative key.
                        delpath = PathBuilder.FormFolder(locCurrDir, locSynchDir + key);
                        delpath = PathBuilder.ParentOfFolder(delpath); // in case remote string of a folder ends with slash
                    }

                    else
                    {
                        delpath = PathBuilder.FormFile(locCurrDir, locSynchDir + key);
                        delpath = PathBuilder.ParentOfFile(delpath);
                    }

                    workOrder.Add(new OrdDeleteRemote(leftOnlyListBFI[key].bfi, delpath));
                }
                lock (TransferStatusInfo.transferStatusLock)
                {
                    TransferStatusInfo.TotalSumBytes += leftOnlyListBFI[key].bfi.Size;
                }
            }
            catch (Exception)
            {
            }
        }

        //--------------------------------------------------------------------------

        private void ToRemote(string key, SortedList<string, BFIContainer> list)
        {
            // Folders become folder-creation orders and add no bytes. A file goes to remCurrDir +
            // remSynchDir + destPath, for example "/$/b/" + "docs" + "/a.txt". It is uploaded into
            // that path's parent in local mode and copied to the full path otherwise.
            try
            {
                BaseFileSystem.IBaseFolderItem lcheck = list[key].bfi;
                string itempath = remCurrDir + remSynchDir + list[key].destPath;
                if (lcheck.IsFolder)
                {
                    ToRemoteDir(list[key]);
                }
                else
                {
                    if (local)
                        workOrder.Add(new OrdLocalToRemoteFile(lcheck, PathBuilder.ParentOfFile(itempath)));
                    else
                        workOrder.Add(new OrdCopy(Operations.OpCopy, FHOperations.FHCopy, lcheck, itempath));

                    lock (TransferStatusInfo.transferStatusLock)
                    {
                        TransferStatusInfo.TotalSumBytes += lcheck.Size;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        //--------------------------------------------------------------------------

        private void DeleteRemote(string key)
        {
            // Entries named Ut.OldFileAsDirectory are skipped and pseudo folders are recreated
            // instead of deleted. This method has no handler of its own, so a missing key ends the
            // synchronisation with a failure report from its caller.
            if (Path.GetFileName(key) == Ut.OldFileAsDirectory)
                return;
            string delpath;
            if (rightOnlyListBFI[key].bfi.IsFolder)
            {
                if (rightOnlyListBFI[key].DummyOp == true)
                {
                    ToRemoteDir(rightOnlyListBFI[key]);
                    return;
                }


                // The delete is addressed by the parent of the item's full remote path.
                delpath = PathBuilder.FormFolder(remCurrDir, remSynchDir + key);
                delpath = PathBuilder.ParentOfFolder(delpath); // in case remote string of a folder ends with slash
            }
            else
            {
                delpath = PathBuilder.FormFile(remCurrDir, remSynchDir + key);
                delpath = PathBuilder.ParentOfFile(delpath);
            }
            if (local)
                workOrder.Add(new OrdDeleteRemote(rightOnlyListBFI[key].bfi, delpath));
            else
                workOrder.Add(new OrdDeleteRemote(rightOnlyListBFI[key].bfi, delpath));
            lock (TransferStatusInfo.transferStatusLock)
            {
                TransferStatusInfo.TotalSumBytes += rightOnlyListBFI[key].bfi.Size;
            }
        }

        //---------------------------------------------

        private void ToRemoteDir( BFIContainer bfic)
        {
            // The full remote path, for example "/$/b/" + "docs" + "/sub/", is split into bucket
            // and key for the order. The DummyOp flag is passed on, so the order can tell pseudo
            // folders from real ones.
            try
            {
              //  bfic.bfi is local
                string itempath = remCurrDir + remSynchDir + bfic.destPath;
                BucketAndKeyName baknsrc = new BucketAndKeyName(itempath);
                if(local)
                    workOrder.Add(new OrdRemoteMkDir(baknsrc.BucketName, baknsrc.KeyName, itempath, bfic.bfi, bfic.DummyOp));
                else
                    workOrder.Add(new OrdRemoteMkDir(baknsrc.BucketName, baknsrc.KeyName, itempath, bfic.bfi,bfic.DummyOp));
            }
            catch (Exception)
            {
            }
        }

        //--------------------------------------------------------------------------

        /////all dirs which have files filter right out of the list-need them
        public SortedList<string, BFIContainer> FoldersToCreateTree(SortedList<string, BFIContainer> dirList, SortedList<string, BFIContainer> list)
        {
            // Keeps every directory key that is a string prefix of at least one list key, itself
            // included. With dirs "/", "/a", "/b" and list {"/a/x"}, the result is "/" and "/a".
            // The cost is dirs times list entries.
            CheckAbort();

            bool found = false;
            SortedList<string, BFIContainer> newlist = new SortedList<string, BFIContainer>();
            foreach (string key1 in dirList.Keys)
            {
                found = false;
                foreach (string key2 in list.Keys)
                {
                    if (key2.StartsWith(key1))
                    {
                        found = true;
                        break;
                    }
                }
                if (found == true)
                {
                    if(!newlist.ContainsKey(key1))
                        newlist.Add(key1, dirList[key1]);
                }
            }
            return newlist;

        }

        /// <summary>
        /// Same scan as FoldersToCreateTree, but an exact match does not count. With dirs "/" and
        /// "/a" and list {"/a"}, only "/" is kept, because "/a" is already an entry itself.
        /// </summary>
        public SortedList<string, BFIContainer> AddPseudoFolders(SortedList<string, BFIContainer> dirList, SortedList<string, BFIContainer> list)
        {
            CheckAbort();

            bool found = false;
            SortedList<string, BFIContainer> newlist = new SortedList<string, BFIContainer>();
            foreach (string key1 in dirList.Keys)
            {
                found = false;
                foreach (string key2 in list.Keys)
                {
                    if (key2.StartsWith(key1) && key2 != key1)
                    {
                        found = true;
                        break;
                    }
                }
                if (found == true)
                {
                    if (!newlist.ContainsKey(key1))
                        newlist.Add(key1, dirList[key1]);
                }
            }
            return newlist;
        }


        //--------------------------------------------------------------------------

        public ThreeStateTreeNode NewAddATree( ThreeStateTreeNode treeParent, string sname, string spath)
        {
             // A null parent yields a detached node.
             ThreeStateTreeNode tree = NewTreeNode(sname, spath);
 
             if(treeParent != null)
                  treeParent.Nodes.Add(tree);
             return tree;
        }

        /// <summary>
        /// Builds nested nodes from relative folder keys by peeling off the first segment. "/a/b/"
        /// splits at position 2 into head "a" and remainder "/b/", which recurses into "b" and then
        /// "/", the skipped root. Every key except slash itself must contain slash again after its
        /// first character; otherwise pos is -1 and Substring throws.
        /// </summary>
        public void MakeATree( ThreeStateTreeNode treeParent, List<string> locDirList, string path, string slash)
        {
            List<string> firstpath = new List<string>();
            SortedList<string, List<string>> ROLdirs = new SortedList<string, List<string>>();
            string explore = "";
            if (locDirList.Count == 0)
                return;
            foreach (string key in locDirList)
            {
                if (key == slash)
                    continue;
                explore = key;
                int pos;
                pos = explore.IndexOf(slash, 1);
                explore = explore.Substring(1, pos - 1);
                string ks = key.Substring(pos);
                if (ROLdirs.ContainsKey(explore))
                {
                    ROLdirs[explore].Add(ks);
                }
                else
                {
                    // firstpath keeps the heads in order of first appearance, while ROLdirs
                    // collects each head's remainders.
                    firstpath.Add(explore);
                    List<string> str = new List<string>();
                    str.Add(ks);
                    ROLdirs.Add(explore, str);
                }
            }

            foreach (string nkey in firstpath)
            {
                List<string> dirlist = new List<string>();
                foreach (string rol in ROLdirs[nkey])
                {
                    dirlist.Add(rol);
                }
                ThreeStateTreeNode tree = NewAddATree(treeParent, nkey, PathBuilder.FormFolder(path, nkey));
                CheckAbort();
                MakeATree(tree, dirlist, PathBuilder.FormFolder(path, nkey), slash);
            }
        }

        /// <summary>
        /// Empties every comparison list. The three lists that may alias others are also set to
        /// null, so clearing them empties the lists they share with. It runs before and after each
        /// synchronisation so listings are not held between messages.
        /// </summary>
        public void InitArrays()
        {
            rightDirs.Clear();
            leftDirs.Clear();
            rightList.Clear();
            leftOnlyListBFI.Clear();
            if (rightOnlyListBFI != null)
            {
                rightOnlyListBFI.Clear();
                rightOnlyListBFI = null;
            }
            leftOnlyListDirs.Clear();
            rightOnlyListDirs.Clear();
            leftOnlyListDirs.Clear();
            rightOnlyListDirs.Clear();
            rightToLocalList.Clear();
            localTorightList.Clear();
            sameBFI.Clear();
            sameDirs.Clear();
            if (theLeftList != null)
            {
                theLeftList.Clear();
                theLeftList = null;
            }
            if (theRightList != null)
            {
                theRightList.Clear();
                theRightList = null;
            }

            
        }
 
        /// <summary>
        /// Remote folders keyed by relative path, with "/" as the root.
        /// </summary>
        SortedList<string, BFIContainer> rightDirs = new SortedList<string, BFIContainer>();
        /// <summary>
        /// Local folders, keyed by local separators in local mode.
        /// </summary>
        SortedList<string, BFIContainer> leftDirs = new SortedList<string, BFIContainer>();
        /// <summary>
        /// Remote folders and accepted files still unmatched by a local item; what remains becomes
        /// rightOnlyListBFI.
        /// </summary>
        SortedList<string, BFIContainer> rightList = new SortedList<string, BFIContainer>();
        /// <summary>
        /// Local folders and files with no remote counterpart, keyed by lkey.
        /// </summary>
        SortedList<string, BFIContainer> leftOnlyListBFI = new SortedList<string, BFIContainer>();
        SortedList<string, BFIContainer> leftOnlyListDirs = new SortedList<string, BFIContainer>();
        SortedList<string, BFIContainer> rightOnlyListBFI;
        SortedList<string, BFIContainer> rightOnlyListDirs = new SortedList<string, BFIContainer>();
        /// <summary>
        /// Files whose remote copy is newer by four seconds or more, keyed by rkey.
        /// </summary>
        SortedList<string, BFIContainer> rightToLocalList = new SortedList<string, BFIContainer>();
        /// <summary>
        /// Files whose local copy is newer by four seconds or more, keyed by lkey.
        /// </summary>
        SortedList<string, BFIContainer> localTorightList = new SortedList<string, BFIContainer>();
        /// <summary>
        /// Folders found on both sides, keyed by lkey.
        /// </summary>
        SortedList<string, BFIContainer> sameBFI = new SortedList<string, BFIContainer>();
        SortedList<string, BFIContainer> sameDirs = new SortedList<string, BFIContainer>();

        //lists, ordered
        SortedList<string, BFIContainer> theLeftList;
        /// <summary>
        /// Work lists for the chosen synch mode; each starts as one of the lists above, not a copy,
        /// and then gains extra entries.
        /// </summary>
        SortedList<string, BFIContainer> theRightList;

        /// <summary>
        /// Keys of the item currently being classified, shared between NewSynchhroniseOp and
        /// ProcessLocalFileItem.
        /// </summary>
        string rkey;
        string lkey;
        string remCurrDir;
        /// <summary>
        /// Character count stripped from remote item paths to get relative keys.
        /// </summary>
        int remLenCurrDir;
        string locCurrDir;
        /// <summary>
        /// Character count stripped from local item paths.
        /// </summary>
        int locLenCurrDir;

        string remSynchDir;
        string locSynchDir;

        string remFullSynchDir;
        string locFullSynchDir;

        /// <summary>
        /// Separator for local keys; set by each synchronisation entry point before any key is
        /// built.
        /// </summary>
        string locSlash = @"\";
        char locSlashChar = '\\';

        /// <summary>
        /// True for the local-disk form and false for the S3-to-S3 form; it decides whether
        /// transfers or copies are emitted.
        /// </summary>
        bool local = true;

        /// <summary>
        /// Signature used with ASTTrannyInvoke to pass a status string to the window.
        /// </summary>
        private delegate void Midway(string key);

        /// <summary>
        /// Carries the operation that ChkAddWorkOrder builds orders for, plus the error text set to
        /// "ok" by callers or changed by SetError. lpath and rpath are cleared at each folder exit.
        /// </summary>
        public class ProduceWorkorderAndTree
        {
            public Operations operation;
            public AmazonS3Transfer AST;
            public string errorcode;
            public string lpath;
            public string rpath;

            public ProduceWorkorderAndTree(Operations _operation, AmazonS3Transfer _AST)
            {
                operation = _operation;
                AST = _AST;
            }
        }
    }
}
