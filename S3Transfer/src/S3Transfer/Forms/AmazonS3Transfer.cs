#pragma warning disable 1591

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;

namespace S3Transfer.Forms {

    using AmazonFileSystem;
    using BaseFileSystem;
    using Cache;

    using Util;

    using OptionsSpace;

    using WindowForms;

    public partial class AmazonS3Transfer : Form {
        internal TransferStatus tranny;
        private bool controlsLocked;
        private ActiveLock3_5NET.IActiveLock activeLock;
        private bool Trial;
        private int majorOS;
        private bool upgrade;
        private AutoResetEvent batchAutoEvent;
        private int batchCnt;
        private FolderItemComparer _lvwItemComparer;

        public AmazonS3Transfer() {
            InitializeComponent();
            LoadOptions();
            Ut.AST = this;
            localFileSystem.AST = this;
            s3RemoteFileSystem.AST = this;
            ThreadCentralSpace.ThreadCentral threadCentral = new ThreadCentralSpace.ThreadCentral(this);
            Thread central = new Thread(threadCentral.ThreadCentralStart);
            central.Name = "ThreadCentral";
            central.IsBackground = true;
            central.Start();
            _lvwItemComparer = new FolderItemComparer();
            folderViewer = new DlgFolderTree();

            s3RemoteFileSystem.AllowDrop = true;
            s3RemoteFileSystem.DragEnter += s3RemoteFileListView_DragEnter;
            s3RemoteFileSystem.DragDrop += s3RemoteFileListView_DragDrop;
            s3RemoteFileSystem.DragOver += s3RemoteFileListView_DragOver;
            s3RemoteFileSystem.ItemDrag += s3RemoteFileListView_ItemDrag;
            s3RemoteFileSystem.QueryContinueDrag += s3RemoteFileListView_QueryContinueDrag;
        }

        public FileSystemListView LocalFileSystem { get { return localFileSystem; } }

        public FileSystemListView S3RemoteFileSystem { get { return s3RemoteFileSystem; } }

        public TransferStatus Tranny { get { return tranny; } }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
            MessageBox.Show(e.Exception.Message);
        }
        [STAThread]
        private static void Main() {
            Application.ThreadException += Application_ThreadException;
            Application.Run(new AmazonS3Transfer());
        }

        private void AmazonS3Transfer_Load(object sender, EventArgs e) {
            ResizeForm(this, e);   // autoscaling has resized the form before its controls: lay them out again
            // To get api version as well
            Assembly a = Assembly.GetExecutingAssembly();
            Version v = a.GetName().Version;

            int[] SissleVersion;
            Options.SissleRevisionNumber = v.Revision.ToString();
            SissleVersion = new int[] { int.Parse(Options.SissleVersionMajor), int.Parse(Options.SissleVersionMinor), int.Parse(Options.SissleVersionBuild), int.Parse(Options.SissleRevisionNumber) };
            this.Text = "File Transfer for the Amazon S3  -  Sissle  v " + Ut.Version(SissleVersion);

            // Get basic things out of the way first

            // No Access Codes, require Options Tab as first point of order
            if (Options.AwsAccessKeyId.Length == 0) {
                OptionDialogLoad();
                ActiveLockAccess();
            }

            SpreadSecrets();

            // Licensing problem - can do small group of things!
            if (!LicenseStrings.RegStatus) {
                MessageBox.Show("Trial Period has expired. Please obtain a license", "");
                if (Options.AwsAccessKeyId.Length == 0) {
                    Options.TestAmazonS3OK = false;      // Must do a test me after no change to Key fields
                    OptionDialogLoad();

                    if (!Options.TestAmazonS3OK) {
                        MessageBox.Show("You have not performed the simplest of tests on your access codes to see if they work. If you proceed you are in danger of wasting time and money as the licensing process will lock to your encrypted Amazon ID","");
                    }
                } else {
                    OptionDialogLoad();
                }
                About();
                Close();
                return;
            }

            Ut.TCMsg(ThreadMessagesSpace.CMType.CMTDBOpen);

            localFileSystem.Initialize();
            try {
                s3RemoteFileSystem.Initialize();
                LockControls(false);
            } catch (Exception) {
            }

            localFileSystem.ColumnHeaderName.Text = "Local Disk Name";
            s3RemoteFileSystem.ColumnHeaderName.Text = "Remote S3 Name";

            ReadConfigFiles();
            ACLBtn.Enabled = Options.OptAccessControlList != null;
            changeMetaDataBtn.Enabled = false;
            DBS3Btn.Text = Options.DBForDisplay ? "DB" : "S3";
            batchBtn.Text = Options.BatchMode ? "Batch" : "Normal";

        }

