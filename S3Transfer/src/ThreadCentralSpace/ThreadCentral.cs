/*
 * Starts three background worker threads (work-schedule producer, work executor and database
 * receiver), then runs a dispatch loop that takes each CentralCommMsg from queueMC and routes it
 * by type to one of those workers' queues or to a call on the main form. A work sheet normally
 * travels GUI request → producer → WorkSheetProduced → list review on the transfer form →
 * WorkSheetEditted → DB begin and executor → one S3OperationsCompleted per order →
 * WorkSheetCompleted → DB commit → CMTWorkSheetCompletedDB, which ends in a retry prompt, a
 * signalled wait event or a UI reset. The queues, the stop events, the form AST and the producer
 * are static fields shared with the worker code. The constructor must run before
 * ThreadCentralStart, because the loop relies on AST and the threads it starts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Threading;

using ProduceWorkScheduleSpace;
using ExecuteWorkScheduleSpace;
using ThreadMessagesSpace;
using OptionsSpace;
using DBSqlSpace;
using Util;
using AmazonFileSystem;
using BaseFileSystem;
using S3Transfer.Forms;


namespace ThreadCentralSpace
{
    /// <summary>
    /// Every field except the three thread handles is static, so constructing a second instance
    /// replaces aST and pWS and starts another three worker threads.
    /// </summary>
    public class ThreadCentral
    {

        /// <summary>
        /// These delegate types wrap form and view methods so that the Invoke helpers below can run
        /// them on the thread that owns the control; each signature must match its target method.
        /// </summary>
        private delegate void killTransferStatus();
        private delegate void    LockControls(bool locks);
        private delegate void    ReportFailure(ThreadMessagesSpace.Order order);
        private delegate void    RefreshView();
        private delegate void    RetryFails(WorkSheet workSheet);
        private delegate void    RemoveItem(string key);
        /// <summary>
        /// Carries the produced work list and the work sheet's wait event to the transfer form's
        /// ListFinished.
        /// </summary>
        private delegate void ListFinished(List<Order> work, AutoResetEvent ev);

        /// <summary>
        /// Abort sets this to ask the producer thread to stop, and resets it once the stop has been
        /// acknowledged.
        /// </summary>
        static private ManualResetEvent pWSEventStopThread = new ManualResetEvent(false);
        /// <summary>
        /// Abort resets this before it starts waiting on it, so a signal left over from an earlier
        /// abort cannot end the new wait early.
        /// </summary>
        static private ManualResetEvent pWSEventThreadStopped = new ManualResetEvent(false);

        static private ThreadMessages queueDB = new ThreadMessages();
        /// <summary>
        /// The single inbound queue of the dispatch loop; the loop casts every item to
        /// CentralCommMsg without a check.
        /// </summary>
        static private ThreadMessages queueMC = new ThreadMessages();
        

        /// <summary>
        /// Only executeWorkThread is exposed through a property; the other two handles are kept
        /// only by this instance.
        /// </summary>
        Thread produceWorkScheduleThread;
        Thread executeWorkThread;
        Thread     dBThread;
  

        private static ProduceWorkSchedule pWS;
        
        public static ManualResetEvent PWSEventStopThread
        {
            get { return ThreadCentral.pWSEventStopThread; }
            set { ThreadCentral.pWSEventStopThread = value; }
        }
        public static ManualResetEvent PWSEventThreadStopped
        {
            get { return ThreadCentral.pWSEventThreadStopped; }
            set { ThreadCentral.pWSEventThreadStopped = value; }
        }

        public static ThreadMessages QueueMC
        {
            get { return ThreadCentral.queueMC; }
            set { ThreadCentral.queueMC = value; }
        }

        public Thread ExecuteWorkThread
        {
            get { return this.executeWorkThread; }
            set { this.executeWorkThread = value; }
        }

        public static ThreadMessages QueueDB
        {
            get { return ThreadCentral.queueDB; }
            set { ThreadCentral.queueDB = value; }
        }

        public static AmazonS3Transfer AST
        {
            get { return ThreadCentral.aST; }
            set { ThreadCentral.aST = value; }
        }

        private static AmazonS3Transfer aST;
        public static ProduceWorkSchedule PWS
        {
            get { return ThreadCentral.pWS; }
            set { ThreadCentral.pWS = value; }
        }
         
        /// <summary>
        /// Stores the form first, because the producer is built from it and the Invoke helpers read
        /// it through the static AST property. Each worker gets its setup call before its thread
        /// starts: the producer is constructed, ExecuteWorkSchedule is instantiated and
        /// DBMessageReciever.Construct runs. All three threads are MTA background threads, so they
        /// do not keep the process alive once the foreground threads end.
        /// </summary>
        public ThreadCentral(AmazonS3Transfer AST)
        {

            ThreadCentral.aST = AST;

            ThreadCentral.pWS = new ProduceWorkSchedule(AST);
            
            ThreadStart threadStart           = new ThreadStart(ThreadCentral.pWS.ProduceWorkScheduleStart);
            this.produceWorkScheduleThread    = new Thread(threadStart);
            produceWorkScheduleThread.Name    = "ProduceWorkSchedule";

            produceWorkScheduleThread.SetApartmentState(ApartmentState.MTA);
            produceWorkScheduleThread.IsBackground = true;
            produceWorkScheduleThread.Start();

            // The instance is not kept; the thread started below runs the static OperationEW.
            new ExecuteWorkSchedule();

            threadStart              = new ThreadStart(ExecuteWorkSchedule.OperationEW);
            this.executeWorkThread = new Thread(threadStart);
            executeWorkThread.Name = "ExecuteWorkSchedule";

            executeWorkThread.SetApartmentState(ApartmentState.MTA);
            executeWorkThread.IsBackground = true;
            executeWorkThread.Start();


            DBMessageReciever.Construct(AST);
            
            threadStart             = new ThreadStart(DBMessageReciever.DBMessageStart);
            this.dBThread        = new Thread(threadStart);
            dBThread.Name        = "DBOperations";

            dBThread.SetApartmentState(ApartmentState.MTA);
            dBThread.IsBackground = true;
            dBThread.Start();

           
        }

        /// <summary>
        /// Blocks on queueMC forever and never returns, so it has to run on its own thread. An
        /// exception in any case is caught and discarded and the loop moves on to the next message,
        /// so the failed message gets no reply and no wait event is set for it.
        /// </summary>
        public void ThreadCentralStart()
        {
            while(true)
            { 
                 CentralCommMsg commMsg = (CentralCommMsg)queueMC.Consume();

                 try
                 {
                    switch (commMsg.cmType)
                    {
                        // Resets the UI without refreshing the file views before the open request
                        // goes to the database thread.
                        case CMType.CMTDBOpen:
                        {
                            ResetTransfer(false);
                            // This and the following DB cases forward the message without waiting
                            // for the database thread to finish.
                            DBMessageReciever.queueDB.Produce(commMsg);
                            break;
                        }
                        case CMType.CMTDBClose:
                        {
                            DBMessageReciever.queueDB.Produce(commMsg);
                            break;
                        }
                        case CMType.CMTDBRecover:
                        {
                            DBMessageReciever.queueDB.Produce(commMsg);
                            break;
                        }
                        case CMType.CMTCheckBuckets:
                        {
                            DBMessageReciever.queueDB.Produce(commMsg);
                            break;
                        }
                        case CMType.CMTDBMaintenance:
                        {
                            DBMessageReciever.queueDB.Produce(commMsg);
                            break;
                        }
                        case CMType.GuiRequestsOperation:
                        {
                            // In batch mode the request goes to the database thread and the same
                            // message then jumps straight into the WorkSheetCompleted handling,
                            // with whatever work sheet it carries.
                            if (Options.BatchMode)
                            {
                                DBMessageReciever.queueDB.Produce(commMsg);
                                goto case CMType.WorkSheetCompleted;
                            }

                            // Builds an empty work sheet for the context's operation and hands it
                            // to the producer thread.
                            ProduceWorkScheduleMsg pWSMsg = new ProduceWorkScheduleMsg(WSType.ProduceWorkSheet, commMsg.ctx, new WorkSheet(commMsg.ctx.Op));

                            // Moves the requester's event onto the sheet, so SetARE can later wake
                            // the original caller through workSheet.are when the sheet finishes.
                            pWSMsg.WorkSheet.are = commMsg.procAre;
                            
                            ProduceWorkSchedule.QueueFO.Produce(pWSMsg);
                            break;
                        }

                        // A produced sheet with status false goes straight to completion. With
                        // JustDoIt set, or for the NoChildAction type, it skips the list review
                        // and is treated as already edited.
                        case CMType.WorkSheetProduced:
                        case CMType.WorkSheetProducedNoChildAction:
                        {
                           if(commMsg.status == false)
                           {
                               goto case CMType.WorkSheetCompleted; // jump
                           }
                           
                           
                           if (Options.JustDoIt == true || commMsg.cmType == CMType.WorkSheetProducedNoChildAction)
                           {
                               goto case CMType.WorkSheetEditted; // jump
                           }
                           
                           
                           /*
                            *   List Finished
                            */

                           ListFinished li;
                           // When AST.Tranny is null, nothing is posted and this case ends with no
                           // further handling of the sheet.
                           if (AST.Tranny != null)
                           {
                               li = new ListFinished(AST.Tranny.ListFinished);
                               // The list and the sheet's event are handed to the transfer form
                               // through ASTTrannyInvoke, which does nothing when JustDoIt is set.
                               ThreadCentral.ASTTrannyInvoke(li, commMsg.workSheet.workOrder, commMsg.workSheet.are);
                               li = null;
                           }
                           break;
                        }
                        
                        case CMType.WorkSheetEditted:
                        {
                            // An edited sheet with status false is dropped here: nothing is posted
                            // and no event is signalled.
                            if (commMsg.status == true)
                            {
                                // Operations in this list change remote state. For them a database
                                // transaction is opened, and this thread blocks until the database
                                // thread sets procAre, so the begin is in place before the
                                // executor receives the sheet.
                                if (commMsg.workSheet.op == Operations.OpLocalToRemote ||
                                    commMsg.workSheet.op == Operations.OpDeleteRemote ||
                                    commMsg.workSheet.op == Operations.OpRemoteDeleteBucket ||
                                    commMsg.workSheet.op == Operations.OpRemoteDeleteKey ||
                                    commMsg.workSheet.op == Operations.OpRemoteMkDir ||
                                    commMsg.workSheet.op == Operations.OpSynchronisation ||
                                    commMsg.workSheet.op == Operations.OpTool ||
                                    commMsg.workSheet.op == Operations.OpCopy ||
                                    commMsg.workSheet.op == Operations.OpMove ||
                                    commMsg.workSheet.op == Operations.OpSynch
                                   )
                                {
                                    CentralCommMsg ccMsg = new CentralCommMsg(CMType.CMTDBBegin, null, new AutoResetEvent(false));
                                    DBMessageReciever.queueDB.ProduceAndWait(ccMsg, ccMsg.procAre);
                                }

                                // The executor receives the sheet only after the begin above has
                                // completed.
                                ExecuteWorkSheetMsg eWSMsg = new ExecuteWorkSheetMsg(EWType.NewWorkSheet, commMsg.workSheet);
                                ExecuteWorkSchedule.queueEW.Produce(eWSMsg);
                            }

                            break;
                        }

                        case CMType.WorkSheetCompleted:
                        {
                            // A completion that carries no work sheet skips the commit and goes
                            // straight to the final completion step.
                            if (commMsg.workSheet == null)
                            {
                                goto case CMType.CMTWorkSheetCompletedDB; // jump
                            }

                            // Commits the transaction opened in WorkSheetEditted for the same list
                            // of operations, again blocking until the database thread signals. An
                            // aborted sheet then goes directly to the final step.
                            if(commMsg.workSheet.op == Operations.OpLocalToRemote ||
                               commMsg.workSheet.op == Operations.OpDeleteRemote ||
                               commMsg.workSheet.op == Operations.OpRemoteDeleteBucket ||
                               commMsg.workSheet.op == Operations.OpRemoteDeleteKey ||
                               commMsg.workSheet.op == Operations.OpRemoteMkDir ||
                               commMsg.workSheet.op == Operations.OpSynchronisation ||
                               commMsg.workSheet.op == Operations.OpTool ||
                               commMsg.workSheet.op == Operations.OpCopy ||
                               commMsg.workSheet.op == Operations.OpMove ||
                               commMsg.workSheet.op == Operations.OpSynch
                              )
                            {
                                CentralCommMsg ccMsg = new CentralCommMsg(CMType.CMTDBCommit, null, new AutoResetEvent(false));
                                DBMessageReciever.queueDB.ProduceAndWait(ccMsg, ccMsg.procAre);

                                if (commMsg.abort == true)
                                {
                                     goto case CMType.CMTWorkSheetCompletedDB;
                                }
                            }

                            // These operations need no database update after completion.
                            // OpSynchronisation appears in both lists, so it is committed above
                            // and then jumps here, while OpLocalToRemote, for example, is
                            // committed and then falls through to the database queue below.
                            if ((commMsg.workSheet.op == Operations.OpSynchFolderFill) ||  
                                 (commMsg.workSheet.op == Operations.OpLocation) ||
                                 (commMsg.workSheet.op == Operations.OpGrabItems) ||
                                 (commMsg.workSheet.op == Operations.OpMetdata) ||
                                 (commMsg.workSheet.op == Operations.OpChangeMetdata) ||
                                 (commMsg.workSheet.op == Operations.OpDlgChangeMetdata) ||
                                 (commMsg.workSheet.op == Operations.OpSynchronisation) ||
                                 (commMsg.workSheet.op == Operations.OpRecover) ||
                                 (commMsg.workSheet.op == Operations.OpDeleteLocal) ||
                                 (commMsg.workSheet.op == Operations.OpWriteAcl) ||
                                 (commMsg.workSheet.op == Operations.OpDlgWriteAcl)
                                )
                            {
                                goto case CMType.CMTWorkSheetCompletedDB; // jump
                            }
                            // Request db thread to get an update on its db state
   
                            DBMessageReciever.queueDB.Produce(commMsg);
                            break;
                        }

                        case CMType.CMTWorkSheetCompletedDB:
                        {
                            // On abort, the sheet's waiter is released when it has an event, and
                            // the full UI reset then always runs.
                            if (commMsg.abort == true)
                            {
                                if (commMsg.workSheet != null)
                                {
                                    if (commMsg.workSheet.are != null)
                                    {
                                        this.SetARE(commMsg);
                                    }
                                }    
                                this.ResetTransfer();
                            }
                            else
                            {
               
                                if (commMsg.workSheet != null)
                                {

                                    // A non-empty work order left on a finished sheet is handled
                                    // as failures: the transfer form offers a retry, or in
                                    // JustDoIt mode a message box is shown and the waiter is
                                    // released. The two dialog operations are excluded and always
                                    // take the else branch.
                                    if (commMsg.workSheet.workOrder != null &&
                                        commMsg.workSheet.workOrder.Count != 0 &&
                                        commMsg.workSheet.op != Operations.OpDlgWriteAcl && 
                                        commMsg.workSheet.op != Operations.OpDlgChangeMetdata
                                        )
                                    {
                                        if (Options.JustDoIt == false)
                                        {
                                            RetryFails ri = new RetryFails(AST.tranny.RetryFails);
                                            ThreadCentral.ASTTrannyInvoke(ri, commMsg.workSheet);
                                            ri = null;
                                        }
                                        else
                                        {
                                            MyMessageBox.Show("Drag and Drop has Failures", "Drag and Drop has Failures", MessageBoxButtons.OK);
                                            this.SetARE(commMsg);
                                        }
                                    }
                                    else
                                    {
                                        // With nothing left over, a sheet without its own event
                                        // resets the UI; a sheet with one is signalled instead,
                                        // and in that case no reset happens here.
                                        if (commMsg.workSheet.are == null)
                                        {
                                            this.ResetTransfer();
                                        }
                                        else
                                        {
                                            this.SetARE(commMsg);
                                        }
                                    }
                                }
                                else
                                {
                                    this.ResetTransfer();
                                }
                            }
                            break;
                        }

                        // Handles one finished S3 order. request records whether the database
                        // thread took the message; when it did, OperationComplete is not run in
                        // this case.
                        case CMType.S3OperationsCompleted:
                        {
                            // Request db thread to get an update on its db state
                           
                            bool request = false;


                            switch (commMsg.order.Fop)
                            {
                                // A bucket deletion always goes to the database thread, whatever
                                // its status.
                                case FHOperations.FHRemoteDeleteBucket:
                                {
                                    DBMessageReciever.queueDB.Produce(commMsg);
                                    request = true;
                                    break;
                                }

                                case FHOperations.FHLocalToRemoteFile:
                                case FHOperations.FHLocalToRemoteFolder:
                                case FHOperations.FHDeleteRemoteFile:
                                case FHOperations.FHDeleteRemoteFolder:
                                case FHOperations.FHRemoteMkDir:
                                case FHOperations.FHRemoteMkBck:
                                case FHOperations.FHConvertFolders:
                                case FHOperations.FHGUIRemoteMkDir:
                                case FHOperations.FHCopy:                        

                                {
                                    // check bucket status

                                   
                                    int dBStatus = DBBucketClass.DBUninitialised;
                                    // Reads the bucket's database state; a missing bucket or any
                                    // lookup exception leaves DBUninitialised, so the order is
                                    // completed here without a database update.
                                    try
                                    {
                                       if (Ut.DBExists(commMsg.order.Buck.BucketName))
                                       {
                                           dBStatus = Ut.DBBucketInfo[commMsg.order.Buck.BucketName].DBStatus;
                                       }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                   
                                    // Only a successful order on a bucket whose database is DBOk
                                    // is forwarded. A failed upload, for example, falls through to
                                    // OperationComplete, which logs it.
                                    if (dBStatus == DBBucketClass.DBOk)
                                    {
                                        if (commMsg.order.Status == true)
                                        {
                                            DBMessageReciever.queueDB.Produce(commMsg);
                                            request = true;
                                        }
                                    }
                                    break;
                                }
                                case FHOperations.FHMove:
                                {
                                    // A move is forwarded on success without checking the bucket's
                                    // database state.
                                    if (commMsg.order.Status == true)
                                    {
                                        DBMessageReciever.queueDB.Produce(commMsg);
                                        request = true;
                                    }
                                    break;
                                }
                                // The metadata and recover operations, and any Fop value without a
                                // case, leave request false and are completed directly.
                                case FHOperations.FHChangeMetdata:
                                    break;
                                case FHOperations.FHDlgChangeMetdata:
                                    break;
                                case FHOperations.FHMetdata:
                                    break;
                                case FHOperations.FHRecoverDownloadInBits:
                                    break;
                            }

                            if (request == false)
                            {
                                this.OperationComplete(commMsg.order);
                            }

                            break;
                        }
                        case CMType.CMTS3OperationsCompletedDB:
                        {
                            // The second step of a database-backed completion: log the order and
                            // update the transfer list.
                            this.OperationComplete(commMsg.order);
                            break;
                        }

                        case CMType.Abort:
                        {
                            // The executor is told to abort first, and the Abort call then blocks
                            // this loop until the producer has acknowledged its stop.
                            ExecuteWorkSheetMsg eWSMsg = new ExecuteWorkSheetMsg(EWType.Abort);
                            ExecuteWorkSchedule.queueEW.Produce(eWSMsg);
                            Abort(commMsg);
                            break;
                        }
                        case CMType.CMTPause:
                        {
                            // A pause only reaches the executor; the producer and the database
                            // thread are not told.
                            ExecuteWorkSheetMsg eWSMsg = new ExecuteWorkSheetMsg(EWType.Pause);
                            ExecuteWorkSchedule.queueEW.Produce(eWSMsg);
                            break;
                        }
                        case CMType.CMTContinue:
                        {
                           
                            // do a commit if there is a transaction pending
                            if (DBMessageReciever.TransactionState > 0)
                            {
                                // The executor is resumed only after the database thread has set
                                // procAre for this commit.
                                CentralCommMsg ccMsg = new CentralCommMsg(CMType.CMTDBCommit, null, new AutoResetEvent(false));
                                DBMessageReciever.queueDB.ProduceAndWait(ccMsg, ccMsg.procAre);
                            }
                            ExecuteWorkSchedule.queueEW.Produce(new ExecuteWorkSheetMsg(EWType.Continue));
                            break;
                        }
                        case CMType.TestActivate:
                        {
                            // The same activation goes to all three workers in turn: the executor,
                            // then the database thread with the original message, then the
                            // producer with a fresh sheet. None of these posts waits for a result.
                            ExecuteWorkSheetMsg eWSMsg = new ExecuteWorkSheetMsg(EWType.TestActivate);
                            ExecuteWorkSchedule.queueEW.Produce(eWSMsg);
                            
                            DBMessageReciever.queueDB.Produce(commMsg);

                            ProduceWorkScheduleMsg pWSMsg = new ProduceWorkScheduleMsg(WSType.TestActivate, commMsg.ctx, new WorkSheet(commMsg.ctx.Op));
                            ProduceWorkSchedule.QueueFO.Produce(pWSMsg);
                            break;
                        }

                    }
                }
                catch (Exception)
                {


                }
            }
        }

        /// <summary>
        /// With JustDoIt set, this returns null without calling the delegate; otherwise it runs the
        /// delegate through AST.Invoke and returns its result. Callers must therefore allow a null
        /// result. The three helpers below follow the same rule for the transfer form and the two
        /// file-system views.
        /// </summary>
        public static object ASTInvoke(Delegate method, params object[] args)
        {
            if (Options.JustDoIt == true)
            {
                return null;
            }
            else
            {
                return ThreadCentral.AST.Invoke(method, args);
            }
        }

        public static object ASTTrannyInvoke(Delegate method, params object[] args)
        {
            if (Options.JustDoIt == true)
            {
                return null;
            }
            else
            {
                return ThreadCentral.AST.tranny.Invoke(method, args);
            }
        }

        public static object ASTLocalFileSystemInvoke(Delegate method, params object[] args)
        {
            if (Options.JustDoIt == true)
            {
                return null;
            }
            else
            {
                return ThreadCentral.AST.LocalFileSystem.Invoke(method, args);
            }
        }

        public static object ASTS3RemoteFileSystemInvoke(Delegate method, params object[] args)
        {

            if (Options.JustDoIt == true)
            {
                return null;
            }
            else
            {
                return ThreadCentral.AST.S3RemoteFileSystem.Invoke(method, args);
            }
        }


        /// <summary>
        /// Signals exactly one waiter, and procAre takes precedence over workSheet.are. For
        /// OpGrabItems the sheet's obj is stored as the remote view's folder items before the
        /// signal, so the woken thread sees the new items. The cast throws if obj is not an
        /// IBaseFolderItems; the dispatch loop then discards the exception and no event is set.
        /// </summary>
        private void SetARE(CentralCommMsg commMsg)
        {
            if (commMsg.procAre != null)
            {
                if (commMsg.workSheet != null)
                {
                    if (commMsg.workSheet.op == Operations.OpGrabItems)
                    {
                        AST.S3RemoteFileSystem.FolderItems = (IBaseFolderItems)commMsg.workSheet.obj;
                    }
                }

                commMsg.procAre.Set();
            }
            else
            {
                if (commMsg.workSheet != null)
                {
                    if (commMsg.workSheet.are != null)
                    {
                        if (commMsg.workSheet.op == Operations.OpGrabItems)
                        {
                            AST.S3RemoteFileSystem.FolderItems = (IBaseFolderItems)commMsg.workSheet.obj;
                        }
                        commMsg.workSheet.are.Set();
                    }
                }
            }
        }

        /// <summary>
        /// The default reset also refreshes both file views.
        /// </summary>
        private void ResetTransfer()
        {
            this.ResetTransfer(true);
        }

        /// <summary>
        /// Closes the transfer status window and calls LockControls(true) through the
        /// JustDoIt-aware helper, so both calls are skipped in that mode. With refreshMkr true, it
        /// then refreshes the local view and afterwards the remote view. CMTDBOpen passes false,
        /// because no view needs refreshing before a database is opened.
        /// </summary>
        private void ResetTransfer(bool refreshMkr)
        {
            killTransferStatus ktr              = new killTransferStatus(AST.TransferStatus_Close); 
            RefreshView refr                  = new RefreshView(AST.S3RemoteFileSystem.RefreshView);
            RefreshView refL                  = new RefreshView(AST.LocalFileSystem.RefreshView);

            LockControls lc                   = new LockControls(AST.LockControls);

            

            ThreadCentral.ASTInvoke(ktr); 
            ThreadCentral.ASTInvoke(lc, true);
            // BeginInvoke posts the call and returns at once, without waiting for the form to run
            // it.
            if (Options.JustDoIt) AST.BeginInvoke(lc, true);   // ASTInvoke skips the form after a drop, which must be unlocked too
           

            if (refreshMkr == true)
            {
                ThreadCentral.ASTLocalFileSystemInvoke(refL);
            }

            if (refreshMkr == true)
            {
                ThreadCentral.ASTS3RemoteFileSystemInvoke(refr);
            }

            ktr = null;
            lc   = null;
            refr = null;
            refL  = null;

        }

        /// <summary>
        /// Logs before anything else. If writing a log file throws, the rest of this method does
        /// not run, and the exception ends up in the dispatch loop's catch.
        /// </summary>
        private void OperationComplete(ThreadMessagesSpace.Order order)
        {

            Log(order);



            if (order.Status == false)
            {
                switch (order.Op)
                { 
                    // A failed download has its local file deleted, so no partial file is left; a
                    // delete failure, such as a file that was never created, is ignored. Failures
                    // of other operations are only logged.
                    case Operations.OpRemoteToLocal:
                        // Potential Quota Error
                        // remove download file
                        try
                        {
                            System.IO.File.Delete(order.LocalFileName);
                        }
                        catch (Exception)
                        {
                        }
                        break;
                }
              
                   

               
            } else
            {
                // A successful order is removed from the transfer form's list, found by its From
                // value.
                if (AST.Tranny != null)
                {
                    RemoveItem ri = new RemoveItem(AST.Tranny.RemoveItem);
                    ThreadCentral.ASTTrannyInvoke(ri, order.From);
                    ri = null;
                }
                
            }

            
        }

        /// <summary>
        /// Runs on the dispatch thread and does not return until the producer has acknowledged the
        /// stop.
        /// </summary>
        private void Abort(CentralCommMsg commMsg)
        {
            PWSEventThreadStopped.Reset();

            /*
             * ProduceWorkSchedule
             */

            pWSEventStopThread.Set();

            // The Abort message lets the producer see the stop request even while it is waiting on
            // its queue for work.
            ProduceWorkScheduleMsg pWSMsg = new ProduceWorkScheduleMsg(WSType.Abort, commMsg.ctx, new WorkSheet(commMsg.ctx.Op));
            ProduceWorkSchedule.QueueFO.Produce(pWSMsg);
 

            // Polls every 100 ms and pumps the calling thread's Windows message queue between
            // polls. The wait has no time limit, so it lasts until PWSEventThreadStopped is set.
            while (true)
            {
                if (PWSEventThreadStopped.WaitOne(100, true) == true)
                {
                    break;
                }

                Application.DoEvents();

            }

            // Both events are cleared so that the next run of the producer starts without a stop
            // request.
            pWSEventStopThread.Reset();
            PWSEventThreadStopped.Reset();
        }
        
        /// <summary>
        /// Writes one space-separated record: date, time, operation, file operation, From, local
        /// file name and size, then a trailing space and a newline. For example, a 1024-byte upload
        /// of a.txt produces the date and time followed by the two operation strings, the From
        /// value, a.txt and 1024.
        /// </summary>
        private void Log(ThreadMessagesSpace.Order order, StreamWriter sw)
        {
            sw.Write(DateTime.Now.ToShortDateString());
            sw.Write(" ");
            sw.Write(DateTime.Now.ToShortTimeString());
            sw.Write(" ");
            sw.Write(ThreadMessagesSpace.OpEnum.OpsString(order.Op));
            sw.Write(" ");
            sw.Write(ThreadMessagesSpace.OpEnum.FHOpsString(order.Fop));
            sw.Write(" ");
            sw.Write(order.From);
            sw.Write(" ");
            sw.Write(order.LocalFileName);
            sw.Write(" ");
            sw.Write(order.Size);
            sw.Write(" ");
            sw.WriteLine("");
       }

        /// <summary>
        /// Both file names are relative, so the logs land in the process's current working
        /// directory. File.AppendText creates a missing file.
        /// </summary>
        private void Log(ThreadMessagesSpace.Order order)
        {
            // write to the error log file
         
            string errorFileName = "error.log";
            string opFileName = "operations.log";
       

            // A failed order is written to the error log only when LogErrors is on, framed by a
            // line of asterisks and followed by its error text and two blank lines.
            if (Options.LogErrors == true &&  order.Status == false)
            {
                using (StreamWriter sw = File.AppendText(errorFileName))
                {
                    sw.WriteLine("******************************************************************************");

                    this.Log(order, sw);

                    sw.Write(order.Error);
                    sw.WriteLine("");
                    sw.WriteLine("");
                }
            }

            // The operations log records successes and failures alike, but never OpGrabItems
            // orders.
            if (Options.LogOperation == true && order.Op != Operations.OpGrabItems)
            {
                using (StreamWriter sw = File.AppendText(opFileName))
                {

                    this.Log(order, sw);
                }
            }

        }


 }
}
