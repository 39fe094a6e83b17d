/*
 * Runs one database worker that drains queueDB in an endless loop and turns each CentralCommMsg
 * into calls on a single shared SQLite connection, wrapped per call in a short-lived
 * DBFileOperations. Callers that need an answer put their input in the message, block on its
 * procAre event, and read output after the worker sets it; other messages are fire-and-forget, and
 * some are passed on to ThreadCentral.QueueMC once the database is updated. The read helpers
 * return early while db is null, so Open has to run first. Bucket state is shared through
 * Ut.BucketInfo and Ut.DBBucketInfo, and UI steps go through ASTInvoke unless Options.JustDoIt is
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using AmazonFileSystem;
using BaseFileSystem;
using DBFileSystem;
using ProduceWorkScheduleSpace;
using SQLiteWrap.NET;
using S3Transfer.Forms;
using ThreadCentralSpace;
using ThreadMessagesSpace;
using Util;
using OptionsSpace;

namespace DBSqlSpace
{
    /// <summary>
    /// Static message handler: all state is static, so there is one connection and one set of flags
    /// for the whole process, and every DB request is expected to arrive as a message on queueDB.
    /// </summary>
    public static class DBMessageReciever
    {
        /// <summary>
        /// Delegate whose signature matches AST.LockControls, so that method can be passed to
        /// ASTInvoke, which accepts only a Delegate plus arguments.
        /// </summary>
        private delegate void LockControls(bool locks);
        /// <summary>
        /// Matches AST.Tranny.Midway; Recover passes it to ASTTrannyInvoke with a status text.
        /// </summary>
        private delegate void Midway(String key);
        /// <summary>
        /// Matches AST.TransferStatus_Load; Recover uses it to show the transfer status with the
        /// OpSynchFolderFill operation.
        /// </summary>
        private delegate void TransferStatus_Load(Operations op);
        /// <summary>
        /// Matches AST.TransferStatus_Close, used to take the status display down when Recover has
        /// finished.
        /// </summary>
        private delegate void killTransferStatus();

        /// <summary>
        /// Runs before the first use of any member, so the file check happens before Open can touch
        /// the DB file; a false result later makes CMTDBOpen build a fresh schema.
        /// </summary>
        static DBMessageReciever()
        {
            dBThere = File.Exists(Ut.DBName);
        }

        /// <summary>
        /// Public inbox: other threads Produce messages here and DBMessageStart is the consumer
        /// that handles them one at a time, in the order Consume returns them.
        /// </summary>
        public static ThreadMessagesSpace.ThreadMessages queueDB = new ThreadMessages();
        /// <summary>
        /// The one SQLite connection; it stays null until Open succeeds, and every DBFileOperations
        /// built here wraps this same instance.
        /// </summary>
        private static SQLiteWrap.NET.SQLiteClient db;
        /// <summary>
        /// True when the DB file already existed at start-up or after CMTDBOpen has created the
        /// schema.
        /// </summary>
        private static bool dBThere = false;
        /// <summary>
        /// Makes Open idempotent: once set, later Open calls return true without opening a second
        /// connection.
        /// </summary>
        private static bool dBOpen = false;
        /// <summary>
        /// Main window reference set by Construct or the AST property; ASTInvoke and
        /// ASTTrannyInvoke dereference it unless Options.JustDoIt is set.
        /// </summary>
        private static AmazonS3Transfer aST = null;
        /// <summary>
        /// Set only by CMTDBBegin and cleared by CMTDBCommit, so a commit message with no preceding
        /// begin sends nothing to SQLite.
        /// </summary>
        private static bool dbTransaction = false;

        /// <summary>
        /// SQL text passed unchanged to DBFileOperations.Transaction; Close also reuses commit.
        /// </summary>
        private static string begin = "begin;";
        private static string commit = "commit;";

        /// <summary>
        /// When true, CMTDBOpen shows a message box before it creates a new database.
        /// </summary>
        public static bool debuging = false;

        /// <summary>
        /// Has to be called before any path that reaches ASTInvoke or ASTTrannyInvoke, otherwise
        /// those calls fail on a null aST.
        /// </summary>
        public static void Construct(AmazonS3Transfer AST)
        {
            aST = AST;
        }

        public static AmazonS3Transfer AST { get { return aST; } set { aST = value; } }
        public static bool DBThere { get { return dBThere; } set { dBThere=value; } }
        
        /// <summary>
        /// Worker loop that never returns, so it must run on its own thread. Every exception thrown
        /// by a handler is shown in a message box and the loop moves on to the next message; for
        /// request/reply cases the finally block sets procAre first, so the waiting caller is
        /// released even on failure, but its output is left unset.
        /// </summary>
        public static void DBMessageStart()
        {
            while (true)
            {
                // Consume supplies the next message; every message on this queue is cast to
                // CentralCommMsg, so anything else throws at this cast and is reported through the
                // outer catch.
                CentralCommMsg commMsg = (CentralCommMsg)queueDB.Consume();
                try
                {
                    switch (commMsg.cmType)
                    {
                        case CMType.CMTDBOpen:
                            // The return value is ignored here; a failed open leaves dBOpen false,
                            // which the test below treats the same as a missing or unreadable DB.
                            Open();
                            // Builds a new database when the file was absent at start-up, the
                            // connection is not open, or ReadAndCheckDB returns false; otherwise
                            // the existing content is already loaded by ReadAndCheckDB.
                            if (!dBThere || !dBOpen || !(ReadAndCheckDB()))
                            {
                                using (DBFileOperations dBFO = new DBFileOperations(db))
                                {
                                    if (debuging)
                                        MyMessageBox.Show("CMTDBOpen : Database is being created. Did you expect this ? ", "DB creation", System.Windows.Forms.MessageBoxButtons.OK);
                                    // Creates the schema, inserts the root entry, then registers
                                    // each bucket currently in Ut.BucketInfo; every bucket starts
                                    // as SissleBucket with UnknownApplication until the user
                                    // changes it in maintenance.
                                    dBFO.CreateTheDB();
                                    dBFO.InsertRoot();
                                    foreach (String s in Ut.BucketInfo.Keys)
                                    {
                                        BucketClass bc = Ut.BucketInfo[s];
                                        // The user needs to decide if the S3 buckets are Calvotec or Other buckets.
                                        bc.SissleBucket = true;
                                        bc.BucketApplication = BucketApplication.UnknownApplication;
                                        dBFO.S3InsertBucket(s, bc);
                                    }
                                }
                                // Flags are set before the second ReadAndCheckDB so the tables
                                // just written are loaded into the in-memory bucket and batch
                                // lists.
                                dBThere = dBOpen = true;
                                ReadAndCheckDB();
                            }

                            break;

                        case CMType.CMTDBClose:
                            Close();
                            break;

                        case CMType.CMTDBRecover:
                            // input carries a list of bucket names; the allBuckets entry from
                            // DlgDBMaintainence selects every eligible bucket.
                            List<String> _bucketOrBuckets = (List<String>)commMsg.input;
                            Recover(_bucketOrBuckets);
                            break;

                        case CMType.CMTDBMaintenance:
                            // input is an edited copy of the bucket list; Maintenance compares it
                            // with Ut.BucketInfo and clears it afterwards.
                            SortedList<String, BucketClass> copyBucketInfo = (SortedList<String, BucketClass>)commMsg.input;
                            Maintenance(copyBucketInfo);
                            break;

                        case CMType.CMTCheckBuckets:
                            CheckDBBucket();
                            break;

                        case CMType.S3OperationsCompleted:
                            // Completed updates the DB for the finished S3 operation and then
                            // forwards the same message to QueueMC.
                            Completed(commMsg);
                            break;

                        case CMType.WorkSheetCompleted:
                            // No DB work is done for a finished work sheet: the message type is
                            // changed and the message is handed straight on to the central queue.
                            commMsg.cmType = CMType.CMTWorkSheetCompletedDB;
                            ThreadCentral.QueueMC.Produce(commMsg);
                            break;

                        case CMType.GuiRequestsOperation:
                            GuiRequestsOperation(commMsg);
                            break;

                        case CMType.CMTDBFindRemoteFolder:
                            // Request/reply pattern used by every case from here down: the caller
                            // waits on procAre, so it must be set in finally whatever happens.
                            try
                            {
                                String findDir = (String)commMsg.input;
                                commMsg.output = FindRemoteFolder(findDir);
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBFindRemoteFile:
                            try
                            {
                                // TwoStrings carries the directory in string1 and the file name in
                                // string2.
                                TwoStrings fdir = (TwoStrings)commMsg.input;
                                commMsg.output = FindRemoteFile(fdir.string1, fdir.string2);
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBFindRemoteFileInt:
                            try
                            {
                                // Same lookup as above, but by the integer id of the DB row.
                                commMsg.output = FindRemoteFile((int)commMsg.input);
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBItems:
                            try
                            {
                                String idStr = (String)commMsg.input;
                                commMsg.output = Items(idStr);
                            }
                            catch (Exception ex2)
                            {
                                MyMessageBox.Show(ex2.Message, "DB Testing", System.Windows.Forms.MessageBoxButtons.OK);
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBDeleteBatch:
                            try
                            {
                                DeleteBatch((String)commMsg.input);
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        // output receives the item returned by ConvertS3ToDB, which is null if the
                        // conversion threw.
                        case CMType.CMTDBConvertS3ToDB:
                            try
                            {
                                commMsg.output = ConvertS3ToDB((IBaseFolderItem)commMsg.input);
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBJustOpen:
                            try
                            {
                                // Opens without the schema check or bucket import that CMTDBOpen
                                // performs; output holds Open's boolean result.
                                commMsg.output = Open();
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBReadBatches:
                            try
                            {
                                ReadBatches();
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBAddingToBucketInfo:
                            try
                            {
                                // The int id returned by DBAddingToBucketInfo is discarded here.
                                DBAddingToBucketInfo((BucketClass)commMsg.input);
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBCommit:
                            try
                            {
                                // Commits only when a begin was sent through this queue; the flag
                                // is cleared after a successful commit, so a second commit message
                                // is a no-op.
                                if(dbTransaction)
                                {
                                    Transaction(commit);
                                    dbTransaction = false;
                                }
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;

                        case CMType.CMTDBBegin:
                            try
                            {
                                // The flag is set only after Transaction returns, so a failing
                                // begin leaves dbTransaction false and a later CMTDBCommit will
                                // not try to commit.
                                Transaction(begin);
                                dbTransaction = true;
                            }
                            finally
                            {
                                commMsg.procAre.Set();
                            }
                            break;
                    } // switch
                } // try
                catch (Exception exc)
                {
                    // Catch-all for the whole switch: the message is dropped after this box and
                    // the loop keeps serving the queue.
                    MyMessageBox.Show(exc.Message, "DataBase failure", System.Windows.Forms.MessageBoxButtons.OK);
                }
            } // while
        }

        /// <summary>
        /// Brings the DB bucket list in line with S3 in two passes: buckets from Ut.SissleFalseMkrs
        /// are removed from the DB and from Ut.BucketInfo without asking, then each DB bucket no
        /// longer present in S3 is offered for deletion with an OK/Cancel prompt.
        /// </summary>
        private static void CheckDBBucket()
        {
            List<String> fb = Ut.SissleFalseMkrs();
            foreach (String s in fb)
            {
                // A new DBFileOperations is created per bucket, so each deletion uses its own
                // short-lived wrapper over the same connection.
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    dbFO.S3DeleteBucket(s);
                }
                Ut.BucketInfo.Remove(s);
            }
            // Names are gathered and removed after the loop so Ut.DBBucketInfo is not changed
            // while its Values are being enumerated.
            List<String> del = new List<String>();
            foreach (DBBucketClass dbc in Ut.DBBucketInfo.Values)
            {
                if (!Ut.BucketInfoExists(dbc.Name))
                {
                    String info = "The bucket '" + dbc.Name + "' is present in your database but does not appear to be in the S3 system.\r\nOK will delete the bucket from the DB. Cancel will retain the DB entry for the bucket.\r\nAdvice: Do not delete on the first notice unless you know the bucket has been deleted.\r\nInvestigate what has happened to the bucket. You can delete the bucket by restarting Calvotec and deleting next time.\n\n   Note. The deletion is of entries (name,legth,...) in the Data Base, NOT the files or folders on Amazon S3.";
                    if (MyMessageBox.Show(info, "DB Bucket missing.", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                    {
                        using (DBFileOperations dbFO = new DBFileOperations(db))
                        {
                            // Removes the bucket's DB rows using its DB id; the S3 objects
                            // themselves are untouched, as the prompt says. Cancel keeps both the
                            // rows and the in-memory entry.
                            dbFO.DeleteBucketDirectoryAll(dbc.Name, dbc.DBId.ToString());
                            del.Add(dbc.Name);
                        }
                    }
                }
            }
            foreach (String s in del)
                Ut.DBBucketInfo.Remove(s);
        }

        /// <summary>
        /// Read from DBFileOperations' static state, so it reflects transactions started through
        /// any wrapper on the shared connection.
        /// </summary>
        public static int TransactionState { get { return (DBFileOperations.TransactionState); } }
        /// <summary>
        /// Passes a raw SQL statement such as begin; or commit; to the connection through a
        /// temporary DBFileOperations.
        /// </summary>
        public static void Transaction(String transaction)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.Transaction(transaction);
            }
        }
        /// <summary>
        /// Records a GUI-requested transfer as a batch row before the work runs. Only the first
        /// selected item is stored, with an operation label, its path as source and a folder path
        /// as destination; the remaining operations need no DB work.
        /// </summary>
        public static void GuiRequestsOperation(CentralCommMsg commMsg)
        {
            ContextPWS ctx = commMsg.ctx;
            switch (ctx.Op)
            {
                case Operations.OpLocalToRemote:
                    // Destination is the remote file system's current directory, stored with the
                    // label LocalToRemote.
                    String rdir = ctx.S3RemoteFileSystem.CurrentDir;
                    IBaseFolderItem localItem = (IBaseFolderItem)ctx.SelectedItems[0];
                    using (DBFileOperations dbFO = new DBFileOperations(db))
                    {
                        dbFO.InsertABatch(ctx.BatchName, "LocalToRemote", localItem.Path, "", rdir, "");
                    }
                    // C# does not allow falling through from one case to the next, so each
                    // recording case jumps to the shared break at OpDeleteLocal.
                    goto case Operations.OpDeleteLocal;

                case Operations.OpRemoteToLocal:
                    // Mirror of the case above: the local current directory becomes the
                    // destination and the label is RemoteToLocal.
                    String localDir = ctx.LocalFileSystem.CurrentDir;
                    IBaseFolderItem remoteItem = (IBaseFolderItem)ctx.SelectedItems[0];
                    using (DBFileOperations dbFO = new DBFileOperations(db))
                    {
                        dbFO.InsertABatch(ctx.BatchName, "RemoteToLocal", remoteItem.Path, "", localDir, "");
                    }
                    goto case Operations.OpDeleteLocal;

                case Operations.OpSynchronisation:
                    IBaseFolderItem selectedItem = (IBaseFolderItem)ctx.SelectedItems[0];
                    // Both SelectedItems and SynchItems must hold at least one element, or the
                    // index throws and the error reaches DBMessageStart's catch.
                    IBaseFolderItem synchItem = (IBaseFolderItem)ctx.SynchItems[0];
                    using (DBFileOperations dbFO = new DBFileOperations(db))
                    {
                        dbFO.InsertABatch(ctx.BatchName, "Synch", selectedItem.Path, "", synchItem.Path, "");
                    }
                    goto case Operations.OpDeleteLocal;

                case Operations.OpCopy:
                case Operations.OpMove:
                case Operations.OpSynch:
                    // Destination path in the remote form; for example bucket b with RemoteDir x/y
                    // gives /$/b/x/y.
                    String rdir2 = "/$/" + ctx.RemoteBucket + "/" + ctx.RemoteDir;
                    IBaseFolderItem s3Item = (IBaseFolderItem)ctx.SelectedItems[0];
                    using (DBFileOperations dbFO = new DBFileOperations(db))
                    {
                        // Picks the label from the operation: Copy, Move, or S3Synch for OpSynch.
                        String oper = ctx.Op == Operations.OpCopy ? "Copy" : ctx.Op == Operations.OpMove ? "Move" : "S3Synch" ;
                        dbFO.InsertABatch(ctx.BatchName, oper, s3Item.Path, "", rdir2, "");
                    }
                    goto case Operations.OpDeleteLocal;

                case Operations.OpRemoteMkDir:
                case Operations.OpDeleteLocal:
                case Operations.OpDeleteRemote:
                case Operations.OpRemoteDeleteBucket:
                case Operations.OpRemoteDeleteKey:
                case Operations.OpWriteAcl:
                case Operations.OpDlgWriteAcl:
                case Operations.OpGrabItems:
                case Operations.OpRecover:
                case Operations.OpSynchFolderFill:
                case Operations.OpDB:
                case Operations.OpTool:
                case Operations.OpLocation:
                case Operations.OpChangeMetdata:
                case Operations.OpDlgChangeMetdata:
                case Operations.OpMetdata:
                case Operations.OpSearch:
                    break;
            }
        }

        /// <summary>
        /// Opens the connection once and reuses it; on SQLiteException it shows a box and returns
        /// false with dBOpen left false, so a later call tries again with a new client.
        /// </summary>
        public static bool Open()
        {
            try
            {
                if (dBOpen)
                    return true;
                db = new SQLiteWrap.NET.SQLiteClient();
                db.Open(Ut.DBName);
                dBOpen = true;
                // In SQLite a positive cache_size is a count of pages held in memory per
                // connection.
                db.Execute("PRAGMA cache_size = 10000;");
            }
            catch (SQLiteException exc)
            {
                System.Windows.Forms.MessageBox.Show("Open::Opening DataBase failed. DB file is possibly corrupt.\r\n Please restart Calvotec, restart computer, as last atttempt delete calvotecDataBase.db ", exc.Message + " - " + db.errorMessage, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves ACLs, commits any open transaction and closes; the two steps are in separate try
        /// blocks so a failed ACL save still lets the connection close, and every error is
        /// swallowed.
        /// </summary>
        public static void Close()
        {
            try
            {
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    dbFO.SaveACLsDB();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // A transaction left open through CMTDBBegin is committed here rather than lost
                // when the connection closes.
                if (TransactionState > 0)
                    Transaction(commit);
                db.Close();
                dBOpen = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the in-memory views in a fixed order: DB buckets, S3 buckets, batches, then ACLs.
        /// It returns false only if one of the calls lets an exception escape.
        /// </summary>
        public static bool ReadAndCheckDB()
        {
            try
            {
                DBReadBuckets(); // Local
                S3ReadBuckets(); // Remote
                ReadBatches();  // Local
                LoadACLsDB();   // Local
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Routes a UI delegate through the main window's Invoke and returns its result; with
        /// Options.JustDoIt set the call is skipped and null comes back.
        /// </summary>
        public static object ASTInvoke(Delegate method, params object[] args)
        {
            if (Options.JustDoIt)
                return null;
            else
                return aST.Invoke(method, args);
        }

        /// <summary>
        /// Same as ASTInvoke but through aST.tranny, used for the Midway progress text.
        /// </summary>
        public static object ASTTrannyInvoke(Delegate method, params object[] args)
        {
            if (Options.JustDoIt)
                return null;
            else
                return aST.tranny.Invoke(method, args);
        }

        /// <summary>
        /// Rebuilds the DB entries of chosen buckets from S3. Each selected bucket has its old
        /// entries deleted after a final OK/Cancel, is re-registered with a new DB id, has its S3
        /// listing filled through the FO queue, and is then written to the DB by Fill. Every
        /// exception is swallowed, ending the recovery at that point.
        /// </summary>
        public static void Recover(List<String> _names)
        {
            List<String> searchPaths = new List<string>();
            bool all = false;

            try
            {
                // An empty list ends the method before any S3 listing or UI work.
                if (_names.Count == 0)
                    return;

                foreach (String s in _names)
                {
                    if (s == DlgDBMaintainence.allBuckets)
                        all = true;
                    else
                        searchPaths.Add("/$/"+s+"/");
                }

                List<IBaseFolderItem> selectedDBBuckets = new List<IBaseFolderItem>();

                IBaseRoot r = new S3Root();
                IBaseFolder s3f = new S3Folder(r.RootName);
                // Walks every bucket in the S3 root, skipping external buckets, and keeps those
                // that are SissleBucket and either selected or covered by allBuckets.
                foreach (IBaseFolderItem f in s3f.Items())
                {
                    if (!Ut.IsExternalBucket(f.Name))
                    {
                        try
                        {
                            // A bucket missing from Ut.BucketInfo throws here; the inner catch
                            // drops just that bucket and the scan goes on.
                            BucketClass bc = Ut.BucketInfo[f.Name];
                            if (!bc.SissleBucket)
                            {
                                MyMessageBox.Show("The Bucket '" + f.Name + "' is marked as a non Calvotec bucket. Use the DB Maintenance dialog to change.", "Non Calvotec Bucket", System.Windows.Forms.MessageBoxButtons.OK);
                                continue;
                            }
                            else
                            {
                                if (all || SearchSelection(searchPaths, f.Path))
                                    selectedDBBuckets.Add(f);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                if (selectedDBBuckets.Count == 0)
                    return;

                using (DBFileOperations f = new DBFileOperations(db))
                {
                    TransferStatus_Load tsl = new TransferStatus_Load(AST.TransferStatus_Load);
                    // Opens the transfer status display with OpSynchFolderFill before any
                    // per-bucket work starts.
                    ASTInvoke(tsl, Operations.OpSynchFolderFill);

                    foreach (IBaseFolderItem ss in selectedDBBuckets)
                    {
                        DBBucketClass dbbc = null;
                        if (Ut.DBExists(ss.Name))
                        {
                            // Cancel on this prompt skips only this bucket; the others in the list
                            // are still processed.
                            if (MyMessageBox.Show("You are about to delete the Data Base for the Bucket '" + ss.Name + "'. It will then be recreated. This is just a final check! \nDo you wish to continue (OK) or not (Cancel)? \n\n   Note. The deletion is of entries (name,legth,...) in the Data Base, NOT the files or folders on Amazon S3.", "Bucket DB about to be deleted", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel || Ut.IsExternalBucket(ss.Name))
                                continue;
                            dbbc = Ut.DBBucketInfo[ss.Name];
                            f.DeleteBucketDirectoryAll(dbbc.Name, dbbc.DBId.ToString());
                        }
                        // A new DBBucketClass is registered and inserted in every case, so a
                        // bucket that had no DB entries before is added as well.
                        dbbc = new DBBucketClass(ss.Name);
                        Ut.DBBucketInfo.Add(ss.Name, dbbc);
                        dbbc.DBId = f.DBInsertBucket(ss.Name, dbbc);
                        S3Folder s3fld = new S3Folder(new BucketAndKeyName(ss.Path));
                        // FillCache request for this bucket's folder; status starts true and the
                        // worker queue reports failure by setting it false.
                        ThreadMessagesSpace.ProduceWorkScheduleMsg commMsg = new ThreadMessagesSpace.ProduceWorkScheduleMsg(ThreadMessagesSpace.WSType.FillCache, new ContextPWS(), new ThreadMessagesSpace.WorkSheet(ThreadMessagesSpace.Operations.OpNotSet));
                        commMsg.input = s3fld;
                        commMsg.procAre = new AutoResetEvent(false);
                        commMsg.status = true;
                        // Blocks this DB thread until the FO queue signals procAre, so Fill below
                        // runs only after the cache fill has finished.
                        ProduceWorkSchedule.QueueFO.ProduceAndWait(commMsg, commMsg.procAre);
                        // A failed fill stops the loop, leaving later buckets unrecovered, but the
                        // status display is still closed below.
                        if (commMsg.status == false)
                            break;
                        // Shows a wait text in the progress display while Fill writes the bucket's
                        // entries.
                        Midway mw = new Midway(AST.Tranny.Midway);
                        ASTTrannyInvoke(mw, "wait...");
                        f.Fill(ss);
                    }
                }
                // Closes the status display and calls LockControls with true once all buckets are
                // handled or the loop was stopped.
                killTransferStatus ks = new killTransferStatus(AST.TransferStatus_Close);
                ASTInvoke(ks);
                LockControls lc = new LockControls(AST.LockControls);
                ASTInvoke(lc, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the maintenance dialog's edits: for each bucket in Ut.BucketInfo it copies a
        /// changed SissleBucket or BucketApplication from the copy and saves it with
        /// S3UpdateBucket, and handles a changed DBStatus by deleting the bucket's DB entries or
        /// pointing the user to another dialog.
        /// </summary>
        public static void Maintenance(SortedList<String, BucketClass> copyBucketInfo)
        {
            try
            {
                bool changed = false;
                foreach (String bucketName in Ut.BucketInfo.Keys)
                {
                    // Reset per bucket so only buckets whose flags actually differ are written
                    // back.
                    changed = false;
                    BucketClass bc = Ut.BucketInfo[bucketName];
                    // A bucket missing from the copy throws KeyNotFoundException; the outer catch
                    // then ends the whole pass, skipping the remaining buckets and the final
                    // Clear.
                    BucketClass bcc = copyBucketInfo[bucketName];

                    if (bc.SissleBucket != bcc.SissleBucket)
                    {
                        changed = true;
                        bc.SissleBucket = bcc.SissleBucket;
                    }
                    if (bc.BucketApplication != bcc.BucketApplication)
                    {
                        changed = true;
                        bc.BucketApplication = bcc.BucketApplication;
                    }
                    // DBStatus is never copied into bc; a change only triggers a delete or a
                    // message, and S3UpdateBucket is not called for it.
                    if (bc.DBStatus != bcc.DBStatus)
                    {
                        if (!Ut.DBExists(bc.Name))
                        {
                            MyMessageBox.Show("The Bucket " + bucketName + " is not in the Data Base and must be recovered before this DB status can be altered.\n Use Recover DataBase Dialog.", "Bucket DB Operation not relevant.", System.Windows.Forms.MessageBoxButtons.OK);
                        }
                        else
                        {
                            DBBucketClass dbbc = Ut.DBBucketInfo[bc.Name];
                            // Moving a bucket away from DBOk deletes its DB entries after OK;
                            // moving one to DBOk is not done here but redirected to the Recover
                            // dialog.
                            if (dbbc.DBStatus == DBBucketClass.DBOk)
                            {
                                System.Windows.Forms.DialogResult dr = MyMessageBox.Show("You are about to delete the Data Base for the Bucket '" + bucketName + "'. It can be recreated using the Create Data Base Dialög. \nDo you wish to continue? \n\n   Note. The deletion is of entries (name,legth,...) in the Data Base, NOT the files or folders on Amazon S3.", "Bucket DB about to be deleted", System.Windows.Forms.MessageBoxButtons.OKCancel);
                                if (dr == System.Windows.Forms.DialogResult.OK)
                                {
                                    using (DBFileOperations dbfo = new DBFileOperations(db))
                                    {
                                        dbfo.DeleteBucketDirectoryAll(dbbc.Name, dbbc.DBId.ToString());
                                    }
                                }
                            }
                            else if (bcc.DBStatus == DBBucketClass.DBOk)
                            {
                                MyMessageBox.Show("Please use the Recover Data Base Dialog for this function for the Bucket '" + bucketName + "'. ", "Use Recover DB Dialog", System.Windows.Forms.MessageBoxButtons.OK);
                            }
                        }
                    }
                    if (changed)
                    {
                        using (DBFileOperations dbfo = new DBFileOperations(db))
                        {
                            dbfo.S3UpdateBucket(bc);
                        }
                    }
                }
                // Empties the caller's copy once every bucket has been processed.
                copyBucketInfo.Clear();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Exact, case-sensitive membership test; returns false for an empty list.
        /// </summary>
        public static bool SearchSelection(List<String> its, String name)
        {
            foreach (String s in its)
                if (name == s)
                    return true;
            return false;
        }

        /// <summary>
        /// Updates the DB for one finished S3 operation, chosen by order.Fop, then always forwards
        /// the message to QueueMC as CMTS3OperationsCompletedDB. Operations with no DB effect only
        /// forward. If a handler throws, the forward is skipped and the error reaches
        /// DBMessageStart's catch.
        /// </summary>
        public static void Completed(CentralCommMsg commMsg)
        {
            switch (commMsg.order.Fop)
            {
                case FHOperations.FHLocalToRemoteFile:
                    LocalToRemoteFH(commMsg);
                    break;
                case FHOperations.FHLocalToRemoteFolder:
                    // An uploaded folder is recorded the same way as a remote mkdir.
                    RemoteMkDirFH(commMsg);
                    break;
                case FHOperations.FHDeleteRemoteFile:
                    DeleteKeyFH(commMsg);
                    break;
                case FHOperations.FHDeleteRemoteFolder:
                    DeleteDirFH(commMsg);
                    break;
                case FHOperations.FHRemoteDeleteBucket:
                    S3DeleteBucketDirectoryAllFH(commMsg.order.Buck.BucketName);
                    break;
                case FHOperations.FHRemoteMkDir:
                case FHOperations.FHGUIRemoteMkDir:
                    RemoteMkDirFH(commMsg);
                    break;
                case FHOperations.FHRemoteMkBck:
                    RemoteMkBckFH(commMsg);
                    break;
                case FHOperations.FHWriteAcl:
                case FHOperations.FHDlgWriteAcl:
                    WriteAclFH(commMsg);
                    break;
                case FHOperations.FHConvertFolders:
                    ConvertFolders(commMsg);
                    break;
                case FHOperations.FHCopy:
                    CopyFH(commMsg);
                    break;
                case FHOperations.FHMove:
                    MoveFH(commMsg);
                    break;
                case FHOperations.FHChangeMetdata:
                    break;
                case FHOperations.FHDlgChangeMetdata:
                    break;
                case FHOperations.FHMetdata:
                    break;
                case FHOperations.FHRecoverDownloadInBits:
                    break;
            }
            commMsg.cmType = CMType.CMTS3OperationsCompletedDB;
            ThreadCentral.QueueMC.Produce(commMsg);
        }

        /// <summary>
        /// Thin wrapper: the upload is recorded by DBFileOperations.LocalToRemoteFH using the
        /// connection shared by every wrapper here.
        /// </summary>
        public static void LocalToRemoteFH(CentralCommMsg commMsg)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.LocalToRemoteFH(commMsg);
            }
        }

        /// <summary>
        /// dbc stays null when the bucket has no DB entry, and DBFileOperations.ConvertFolders is
        /// still called with that null.
        /// </summary>
        public static void ConvertFolders(CentralCommMsg commMsg)
        {
            DBBucketClass dbc = null;
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                if (Ut.DBExists(commMsg.order.Buck.BucketName))
                    dbc = Ut.DBBucketInfo[commMsg.order.Buck.BucketName];
                dbFO.ConvertFolders(commMsg, dbc);
            }
        }

        /// <summary>
        /// Records a new remote folder only when its bucket is in the DB; otherwise nothing is
        /// written.
        /// </summary>
        public static void RemoteMkDirFH(CentralCommMsg commMsg)
        {
            DBBucketClass dbc = null;
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                if (Ut.DBExists(commMsg.order.Buck.BucketName))
                    dbc = Ut.DBBucketInfo[commMsg.order.Buck.BucketName];
                if(dbc!=null)
                    dbFO.RemoteMkDirFH(commMsg, dbc);
            }
        }

        /// <summary>
        /// Inserts the bucket's S3 settings and returns the int result of S3InsertBucket.
        /// </summary>
        public static int DBAddingToBucketInfo(BucketClass bc)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                return (dbFO.S3InsertBucket(bc.Name, bc));
            }
        }

        /// <summary>
        /// Records a newly made bucket. External buckets and buckets not found in the S3 root
        /// listing end the method early; otherwise, if the bucket has a DB entry, its status is set
        /// to DBOk, it receives a new DB id, its settings are stored, and its root folder is
        /// recorded.
        /// </summary>
        public static void RemoteMkBckFH(CentralCommMsg commMsg)
        {
            DBBucketClass dbc = null;
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                String name = commMsg.order.Buck.BucketName;
                if (Ut.IsExternalBucket(name))
                    return;
                IBaseRoot root = new S3Root();
                IBaseFolder rootFolder = new S3Folder(root.RootName);
                IBaseFolderItem bucketItem = null;
                IBaseFolderItems buckets = rootFolder.Items();
                // Lists every bucket in the S3 root to confirm the bucket exists before any DB
                // write.
                foreach (IBaseFolderItem bucket in buckets)
                {
                    if (bucket.Name == name)
                    {
                        bucketItem = bucket;
                        break;
                    }
                }
                if (bucketItem == null)
                    return;

                if (Ut.DBExists(name))
                {
                    dbc = Ut.DBBucketInfo[name];
                    dbc.DBStatus = DBBucketClass.DBOk;
                    dbc.DBId = dbFO.DBInsertBucket(name, dbc);
                    // Settings come from the finished order: its mode and location, with
                    // SissleBucket set true.
                    BucketClass bc = new BucketClass(name, commMsg.order.S3p.Mode);
                    bc.SissleBucket = true;
                    bc.Name = name;
                    bc.LocationName = commMsg.order.S3p.Location;
                    // Added to Ut.BucketInfo only when absent, so an existing entry is not
                    // replaced, while S3InsertBucket below runs either way.
                    if (!Ut.BucketInfoExists(name))
                        Ut.BucketInfo.Add(name, bc);
                    dbFO.S3InsertBucket(name, bc);
                    dbFO.RemoteMkDirFH(commMsg, dbc);
                }
            }
        }

        public static void DeleteKeyFH(CentralCommMsg commMsg)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.DeleteKeyFH(commMsg);
            }
        }

        public static void DeleteDirFH(CentralCommMsg commMsg)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.DeleteDirFH(commMsg);
            }
        }

        public static void S3DeleteBucketDirectoryAllFH(String buckName)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.S3DeleteBucketDirectoryAllFH(buckName);
            }
        }

        /// <summary>
        /// No DB change is made for ACL writes; Completed still forwards the message after calling
        /// this.
        /// </summary>
        public static void WriteAclFH(CentralCommMsg commMsg)
        {
        }

        public static void CopyFH(CentralCommMsg commMsg)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.CopyFH(commMsg);
            }
        }

        public static void MoveFH(CentralCommMsg commMsg)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.MoveFH(commMsg);
            }
        }

        /// <summary>
        /// Returns the converted item from DBFileOperations.ConvertS3ToDB, or null if the
        /// conversion throws, since every exception is swallowed here.
        /// </summary>
        public static IBaseFolderItem ConvertS3ToDB(IBaseFolderItem s3Item)
        {
            IBaseFolderItem newItem = null;
            try
            {
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    dbFO.ConvertS3ToDB(s3Item, out newItem);
                }
            }
            catch (Exception)
            {
            }
            return newItem;
        }

        /// <summary>
        /// Loads bucket settings from the DB; does nothing while db is null and swallows every
        /// error.
        /// </summary>
        public static void S3ReadBuckets()
        {
            try
            {
                if (db == null)
                    return;
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    dbFO.S3ReadBuckets();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the DB bucket entries; same null guard and error handling as S3ReadBuckets.
        /// </summary>
        public static void DBReadBuckets()
        {
            try
            {
                if (db == null)
                    return;
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    dbFO.DBReadBuckets();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads stored ACLs; Close saves them back with SaveACLsDB.
        /// </summary>
        public static void LoadACLsDB()
        {
            try
            {
                if (db == null)
                    return;
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    dbFO.LoadACLsDB();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// No null check here, unlike the readers above; an error from an unopened connection is
        /// swallowed by the catch.
        /// </summary>
        public static void ReadBatches()
        {
            try
            {
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    dbFO.ReadBatches();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes every bucket in Ut.BucketInfo through one wrapper; an exception stops the loop,
        /// so later buckets are not updated and no error is reported.
        /// </summary>
        public static void S3UpdateBuckets()
        {
            try
            {
                using (DBFileOperations dbFO = new DBFileOperations(db))
                {
                    foreach (String key in Ut.BucketInfo.Keys)
                    {
                        BucketClass bc = Ut.BucketInfo[key];
                        dbFO.S3UpdateBucket(bc);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lookups below do no error handling of their own; exceptions reach DBMessageStart, which
        /// still releases the waiting caller.
        /// </summary>
        public static DBFileItem FindRemoteFile(int id)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                return (dbFO.FindRemoteFile(id));
            }
        }

        public static DBFileItem FindRemoteFile(String dir, String name)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                return (dbFO.FindRemoteFile(dir, name));
            }
        }

        public static DBFileItem FindRemoteFolder(String dir)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                return (dbFO.FindRemoteFolder(dir));
            }
        }

        /// <summary>
        /// Returns the items of the DB entry with this id, as an ArrayList built by
        /// DBFileOperations.Items.
        /// </summary>
        public static ArrayList Items(String id)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                return (dbFO.Items(id));
            }
        }

        /// <summary>
        /// Deletes the stored batch with this id; GuiRequestsOperation is where such batch rows are
        /// added.
        /// </summary>
        public static void DeleteBatch(String id)
        {
            using (DBFileOperations dbFO = new DBFileOperations(db))
            {
                dbFO.DeleteBatchId(id);
            }
        }
    }
}