        private bool InitBatch(ThreadMessagesSpace.Operations op) {
            // Normal Mode - Return
            if (!Options.BatchMode) {
                return true;
            }

            // Batch Mode - Check Parameters
            ArrayList localSelected = localFileSystem.MySelectedItems;
            ArrayList remoteSelected = s3RemoteFileSystem.MySelectedItems;

            // No batch name has been given
            if (string.IsNullOrEmpty(batchName.Text)) {
                Info("No Batch Name");
                return false;
            }

            switch (op) {
                case ThreadMessagesSpace.Operations.OpLocalToRemote:
                    if (localSelected.Count != 1 || !((IBaseFolderItem)localSelected[0]).IsFolder) {        // the local selected is not a folder
                        Info("Only One Local Directory");
                        return false;
                    }
                    break;

                case ThreadMessagesSpace.Operations.OpRemoteToLocal:
                    if (remoteSelected.Count != 1 || !((IBaseFolderItem)remoteSelected[0]).IsFolder) {        // the remote selected is not a folder
                        Info("Only One Remote Directory");
                        return false;
                    }
                    break;

                case ThreadMessagesSpace.Operations.OpSynchronisation:
                    if (localSelected.Count != 1 || !((IBaseFolderItem)localSelected[0]).IsFolder || remoteSelected.Count != 1 || !((IBaseFolderItem)remoteSelected[0]).IsFolder) { // remote selected is not folder)
                        Info("Only One Local and Remote Directory");
                        return false;
                    }
                    break;

                case ThreadMessagesSpace.Operations.OpCopy:
                case ThreadMessagesSpace.Operations.OpMove:
                case ThreadMessagesSpace.Operations.OpSynch:
                    if (remoteSelected.Count != 1 || !((IBaseFolderItem)remoteSelected[0]).IsFolder) {   // remote selected is not folder)
                        Info("Only One Local and Remote Directory");
                        return false;
                    }
                    break;
            }
            return true;
        }

        private void SetBatchData(ThreadMessagesSpace.ContextPWS ctx) {
            ctx.BatchName = batchName.Text;
        }

