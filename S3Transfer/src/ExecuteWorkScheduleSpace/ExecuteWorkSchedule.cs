/*
 * Runs the orders of a worksheet on thread-pool workers. A single loop, OperationEW, consumes
 * messages from queueEW and drives everything. PreExecuteWork sorts the worksheet's orders into an
 * ordered list of containers, and indwo marks the current one. ExecuteWork hands out one slot per
 * order while slots are free, tracked by juggling and freeStoppers, and moves each dispatched
 * order into pool. Each completion message frees its slot through CompletionBookKeping. When the
 * current container, pool and slots are all clear, the next non-empty container starts; after the
 * last one, a WorkSheetCompleted message goes to ThreadCentral. Abort sets the shared stop event
 * and waits until every slot's stopped event is set. All state is static and shared.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DBSqlSpace;
using ThreadMessagesSpace;
using Util;
using com.amazon.s3;

namespace ExecuteWorkScheduleSpace
{
   public class ExecuteWorkSchedule
   {
      /// <summary>
      /// Number of slots, that is, orders allowed to run at once. It comes from Options.Balls, or
      /// is 1 while the current container runs singly.
      /// </summary>
      private static int NumberOfBalls = 0;
      /// <summary>
      /// Decremented for each order dispatched and incremented for each completion. It equals
      /// NumberOfBalls only when nothing runs, and the end-of-container check depends on that.
      /// </summary>
      private static int juggling = 0; // jugglin number = free spots for execution
      public static ThreadMessagesSpace.ThreadMessages queueEW = new ThreadMessagesSpace.ThreadMessages( );
      /// <summary>
      /// Containers are run strictly in list order; indwo indexes the one being executed.
      /// </summary>
      private static List<WorkOrderContainer> workOrders = new List<WorkOrderContainer>( );
      private static WorkSheet workSheet = null;
      private static int indwo = 0;
      /// <summary>
      /// Set only during Abort. AWSAuthConnection.checkAbort polls it between blocks and throws
      /// SissleAbortException for orders that hold a slot.
      /// </summary>
      private static ManualResetEvent eWSEventStopThread = new ManualResetEvent(false);
      /// <summary>
      /// One event per slot. Abort resets them all, sets the ones of free slots itself, and waits
      /// until every one is set.
      /// </summary>
      private static ManualResetEvent[] eWSEventThreadStopped;
      /// <summary>
      /// Slot indices: an index is in freeStoppers while no order holds it, and in usedStoppers
      /// while one does.
      /// </summary>
      private static List<int> freeStoppers;
      private static List<int> usedStoppers;
      /// <summary>
      /// Dispatched orders that have not completed yet, keyed by KeyIndex.
      /// </summary>
      private static SortedList<int, Order> pool = new SortedList<int,Order>( );

      // For debugging purposes - does not work in conjunction with Abort
      private static bool pauser = false;
      /// <summary>
      /// Orders that completed unsuccessfully. They are added to the worksheet's workOrder list
      /// when the worksheet completes.
      /// </summary>
      private static WorkOrderContainer failures = new WorkOrderContainer( );
      public static ManualResetEvent[] EWSEventThreadStopped
      {
         get { return ExecuteWorkSchedule.eWSEventThreadStopped; }
         set { ExecuteWorkSchedule.eWSEventThreadStopped = value; }
      }

      public static ManualResetEvent EWSEventStopThread
      {
         get { return ExecuteWorkSchedule.eWSEventStopThread; }
         set { ExecuteWorkSchedule.eWSEventStopThread = value; }
      }
      /// <summary>
      /// Wraps a value so List.FindIndex can look for it; Find is true only on equality.
      /// </summary>
      public class pred
      {
         public int findVal;
         public pred( )
         {
            findVal = -1;
         }
         public pred( int find )
         {
            findVal = find;
         }
         public bool Find( int val )
         {
            return val == findVal;
         }
      }
      /// <summary>
      /// Sizes the event array and the slot lists from Options.Balls. With NagleOff, the per-host
      /// connection limit is set to the slot count and Nagle is turned off for service points
      /// created afterwards.
      /// </summary>
      public ExecuteWorkSchedule( )
      {
         ExecuteWorkSchedule.NumberOfBalls = OptionsSpace.Options.Balls;
         ExecuteWorkSchedule.juggling = NumberOfBalls;
         eWSEventThreadStopped = new ManualResetEvent[NumberOfBalls];
         freeStoppers = new List<int>( NumberOfBalls );
         usedStoppers = new List<int>( NumberOfBalls );
         if ( OptionsSpace.Options.NagleOff )
         {
            ServicePointManager.DefaultConnectionLimit = NumberOfBalls;
            ServicePointManager.UseNagleAlgorithm = false;
         }
         InitThreadDataAndEvents( );
      }

      /// <summary>
      /// Raises the pool's minimum worker count to 11 and keeps its I/O minimum. The pool creates
      /// threads up to its minimum on demand without throttling. Every slot then starts free, its
      /// stopped event unset, and the stop event is cleared.
      /// </summary>
      private static void InitThreadDataAndEvents( )
      {
         int minThreads, minIOThreads;
         ThreadPool.GetMinThreads( out minThreads, out minIOThreads );
         int newMinThreads = 11;
         ThreadPool.SetMinThreads( newMinThreads, minIOThreads );

         usedStoppers.Clear();
         freeStoppers.Clear();
         eWSEventStopThread.Reset( );
         for ( int i = 0; i < NumberOfBalls; i++ )
         {
            eWSEventThreadStopped[i] = new ManualResetEvent( false );
            freeStoppers.Add( i );
         }
      }

      #region Executing WorkSheets
      /// <summary>
      /// Never returns. Any exception from handling a message is swallowed so the loop goes on with
      /// the next message.
      /// </summary>
      public static void OperationEW( )
      {
         while ( true )
         {
            ExecuteWorkSheetMsg ewm;

            ewm = (ExecuteWorkSheetMsg)queueEW.Consume( );
            try
            {
               switch ( ewm.EwType )
               {
                  // Clears the failures and pool of any previous worksheet. If PreExecuteWork
                  // finds work, the current container's single mode is applied before its first
                  // orders are dispatched.
                  case EWType.NewWorkSheet:
                     pauser = false;
                     AWSAuthConnection.PossibleRedirects = true;
                     workSheet = ewm.WorkSheet;
                     failures.Woc.Clear( );
                     pool.Clear( );
                     if ( PreExecuteWork( ) )
                     {
                        SingleBalls( workOrders[indwo].Singly );
                        ExecuteWork( workOrders[indwo] );
                     }
                     else // no work 
                      {  // operation has been finished then return ExawSh
                        // OpDeleteLocal with orders has already reported completion from
                        // RemoveLocalFileAndFolders, so it is not reported again here.
                        if ( ( workSheet == null ) || ( workSheet.op != Operations.OpDeleteLocal ) )
                        {
                           CentralCommMsg ccm = new CentralCommMsg( CMType.WorkSheetCompleted);
                           ccm.procAre = workSheet.are;
                           ThreadCentralSpace.ThreadCentral.QueueMC.Produce( ccm );
                        }
                     }
                     break;
                  case EWType.S3OperationsCompleted:
                     // CompletionBookKeping returns false when the slot is already free, i.e. a
                     // repeated completion; such a message is not forwarded and changes nothing.
                     if ( CompletionBookKeping( ewm, failures ) && ( indwo < workOrders.Count ) )
                     {
                        CentralCommMsg ccm = new CentralCommMsg( CMType.S3OperationsCompleted, ewm.Order );
                        ThreadCentralSpace.ThreadCentral.QueueMC.Produce( ccm );
                        // The container is finished only when it has no undispatched orders, none
                        // are pending in pool and every slot is free. Then indwo moves forward
                        // past empty containers to the next one with orders.
                        if ( ( workOrders[indwo].Woc.Count == 0 ) && ( pool.Count == 0 ) &&
                             ( juggling == NumberOfBalls ) ) // schedule is complete
                        {
                           bool moreWork = false;
                           while ( true )
                           {
                              if ( ++indwo != workOrders.Count )
                              {
                                 if ( workOrders[indwo].Woc.Count > 0 )
                                 {
                                    moreWork = true;
                                    SingleBalls( workOrders[indwo].Singly );
                                    // Wrk WorkSheet execution can only continue 
                                    //   after a continue command from the GUI
                                    if ( pauser == true )
                                    {
                                       // While paused, the next container is selected but not
                                       // dispatched; Continue starts it from indwo.
                                       break;
                                    }
                                    ExecuteWork( workOrders[indwo] );
                                    break;
                                 }
                                 continue;
                              }
                              // execution of workSheet has been finished 
                              break;
                           }
                           if ( !moreWork )
                           {
                              // No container has work left. The worksheet's result becomes every
                              // undispatched order plus the failures, and all state is cleared for
                              // the next worksheet.
                              workSheet.obj = ewm.Input;
                              workSheet.workOrder.Clear( );
                              foreach ( WorkOrderContainer w in workOrders )
                              {
                                 foreach ( Order o in w.Woc )
                                 {
                                    workSheet.workOrder.Add( o );
                                 }
                              }
                              foreach ( Order o in failures.Woc )
                              {
                                 workSheet.workOrder.Add( o );
                              }
                              CentralCommMsg ccm1 = new CentralCommMsg( CMType.WorkSheetCompleted, workSheet );
                              ccm1.procAre = workSheet.are;
                              ThreadCentralSpace.ThreadCentral.QueueMC.Produce( ccm1 );
                              workSheet = null;
                              workOrders.Clear( );
                              failures.Woc.Clear( );
                           }
                        }
                        else if ( ( workOrders[indwo].Woc.Count > 0 ) && (juggling > 0) && (freeStoppers.Count > 0) && (!pauser))
                        // there is still work but we can ponder on other work than 
                        // the current workOrder. Finish as soon as possible 
                        // we do not want to abort as we are completely finished
                        // with this work item
                        {
                           // Slots freed by completions are refilled from the same container
                           // straight away instead of waiting for it to drain.
                           ExecuteWork( workOrders[indwo] );
                        }
                     }
                     break;
                  case EWType.Abort:
                     pauser = false;
                     // Runs only when at least one slot is busy; otherwise the worksheet is
                     // reported as aborted at once.
                     if ( freeStoppers.Count != eWSEventThreadStopped.Length )
                     {
                        for ( int i = 0; i < eWSEventThreadStopped.Length; i++ )
                        {
                           eWSEventThreadStopped[i].Reset( );
                        }
                        // Free slots have no worker to answer the stop event, so their stopped
                        // events are set here to let WaitAll succeed.
                        eWSEventStopThread.Set( );
                        foreach ( int i in freeStoppers )
                        {
                           eWSEventThreadStopped[i].Set( );
                        }
                        while ( true )
                        {
                           eWSEventStopThread.Set( );
                           // Polls every 100 ms until every slot's stopped event is set, then
                           // clears them for the next run.
                           if ( WaitHandle.WaitAll( eWSEventThreadStopped, 100, true ) )
                           {
                              for ( int i = 0; i < eWSEventThreadStopped.Length; i++ )
                              {
                                 eWSEventThreadStopped[i].Reset();
                              }
                              break;
                           }
                           ExecuteWorkSheetMsg ewmp = (ExecuteWorkSheetMsg)queueEW.Peek( );
                           if ( ewmp != null )
                           {
                              if ( ( ewmp.EwType == EWType.TestActivate) || ( ewmp.EwType == EWType.S3OperationsCompleted)) 
                              {
                                 // only one normal command in queue. Must always consume as we are saturating
                                 // queue with abort commands which might lead to dead lock as nobody else gets
                                 // time to consume
                                 ewm = (ExecuteWorkSheetMsg)queueEW.Consume();
                              }
                              // A completion consumed during the wait sets its own slot's stopped
                              // event, is booked and is forwarded. Its failure is cleared because
                              // the worksheet is being dropped.
                              if ( ewmp.EwType == EWType.S3OperationsCompleted)
                              {
                                 int s = ewmp.Order.EventStopIndex;
                                 eWSEventThreadStopped[s].Set();
                                 CompletionBookKeping( ewm, failures );
                                 failures.Woc.Clear();
                                 CentralCommMsg ccm = new CentralCommMsg( CMType.S3OperationsCompleted, ewm.Order );
                                 ThreadCentralSpace.ThreadCentral.QueueMC.Produce( ccm );
                              }
                           }
                           // Keeps window messages of this thread processed while waiting.
                           Application.DoEvents();
                        }
                     }
                     // Cleared before the next worksheet so its transfers do not see a stale
                     // abort. The aborted message carries the worksheet, with its orders cleared,
                     // or null if none was running.
                     eWSEventStopThread.Reset();
                     {
                        CentralCommMsg ccm1 = new CentralCommMsg(CMType.WorkSheetCompleted);
                        ccm1.abort = true;
                        if ( workSheet != null )
                        {
                           workSheet.workOrder.Clear();
                           workOrders.Clear( );
                           ccm1.procAre = workSheet.are;
                        }
                        // here for immidiate talkback to CW
                        ccm1.workSheet = workSheet;
                        ThreadCentralSpace.ThreadCentral.QueueMC.Produce( ccm1 );
                        workSheet = null;
                     }
                     break;
                  case EWType.Pause:
                     // Stops further dispatching only; orders already running finish and are
                     // booked normally.
                     pauser = true;
                     break;
                  case EWType.Continue:
                     pauser = false;
                     // Resumes filling free slots from the current container.
                     if ( ( workOrders[indwo].Woc.Count > 0 ) && ( juggling > 0 ) && (freeStoppers.Count>0) ) // there is still work but we can ponder on other work than 
                                                   // the current workOrder. Finish as soon as possible
                     {
                        ExecuteWork( workOrders[indwo] );
                     }
                     break;
               }
            }
            catch ( Exception )
            {
            }
         }
      }

      /// <summary>
      /// A Singly container runs one order at a time, e.g. with Options.Balls = 4 it still gets
      /// only one slot. Otherwise the slot count returns to Options.Balls.
      /// </summary>
      private static void SingleBalls(bool sing )
      {
         if ( sing )
         {
            NumberOfBalls = 1;
            juggling = 1;
         }
         else
         {
            NumberOfBalls = OptionsSpace.Options.Balls;
            juggling = NumberOfBalls;
         }
      }
      /// <summary>
      /// Each dispatched order takes the first free slot index as its EventStopIndex and is queued
      /// to FileHandling.OperationFH on the thread pool. Orders beyond the free slots stay in the
      /// container, e.g. 3 free slots and 5 orders leave 2.
      /// </summary>
      private static void ExecuteWork( WorkOrderContainer workOrder )
      {
         if ( workOrder.Woc.Count == 0 )
         {
            return;
         }
         SortedList<int, Order> sl = new SortedList<int, Order>();
         foreach ( Order order in workOrder.Woc )
         {
            if ((juggling>0) && (freeStoppers.Count > 0))
            {
               juggling--;
               order.EventStopIndex = freeStoppers[0];
               // used stoppers and free stoppers need to be maintained for locking
               // purposes, eventStop as event synch, usedStopper as bookkeeping, 
               usedStoppers.Add( order.EventStopIndex );
               freeStoppers.Remove( order.EventStopIndex );
               FileHandling FilH = new FileHandling( );
               ThreadPool.QueueUserWorkItem( new WaitCallback( FilH.OperationFH ), order );
               //Executes a work item Order
               sl.Add( order.KeyIndex, order );
            }
         }
         // Dispatched orders are removed only after the loop, because removing them from Woc
         // inside its foreach would break the enumeration.
         foreach ( Order order in sl.Values )
         {
            try
            {
               workOrder.Woc.Remove( order );
               pool.Add( order.KeyIndex, order );
            }
            catch (Exception)
            {
            }
         }
      }
      /// <summary>
      /// Returns false for an empty worksheet. Folder orders other than locations go to localWork,
      /// except remote bucket deletions, which go to remoteDeleteBucket; file orders and locations
      /// go to remoteWork. The operation then decides which containers run and in what order.
      /// </summary>
      private static bool PreExecuteWork()
      {
         WorkOrderContainer localWork = new WorkOrderContainer( true );
         WorkOrderContainer remoteWork = new WorkOrderContainer( );
         WorkOrderContainer remoteDeleteBucket = new WorkOrderContainer();
         Operations operation = workSheet.op;
         if ( workSheet.workOrder.Count == 0 )
         {
            return false;
         }
         localWork.Woc.Clear();
         remoteWork.Woc.Clear();
         foreach ( Order order in workSheet.workOrder )
         {
            if ( order.BFolder && order.Op != Operations.OpLocation )
            {
               // Locations will be remote and local - location gets no savinh on DB 
               if ( ( order.Op == Operations.OpRemoteDeleteBucket )
                    && ( order.Fop == FHOperations.FHRemoteDeleteBucket ) )
               {
                  remoteDeleteBucket.Woc.Add( order );
               }
               else
               {
                  localWork.Woc.Add( order );
               }
            }
            else
            {
               remoteWork.Woc.Add( order );
            }
         }
         // The local deletions run synchronously on this thread and empty both containers, so no
         // work is dispatched for them.
         if ( operation == Operations.OpDeleteLocal )
         {
            RemoveLocalFileAndFolders( localWork, remoteWork );
         }
         {
            // Orders that only need a local folder are done here: the folder is made, the order is
            // marked successful, reported and taken out of localWork.
            WorkOrderContainer localWorkNeeded = new WorkOrderContainer( true ); // we are dealing with folders
            // strip bucket creation, these orders are complete - there is no 
            // OpRemoteMkDir
            foreach ( Order order in localWork.Woc )
            {
               if( order.Fop == FHOperations.FHRemoteToLocalFolder )
               {
                  Ut.MkDir( order.DestFolder, order.Buck.FileName, Ut.MyMinValue( ) );
                  // Primarily for "Overwrite || Yes_to_All" if in this case this option has been chosen and version 1 
                  // is already in local drive
                  localWorkNeeded.Woc.Add( order );
                  // Set Success attributes

                  order.OrdTransferStatusInfoChange(true, ""); 
                  CentralCommMsg ccm = new CentralCommMsg(CMType.S3OperationsCompleted, order);
                  ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
               }
            }
            foreach ( Order order in localWorkNeeded.Woc )
            {
               localWork.Woc.Remove( order );
            }
            workOrders.Clear( );
            switch ( operation )
            {
               case Operations.OpRemoteMkDir:
               case Operations.OpGrabItems:
               case Operations.OpTool:
                  workOrders.Add( localWork ); 
                  break;
               case Operations.OpRecover:
                  workOrders.Add( remoteWork );
                  break;
               case Operations.OpLocation:
                  workOrders.Add( remoteWork );
                  break; 
               // Four stages in order: folders other than deletions, files other than remote
               // deletions, remote file deletions, then folder deletions. Folder deletions are
               // sorted longest path first, so a folder is deleted only after its contents.
               case Operations.OpSynchronisation:
                  WorkOrderContainer folders = new WorkOrderContainer( true );
                  WorkOrderContainer files = new WorkOrderContainer( );
                  WorkOrderContainer folders1 = new WorkOrderContainer( true );
                  WorkOrderContainer files1 = new WorkOrderContainer( );
                  foreach ( Order order in localWork.Woc )
                  {
                     if ( order.Fop == FHOperations.FHDeleteRemoteFolder || order.Fop == FHOperations.FHDeleteLocalFolder )
                     {
                        folders1.Woc.Add( order );
                     }
                     else
                     {
                        folders.Woc.Add( order );
                     }
                  }
                  folders1.Woc.Sort( new Comparison<Order>( CompareFolders ) );   // deleted after the files, longest first, as RemoveLocalFileAndFolders does
                  foreach ( Order order in remoteWork.Woc )
                  {
                     if ( order.Fop == FHOperations.FHDeleteRemoteFile )
                     {
                        files1.Woc.Add( order );
                     }
                     else
                     {
                        files.Woc.Add( order );
                     }
                  }
                  workOrders.Add( folders );
                  workOrders.Add( files );
                  workOrders.Add( files1 );
                  workOrders.Add( folders1 );
                  break;
               case Operations.OpLocalToRemote: 
               case Operations.OpRemoteToLocal:
               case Operations.OpSynchFolderFill:
               case Operations.OpDB: 
                  workOrders.Add( localWork ); 
                  workOrders.Add( remoteWork );
                  break;
               case Operations.OpDeleteLocal: 
               case Operations.OpDeleteRemote:
               case Operations.OpRemoteDeleteKey:
                  workOrders.Add( remoteWork );
                  workOrders.Add( localWork );
                  break;
               case Operations.OpRemoteDeleteBucket:
                  workOrders.Add( remoteWork );
                  workOrders.Add( localWork );
                  workOrders.Add( remoteDeleteBucket );
                  break;
               case Operations.OpWriteAcl:
               case Operations.OpDlgWriteAcl:
                  workOrders.Add( localWork ); // updates should never happen for locally stored objects
                  workOrders.Add( remoteWork );
                  break;
               case Operations.OpCopy:
               case Operations.OpMove:
               case Operations.OpSynch:
               case Operations.OpChangeMetdata:
               case Operations.OpDlgChangeMetdata:
                  workOrders.Add( localWork ); // updates will never happen for locally stored objects
                  workOrders.Add( remoteWork );
                  break;
               case Operations.OpMetdata:
                  workOrders.Add( localWork );
                  workOrders.Add( remoteWork );
                  break;
               // No containers, so PreExecuteWork returns false and the worksheet is reported
               // complete at once.
               case Operations.OpSearch:
                  break;
               default:
                  workOrders.Add( localWork );
                  break;
            }
            // Selects the first container with orders. Example: with containers of 0, 3 and 2
            // orders, indwo becomes 1. With none, indwo is left at the last index, or -1 for an
            // empty list.
            for ( indwo = 0; indwo < workOrders.Count; indwo++ )
            {
               if ( ( workOrders[indwo].Woc.Count > 0 ) )
               {
                  return true;
               }
            }
            indwo = workOrders.Count - 1;
            return false;

         }
      }

      /// <summary>
      /// Returns false without changes when the order's slot is already free. Otherwise it frees
      /// the slot, trims the cache after a successful change to a remote folder, and records the
      /// order as a failure unless its operation is bucket creation, GUI mkdir, get location or
      /// list folder. It then removes the order from pool and counts one more free slot.
      /// </summary>
      private static bool CompletionBookKeping( ExecuteWorkSheetMsg ewm, WorkOrderContainer failures )
      {
         int index = ewm.Order.EventStopIndex;
         if ( freeStoppers.FindIndex( new Predicate<int>( new pred( index ).Find ) ) != -1 )
         {
            return false;
         }
         freeStoppers.Add( index );
         usedStoppers.Remove( index );
         if( ewm.Order.Status && ( ewm.Order.RemoteFolderChanged != "" ) )
         {
            Cache.CacheItems.TrimCacheByOp( ewm.Order.Fop, ewm.Order );
         }
         if ( !ewm.Order.Status 
              && ( ewm.Order.Fop != FHOperations.FHRemoteMkBck )
              && (ewm.Order.Fop != FHOperations.FHGUIRemoteMkDir)
              && (ewm.Order.Fop != FHOperations.FHGetLocation)
              && (ewm.Order.Fop != FHOperations.FHListFolder) )
         {
            failures.Woc.Add( ewm.Order );
         }
         try
         {
            pool.Remove( ewm.Order.KeyIndex );
         }
         catch (Exception)
         {
         }
         // Book keeping
         juggling++;
         return true;
      }

      /// <summary>
      /// Sorts by descending length of From, e.g. "a/b/c" (5) before "a/b" (3), so nested folders
      /// come before their parents.
      /// </summary>
      private static int CompareFolders(Order x, Order y)
      {
         // to make a deep folder list of s3 files
         return y.From.Length.CompareTo(x.From.Length);
      }
      /// <summary>
      /// Files are deleted first, then folders, deepest first. Because folder deletion is not
      /// recursive, a folder that still holds anything fails and is reported. The worksheet is then
      /// emptied and reported complete.
      /// </summary>
      private static void RemoveLocalFileAndFolders( WorkOrderContainer folders, WorkOrderContainer files )
      {
         // sort folders with longest folders first
         folders.Woc.Sort( new Comparison<Order>( CompareFolders ) );
         foreach ( Order order in files.Woc )
         {
            LocalDeleteFolderFile( order );
         }
         foreach ( Order order in folders.Woc )
         {
            LocalDeleteFolderFile( order );
         }
         files.Woc.Clear( );
         folders.Woc.Clear( );
         workSheet.workOrder.Clear( );
         // no parent folders
         CentralCommMsg ccm = new CentralCommMsg( CMType.WorkSheetCompleted, workSheet );
         ccm.procAre = workSheet.are;
         ThreadCentralSpace.ThreadCentral.QueueMC.Produce( ccm );
      }
      /// <summary>
      /// A failure is written into the order and shown in a message box, and is not rethrown, so
      /// the remaining deletions go on.
      /// </summary>
      public static void LocalDeleteFolderFile( Order order )
      {
         try
         {
            bool recursive = false;
            string path = order.SrcItem.Path;
            if ( order.BFolder )
            {
               Directory.Delete( path, recursive );
            }
            else
            {
               File.Delete( path );
            }
         }
         catch (Exception e)
         {
            string msg = e.Message;
            order.OrdTransferStatusInfoChange( false, msg );
            MyMessageBox.Show( "Operation Failed:" + order.Error, "Local Operation failed", MessageBoxButtons.OK );
         }
      }
      #endregion Executing WorkSheets
      #region Auxiliary Support
      #endregion Auxiliary Support
   }
}