        private void Synch_Click(object sender, EventArgs e) {
            InitOpNoCheck();

            if (!InitBatch(ThreadMessagesSpace.Operations.OpSynchronisation)) {
                return;
            }

            ArrayList localSelected = localFileSystem.MySelectedItems;
            ArrayList remoteSelected = s3RemoteFileSystem.MySelectedItems;
            if (localSelected.Count == 0 || remoteSelected.Count == 0) {
                Info("Select Something to Synchronise");
                return;
            }
            if (localSelected.Count != 1 || remoteSelected.Count != 1) {
                Info("Select One Item Only to Synchronise");
                return;
            }

            if (!((IBaseFolderItem)localSelected[0]).IsFolder || !((IBaseFolderItem)remoteSelected[0]).IsFolder) { // remote selected is not folder)
                Info("Only Synchronise Folders");
                return;
            }

            string locfolder = localFileSystem.CurrentDir;
            string sysdir = Environment.SystemDirectory;
            string windir = PathBuilder.ParentOfFile(sysdir);

            if (locfolder.StartsWith("::")) {             // Only allow if going to special folder - can be successful
                if (MessageBox.Show("You are about to synchronise to a special folder. \nShould be OK !  If not enter folder and retry! \n Do you wish to Continue ?.", "Operation to special folder", MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
                    return;
                }
            }

            if ((Options.SynchType != Syncher.SynchTypes.LocalMaster) && (windir != "" && locfolder.StartsWith(windir))) {  // Not allowed because it cannot be successful Windows protection
                MessageBox.Show("Synchronising to the Windows folder is only allowed in Synchronise Local is Master mode.", "Operation not allowed", MessageBoxButtons.OK);
                return;
            }

            string l = ((IBaseFolderItem)localSelected[0]).Name;
            string r = ((IBaseFolderItem)remoteSelected[0]).Name;

            if (l != r) {
                if (MessageBox.Show("Synchronising normally has both folders having the same name. \nJust a check ! Do you wish to Continue ?", "Operation not allowed", MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
                    return;
                }
            }

            if (!WritingToSissleBucket(((IBaseFolderItem)remoteSelected[0]).Path)) {
                Info("Trying to synchronise to a non Sissle bucket");
                return;
            }

            TransferStatus_Load(ThreadMessagesSpace.Operations.OpSynchronisation);
            ThreadMessagesSpace.ContextPWS ctx = new ThreadMessagesSpace.ContextSynchPWS(ThreadMessagesSpace.Operations.OpSynchronisation, localSelected, localFileSystem, s3RemoteFileSystem, this, remoteSelected);
            SetBatchData(ctx);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, ctx);
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        private void Info(string text) {
            toolStripStatusLabel3.ForeColor = Color.Red;
            toolStripStatusLabel3.Text = text;
        }

        private bool InitOpWithCheck() {
            InitOpNoCheck();
            // Check constraints on the location of the operation
            string locfolder = localFileSystem.CurrentDir;
            if (locfolder.StartsWith("::")) {             // Only allow if going to special folder - can be successful
                if (MessageBox.Show("Operations on special folder is discouraged, but maybe it is perfectly sensible.\r\nNote: Names of special folders can contain illegal characters for normal folders.\r\n 1. Preferred process is to enter special folder and operate at this level, i.e. normal folders.\r\n 2. Manually remove illegal characters from special folder name, usually quotes.  \r\n\r\nDo you wish to continue ? ", "Operation Discouraged", MessageBoxButtons.YesNo) == DialogResult.No) {
                    return false;
                }
            }
            return true;
        }

        private void InitOpNoCheck() {
            if (!LicenseStrings.RegStatus) {
                Close();
            }
            Options.JustDoIt = false;
            if (Options.FlatOperation) {
                Options.FlatOperation = false;
                CacheItems.TrimCacheByOp(ThreadMessagesSpace.FHOperations.FHListFolder, "/$/");
                Ut.ClearLocationCache();
            }

            string pattern = ">";

            Info("");

            Options.Filters.Clear();
            Options.FilterString = Filter;
            string filterText = Filter;
            string[] list = filterText.Split(new[] { ';' });

            foreach (string f in list) {
                if (!string.IsNullOrEmpty(f)) {
                    string s = f;
                    if (s.StartsWith(pattern)) {
                        // If it starts with the pattern, the rest of the string represents a regex
                        s = s.Substring(1);
                    } else {
                        // This is either a file extension or just part of a file name.
                        // Translate this to a regex expression
                        s = "^" + s.Trim().Replace(".", "\\.").Replace("*", ".*").Replace("?", ".") + "$";
                    }

                    if (!string.IsNullOrEmpty(s)) {
                        Options.Filters.Add(s.Trim());
                    }
                }
            }
            Options.SplitDownload = false;      // Requires splitup()
        }

        private bool WritingToSissleBucket(string remote) {
            try {
                BucketAndKeyName bak = new BucketAndKeyName(remote);
                BucketClass bc = Ut.BucketInfo[bak.BucketName];
                if (bc.SissleBucket) {
                    return true;
                }
            } catch {
                ;// No need to report, allow Sissle to proceed. Amazon will report if illegal
            }
            return false;
        }

        private void LocalToRemote_Click(object sender, EventArgs e) {
            if (!InitOpWithCheck()) {
                return;
            }
            if (!InitBatch(ThreadMessagesSpace.Operations.OpLocalToRemote)) {
                return;
            }

            string path = s3RemoteFileSystem.ParentFolderItem.Path;
            if (path == "/$/") {
                Info("No Bucket Selected");
                return;
            }

            ArrayList localSelected = localFileSystem.MySelectedItems;
            if (localSelected.Count == 0) {
                Info("Select Something to Transfer");
                return;
            }

            if (!WritingToSissleBucket(path)) {
                Info("Trying to write to a non Sissle bucket");
                return;
            }

            TransferStatus_Load(ThreadMessagesSpace.Operations.OpLocalToRemote);
            ThreadMessagesSpace.ContextPWS ctx = new ThreadMessagesSpace.ContextPWS(ThreadMessagesSpace.Operations.OpLocalToRemote, localSelected, localFileSystem, s3RemoteFileSystem, this);
            SetBatchData(ctx);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, ctx);
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        // Uploads the given local items, taken from folder, into the current S3 folder (drag and drop).
        private void LocalToRemote(ArrayList items, string folder) {
            string path = s3RemoteFileSystem.ParentFolderItem.Path;
            if (path == "/$/") {
                Info("No Bucket Selected");
                return;
            }
            if (!WritingToSissleBucket(path)) {
                Info("Trying to write to a non Sissle bucket");
                return;
            }
            localFileSystem.CurrentDir = folder;
            TransferStatus_Load(ThreadMessagesSpace.Operations.OpLocalToRemote);
            ThreadMessagesSpace.ContextPWS ctx = new ThreadMessagesSpace.ContextPWS(ThreadMessagesSpace.Operations.OpLocalToRemote, items, localFileSystem, s3RemoteFileSystem, this);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, ctx);
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        private void RemoteToLocal_Click(object sender, EventArgs e) {
            if (!InitOpWithCheck()) {
                return;
            }
            if (!InitBatch(ThreadMessagesSpace.Operations.OpRemoteToLocal)) {
                return;
            }

            if ((!localFileSystem.ParentFolderItem.IsFolder) || (!localFileSystem.ParentFolderItem.IsFileSystem)) {       // local is not a folder
                Info("Select a Valid Local Folder");
                return;
            }

            ArrayList remoteSelected = s3RemoteFileSystem.MySelectedItems;
            if (remoteSelected.Count == 0) {
                Info("Select Something to Transfer");
                return;
            }

            String thisCurDir = localFileSystem.CurrentDir;
            String sysDir = Environment.SystemDirectory;
            String winDir = PathBuilder.ParentOfFolder(sysDir);
            String progfiles = PathBuilder.ParentOfFolder(winDir);

            if (winDir != "" && thisCurDir.StartsWith(winDir)) {
                MessageBox.Show("Copying directly to the Windows folder is not allowed. \nCreate a temporary folder and copy to that and then copy from there to Windows with windows Explorer. \nInterferring with the Windows folder can be dangerous and Sissle does not wish to damage your system.", "Operation not allowed", MessageBoxButtons.OK);
                return;
            }

            if ((thisCurDir == progfiles) || (thisCurDir.StartsWith("::"))) { // Don't mess up the root folder
                if (MessageBox.Show("Copying directly to the root folder or a special folder is discouraged, but maybe it is perfectly sensible. Do you wish to continue ? ", "Operation Discouraged", MessageBoxButtons.YesNo) == DialogResult.No) {
                    return;
                }
            }

            TransferStatus_Load(ThreadMessagesSpace.Operations.OpRemoteToLocal);
            ThreadMessagesSpace.ContextPWS ctx = new ThreadMessagesSpace.ContextPWS(ThreadMessagesSpace.Operations.OpRemoteToLocal, remoteSelected, localFileSystem, s3RemoteFileSystem, this);
            SetBatchData(ctx);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, ctx);
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }


        private void RemoteDeleteBucket_Click(object sender, EventArgs e) {
            InitOpNoCheck();

            ArrayList remoteSelected = s3RemoteFileSystem.MySelectedItems;
            if (remoteSelected.Count == 0) {
                Info("Select Something to Delete");
                return;
            }

            if (remoteSelected.Count != 1) {
                Info("Select One Bucket Only to Delete");
                return;
            }

            // Bucket Only, not /$/
            try {
                BucketAndKeyName bak = new BucketAndKeyName(((IBaseFolderItem)remoteSelected[0]).Path);
                if (bak.KeyName != "") {
                    Info("Select a Bucket Only. ");
                    return;
                }
            } catch {
                Info("Have no knowledge of this bucket. Restart Sissle!");
                return;

            }

            if (!WritingToSissleBucket(((IBaseFolderItem)remoteSelected[0]).Path)) {
                Info("Trying to delete a non Sissle bucket");
                return;
            }

            DlgBucketDelete dlg = new DlgBucketDelete();
            dlg.FlatMode = Options.FlatOperation;
            dlg.BatchSize = Options.DeleteBatchSize;
            if (dlg.ShowDialog() == DialogResult.Cancel) {
                return;
            }

            Options.DeleteBatchSize = dlg.BatchSize;
            Options.FlatOperation = dlg.FlatMode;

            // Other cache values go bad on a delete bucket, clear the whole of the Amazon Cache
            CacheItems.TrimCacheByOp(ThreadMessagesSpace.FHOperations.FHListFolder, "/$/");

            TransferStatus_Load(ThreadMessagesSpace.Operations.OpRemoteDeleteBucket);
            ThreadMessagesSpace.ContextPWS ctx = new ThreadMessagesSpace.ContextPWS(ThreadMessagesSpace.Operations.OpRemoteDeleteBucket, remoteSelected, localFileSystem, s3RemoteFileSystem, this);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, ctx);
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        private void RemoteDeleteKey_Click(object sender, EventArgs e) {
            InitOpNoCheck();

            ArrayList remoteSelected = s3RemoteFileSystem.MySelectedItems;
            if (remoteSelected.Count == 0) {
                Info("Select Something to Delete");
                return;
            }

            foreach (IBaseFolderItem item in remoteSelected) {
                BucketAndKeyName bak = new BucketAndKeyName(item.Path);
                if ((bak.KeyName == "/") || (bak.KeyName == "")) {
                    Info("Use Delete Bucket");
                    return;
                }
            }

            if (!WritingToSissleBucket(((IBaseFolderItem)remoteSelected[0]).Path)) {
                Info("Trying to delete from a non Sissle bucket");
                return;
            }

            TransferStatus_Load(ThreadMessagesSpace.Operations.OpRemoteDeleteKey);
            ThreadMessagesSpace.ContextPWS ctx = new ThreadMessagesSpace.ContextPWS(ThreadMessagesSpace.Operations.OpRemoteDeleteKey, remoteSelected, localFileSystem, s3RemoteFileSystem, this);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, ctx);
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        private void localDeleteBtn_Click(object sender, EventArgs e) {
            Info("");

            ArrayList localSelected = localFileSystem.MySelectedItems;
            if (localSelected.Count == 0) {
                Info("Select Something to Delete");
                return;
            }

            TransferStatus_Load(ThreadMessagesSpace.Operations.OpDeleteLocal);
            ThreadMessagesSpace.ContextPWS ctx = new ThreadMessagesSpace.ContextPWS(ThreadMessagesSpace.Operations.OpDeleteLocal, localSelected, localFileSystem, s3RemoteFileSystem, this);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, ctx);
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        private void RemoteMkDir(string newRemoteDir) {
            InitOpNoCheck();

            if (!Ut.CheckLegalChars(newRemoteDir)) {
                Info("Illegal Name");
                return;
            }

            string parentPath = s3RemoteFileSystem.ParentFolderItem.Path;
            if (parentPath != "/$/") {          // A Bucket has been specified
                if (!WritingToSissleBucket(parentPath)) {
                    Info("Trying to write to a non Sissle bucket");
                    return;
                }
            }

            string bName, bKey;
            S3Properties locS3P = null;
            ThreadMessagesSpace.Order mySSItem = null;

            if (parentPath == "/$/") {      // Bucket to be created
                DlgS3Properties dlgD = new DlgS3Properties();

                locS3P = new S3Properties(Options.S3PropertiesGlobal);   // Create from data in Option table

                dlgD.Mode = locS3P.Mode;
                dlgD.Canned = locS3P.Canned;
                dlgD.LocationS3 = locS3P.Location;

                if (dlgD.ShowDialog() == DialogResult.OK) {
                    if (dlgD.LocationS3 == "EU") {
                        if (!Ut.CheckBucketLegalChars(newRemoteDir)) {
                            Info("Illegal Name");
                            return;
                        }
                    } else if (!Ut.CheckBucketLegalChars(newRemoteDir)) {  // Old (yet) another way to do things 
                        if (MyMessageBox.Show("The bucket name does not conform to the new recommended standards which provides advantages.\r\nNo Capitals and no funny chars, start with char. or number and '-' and '.' allowed, do not end with '-', No. of char. between 4 & 63 (incl.)\r\nThe old format will be used if you wish to continue (with restrictions). \r\nDo You Wish to Continue ?","Advice",MessageBoxButtons.OKCancel) == DialogResult.Cancel) {
                            return;
                        }
                    }
                    locS3P.Mode = S3Type.PlainMode;
                    locS3P.Canned = dlgD.Canned;
                    locS3P.Location = dlgD.LocationS3;

                }

                else {
                    return;
                }

                bName = newRemoteDir;

                if (Ut.IsExternalBucket(bName)) {
                    Info("Illegal Name: Same as an external bucket currently in use");
                    return;
                }

                mySSItem = new ThreadMessagesSpace.OrdRemoteMkBck(bName, locS3P);
            } else {
                BucketAndKeyName bak = new BucketAndKeyName(parentPath + newRemoteDir + "/");
                bName = bak.BucketName;
                bKey = bak.KeyName;
                mySSItem = new ThreadMessagesSpace.OrdRemoteMkDir(bName, bKey);
                mySSItem.Fop = ThreadMessagesSpace.FHOperations.FHGUIRemoteMkDir;
            }

            LockControls(false);

            List<ThreadMessagesSpace.Order> oList = new List<ThreadMessagesSpace.Order>();
            oList.Add(mySSItem);

            ThreadMessagesSpace.WorkSheet ws = new ThreadMessagesSpace.WorkSheet(ThreadMessagesSpace.Operations.OpRemoteMkDir, oList);

            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.WorkSheetEditted, ws);
            ccm.status = true;
            ThreadCentralSpace.ThreadCentral.QueueMC.Produce(ccm);
        }

        private void RemoteMkDir_Click(object sender, EventArgs e) {
            // Make rather than use a specific thread 
            RemoteMkDir(RemoteMkDirTextBox.Text);
        }

        private void createBucketToolStripMenuItem_Click(object sender, EventArgs e) {
            DlgMkDir dlg = new DlgMkDir();

            if (dlg.ShowDialog() == DialogResult.OK) {
                // Make rather than use a specific thread 
                RemoteMkDir(dlg.Folder);
            }
        }

        private void mkDirToolStripMenuItem1_Click(object sender, EventArgs e) {
            DlgMkDir dlg = new DlgMkDir();

            if (dlg.ShowDialog() == DialogResult.OK) {
                // Make rather than use a specific thread 
                RemoteMkDir(dlg.Folder);
            }
        }

        private void LocalMkDir(string newLocalDir) {
            string parentPath = localFileSystem.ParentFolderItem.Path;
            if (localFileSystem.ParentFolderItem.IsFolder && localFileSystem.ParentFolderItem.IsFileSystem) {

                Ut.MkDir(parentPath, newLocalDir, Ut.MyMinValue());
            }
            localFileSystem.RefreshView();
        }

        private void LocalMkDir_Click(object sender, EventArgs e) {
            if (!InitOpWithCheck()) {
                return;
            }
            string newLocalDir = LocalMkDirTextBox.Text;
            
            if (!Ut.CheckLegalChars(newLocalDir)) {
                Info("Illegal Name");
                return;
            }
            LocalMkDir(newLocalDir);
        }

        private void localMkDirToolStripMenuItem_Click(object sender, EventArgs e) {
            DlgMkDir dlg = new DlgMkDir();

            if (dlg.ShowDialog() == DialogResult.OK) {
                // Make rather than use a specific thread 
                LocalMkDir(dlg.Folder);
            }
        }
        private void mkDirToolStripMenuItem_Click(object sender, EventArgs e) {
            DlgMkDir dlg = new DlgMkDir();

            if (dlg.ShowDialog() == DialogResult.OK) {
                // Make rather than use a specific thread 
                LocalMkDir(dlg.Folder);
            }
        }

        private void LocalColumn_Click(object sender, ColumnClickEventArgs e) {
            Info("");

            if (_lvwItemComparer == null)
                return;

            if (e.Column == _lvwItemComparer.SortColumn) {
                // Reverse the current sort direction for this column.
                _lvwItemComparer.Order = _lvwItemComparer.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            } else {
                // Set the column number that is to be sorted; default to ascending.
                _lvwItemComparer.SortColumn = e.Column;
                _lvwItemComparer.Order = SortOrder.Ascending;
            }

            localFileSystem.DoSort(_lvwItemComparer);
        }

        private void RemoteColumn_Click(object sender, ColumnClickEventArgs e) {
            Info("");

            if (e.Column == _lvwItemComparer.SortColumn) {
                // Reverse the current sort direction for this column.
                _lvwItemComparer.Order = _lvwItemComparer.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            } else {
                // Set the column number that is to be sorted; default to ascending.
                _lvwItemComparer.SortColumn = e.Column;
                _lvwItemComparer.Order = SortOrder.Ascending;
            }

            s3RemoteFileSystem.DoSort(_lvwItemComparer);
        }

        private void ResizeForm(object sender, EventArgs e) {
            Form owner = (Form)sender;

            int toolBarHeight = 24;
            int statusStripHeight = 18;
            int headerHeight = 39;

            int w, h;

            Size t = owner.Size;
            w = t.Width;

            h = owner.Size.Height - statusStripHeight - toolBarHeight - headerHeight - 40;

            int transferWidth = 972;
            int localWidth = (400 * w) / transferWidth;
            int miniWidth = (55 * w) / transferWidth;

            int top = toolBarHeight + headerHeight;

            localFileSystem.Location = new Point(0, top);
            localFileSystem.Size = new Size(localWidth, h);

            LocalPanel.Location = new Point(localWidth, top);
            LocalPanel.Size = new Size(miniWidth, h);

            TransferCommandPanel.Location = new Point(localWidth + miniWidth, top);
            TransferCommandPanel.Size = new Size(miniWidth, h);

            s3RemoteFileSystem.Location = new Point(localWidth + miniWidth + miniWidth, top);
            s3RemoteFileSystem.Size = new Size(localWidth, h);

            S3RemotePanel.Location = new Point(localWidth + miniWidth + miniWidth + localWidth, top);
            S3RemotePanel.Size = new Size(miniWidth, h);

            int adjust = 6;  // Easy fix for white on the right, approx column widths
            LocalFileSystem.ColumnHeaderName.Width = 135 * w / transferWidth - adjust;
            LocalFileSystem.ColumnHeaderSize.Width = 85 * w / transferWidth - adjust;
            LocalFileSystem.ColumnHeaderType.Width = 60 * w / transferWidth - adjust;
            LocalFileSystem.ColumnHeaderDateModified.Width = 120 * w / transferWidth - adjust;

            s3RemoteFileSystem.ColumnHeaderName.Width = 135 * w / transferWidth - adjust;
            s3RemoteFileSystem.ColumnHeaderSize.Width = 85 * w / transferWidth - adjust;
            s3RemoteFileSystem.ColumnHeaderType.Width = 60 * w / transferWidth - adjust;
            s3RemoteFileSystem.ColumnHeaderDateModified.Width = 120 * w / transferWidth - adjust;

            // Folder above
            localFolderPanel.Size = new Size(380 * w / transferWidth, 40);
            localFolderTextBox.Size = new Size(270 * w / transferWidth, 20);

            remoteFolderPanel.Location = new Point(localWidth + miniWidth + miniWidth, toolBarHeight);
            remoteFolderPanel.Size = new Size(380 * w / transferWidth, 40);
            RemoteFolderTextBox.Size = new Size(270 * w / transferWidth, 20);
        }
    }
}
#pragma warning restore 1591
