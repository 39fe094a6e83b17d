/*
 * Checks the program's licence through the ActiveLock library and drives the local and remote
 * browsing panes of the main transfer form. The two licence methods configure a lock object, call
 * Init and then Acquire, and record trial or registered status in static LicenseStrings members,
 * falling back to "Not Registered" when any step throws. The pane handlers change the folder shown
 * in each list view by invoking delegates on those controls, refresh views, and keep the view-mode
 * menu ticks in step. Read-ACL, ACL-write and download-recovery requests are handed to a
 * background thread as messages on ThreadCentral.QueueMC. ReadConfigFiles loads four XML files
 * into lookup collections on Ut.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;
using com.amazon.s3;
using RC4Space;
using Util;
using System.Xml;
using ThreadMessagesSpace;
using ThreadCentralSpace;
using ExecuteWorkScheduleSpace;
using BaseFileSystem;
using AmazonFileSystem;
using OptionsSpace;
using WindowForms;
using Cache;
using S3Transfer.Properties;
using System.Windows.Forms.VisualStyles;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Reflection;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Net.Cache;
using System.Net.Security;
using System.Media;
using ActiveLock3_5NET;
namespace S3Transfer.Forms
{
    public partial class AmazonS3Transfer : Form
    {
        /// <summary>
        /// Configures an ActiveLock 3.5 lock object, optionally resets its trial once, and acquires
        /// it. A non-empty message from Acquire is read as a running trial, and its text is parsed
        /// for the remaining days. An empty message is read as a registered licence, and the
        /// registration details are copied out. Any exception, from setup, from parsing or rethrown
        /// from the registered branch, ends in the outer catch, which marks the program as not
        /// registered.
        /// </summary>
        void ActiveLockAccess()
        {
            DateTime d1;
            DateTime d2;
            
            // d1 is the cutoff that the trial-reset branch below compares against the current
            // time.
            d1 = new DateTime(2009, 6, 1);
            d2 = new DateTime(2009, 6, 10);

            string msg = "";
            try
            {
                Globals g;
                IActiveLock iactLock;
                string exe;
                string[] delim;
                string[] sep;
                string trialDays;
                string two;

                // majorOS is a field, so the value stored here is also what ActiveLockAccess6
                // tests in its catch block to choose its fallback.
                majorOS = Ut.GetOS();

                // The licence and key files are found relative to the current working directory,
                // while Init receives Application.StartupPath. The two differ when the program is
                // started from another directory, so both must be kept in mind when moving these
                // files.
                exe = Directory.GetCurrentDirectory();
                string exact = Application.StartupPath;
                string skeyfile = exe + "\\sissle.all";
                // The key file is stripped of line breaks before the lock object is pointed at it
                // through AutoRegisterKeyPath below.
                Ut.RemoveCRLFFromFile(skeyfile);

                g = new Globals();
                iactLock = g.NewInstance();

                iactLock.SoftwareName = "Sissle";
                // The chained assignment gives LicenseStrings.VersionNr and SoftwareVersion the
                // same string, e.g. major 3 and minor 5 give "3.5".
                LicenseStrings.VersionNr = iactLock.SoftwareVersion = Options.SissleVersionMajor + "." + Options.SissleVersionMinor;
                iactLock.LockType = (IActiveLock.ALLockTypes)512;

                iactLock.SoftwareCode
                    = "AAAAB3NzaC1yc2EAAAABJQAAAIBZUDBiccgXu7ILCrfw5UrjMCP9wCjb2clYP2ll3e34takpOUEk2Cq7qDzUgEsQmlAknqbqnG6PPiofdTyyQuXnJr+NJfkZsE7ofx0Ik7YWLHg1JzH2t0vnoOKa6yWa3OcX2lcRhlEpMDn3G44J5dt0jtXy7vpaV7f0d/ZDlXp5OQ==";

                iactLock.KeyStoreType = IActiveLock.LicStoreType.StoreFile;
                iactLock.KeyStorePath = exe + @"\sissle.lic";

                iactLock.AutoRegisterKeyPath = skeyfile;

                iactLock.SoftwarePassword = "password";

                Settings settings = Settings.Default;
                // UniqueID is empty when no AWS access key is configured; otherwise it is the
                // AccessID stored in the application settings, not the key from Options.
                iactLock.UniqueID = String.IsNullOrEmpty(Options.AwsAccessKeyId) ?
                                                        "" : settings.AccessID;

                // Init runs after the identity and key-store properties are set, and before the
                // trial settings and Acquire that depend on it; msg is passed by reference and
                // reused by Acquire.
                iactLock.Init(exact, ref msg);

                iactLock.TrialType = IActiveLock.ALTrialTypes.CalendarType;
                iactLock.TrialHideType = IActiveLock.ALTrialHideTypes.StoreFile;
                iactLock.TrialLength = 20;
                // The reset runs only when the option is on, OneOfRemoveMe2 is still true and the
                // clock is before d1. Clearing OneOfRemoveMe2 and saving the options stops later
                // runs from resetting again. Setting OneOfRemoveMe arms the matching check in
                // ActiveLockAccess6.
                if (Options.LicensingResetTrial)
                {
                    DateTime now = DateTime.Now;
                    if (Options.OneOfRemoveMe2 && now.CompareTo(d1) < 0)
                    {
                        iactLock.ResetTrial();
                        iactLock.ResetTrial();
                        Options.OneOfRemoveMe2 = false;
                        Options.OneOfRemoveMe = true;
                        SaveOptions();
                    }
                }
                // After Acquire, a non-empty msg is taken to mean a trial and an empty msg a
                // registered licence.
                iactLock.Acquire(ref msg);
                if (!String.IsNullOrEmpty(msg))
                {      // trial
                    // RegStatus is true for a trial as well as for a registered licence; only the
                    // outer catch sets it false.
                    LicenseStrings.RegStatus = true;
                    LicenseStrings.licenseStatus = "Trial";
                    // The second line of msg is split on both "day" and "of". For a line such as
                    // "5 days of 20 remaining", the pieces are "5 ", "s " and " 20 remaining", so
                    // split[0] holds the remaining days. If msg has no second line, or fewer
                    // pieces come out, indexing throws and the outer catch reports "Not
                    // Registered".
                    delim = msg.Split('\n');
                    sep = new string[] { "day", "of" };
                    two = delim[1];
                    string[] split = two.Split(sep, System.StringSplitOptions.None);
                    trialDays = split[0];
                    string trialLen = split[2];
                    LicenseStrings.RemainingTriaDays = trialDays;
                    LicenseStrings.TrialLength = iactLock.TrialLength.ToString();
                }
                else
                {
                    // Reading the registration properties can fail; the inner catch rethrows, so
                    // the failure reaches the outer handler and the status becomes "Not
                    // Registered".
                    try
                    {
                        LicenseStrings.RegisteredDate = iactLock.RegisteredDate;
                        LicenseStrings.RegisteredUser = iactLock.RegisteredUser;
                        LicenseStrings.InstallationCode = iactLock.get_InstallationCode(LicenseStrings.RegisteredUser, null);
                        LicenseStrings.Expiry = iactLock.ExpirationDate;
                        LicenseStrings.TrialLength = iactLock.TrialLength.ToString();
                        LicenseStrings.RegStatus = true;
                        LicenseStrings.LicenseStatus = "Registered";
                    }
                    catch (Exception f)
                    {
                        string fail = f.Message;
                        throw f;
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure path lands here: registration and Trial are both cleared, and the
                // status text becomes "Not Registered".
                string fail = e.Message;
                LicenseStrings.RegStatus = false;
                Trial = false;
                LicenseStrings.LicenseStatus = "Not Registered";
            }
        }
        /// <summary>
        /// Performs the same licence sequence against ActiveLock 3.6. Its Acquire overload writes
        /// the trial and licence details straight into LicenseStrings fields through ref arguments.
        /// In its catch block, when majorOS is 6 and the clock is before d2, it grants a temporary
        /// trial instead of leaving the program unregistered.
        /// </summary>
        void ActiveLockAccess6()
        {
            DateTime d1;
            DateTime d2;
            
            // d1 is the cutoff for the one-time trial reset below; d2 is the end of the fallback
            // trial that the catch block grants.
            d1 = new DateTime(2009, 4, 1);
            d2 = new DateTime(2009, 4, 10);

            string msg = "";
            try
            {
                ActiveLock3_6NET.Globals g;
                ActiveLock3_6NET._IActiveLock iactLock;
                string exe;

                majorOS = Ut.GetOS();

                exe = Directory.GetCurrentDirectory();
                string exact = Application.StartupPath;
                string skeyfile = exe + "\\sissle.all";
                Ut.RemoveCRLFFromFile(skeyfile);

                g = new ActiveLock3_6NET.Globals();
                iactLock = g.NewInstance();

                iactLock.SoftwareName = "Sissle";
                LicenseStrings.VersionNr = iactLock.SoftwareVersion = Options.SissleVersionMajor + "." + Options.SissleVersionMinor;
                iactLock.LockType = (ActiveLock3_6NET.IActiveLock.ALLockTypes)16;

                iactLock.SoftwareCode
                = "RSA1024" +
        "<RSAKeyValue>" +
        "<Modulus>" +
        "vMsan/HGetyAU1FYTdj/Q5OhASjhk37rteNirQWLrz58Zt8dpngmfbqjOAb0gXpaRNAgA9KGWLn7SmYYXmAmGRbYX+nzKKueL3lzmq1a+9QGwgvDoDTFuVE3hfipJa6e21Yuz9h9lumC53L5QyWt7wnkVK+sxsdjysFPHmm06W8=" +
        "</Modulus>" +
        "<Exponent>AQAB</Exponent>" +
        "</RSAKeyValue>";

                // This assignment replaces the value set just above, so this key is the one in
                // effect when Init runs.
                iactLock.SoftwareCode
                =
 "RSA1024" +
 "<RSAKeyValue>" +
 "<Modulus>" +
 "uri+OpPOZ8cDGil4ZqpLfvAPCMy246gaHXAkd5" +
 "xVhSm0jCxag/f6BSa4jZLckZ82UH9vC/JbykQfnp" +
 "S2eJAq0xwxjBxuKWoLIrPcmp6MGrwZ8go8OwS39H" +
 "5GIo99brLrIt5+GUYiK3kIktlvg7LIo+cQahBkBA" +
 "Diz/ue5NKtAvM=" +
 "</Modulus>" +
 "<Exponent>AQAB</Exponent>" +
 "</RSAKeyValue>";
                iactLock.KeyStoreType = ActiveLock3_6NET.IActiveLock.LicStoreType.StoreFile;
                iactLock.KeyStorePath = exe + @"\sissle.lic";

                iactLock.AutoRegisterKeyPath = skeyfile;

                iactLock.SoftwarePassword = "password";

                Settings settings = Settings.Default;
                iactLock.UniqueID = String.IsNullOrEmpty(Options.AwsAccessKeyId) ?
                                                        "" : settings.AccessID;

                iactLock.Init(exact, ref msg);

                iactLock.TrialType = ActiveLock3_6NET.IActiveLock.ALTrialTypes.CalendarType;
                iactLock.TrialHideType = ActiveLock3_6NET.IActiveLock.ALTrialHideTypes.StoreFile;
                iactLock.TrialLength = 14;
                // The reset also runs when upgrade is set. It needs the OneOfRemoveMe flag that
                // ActiveLockAccess sets, and clearing that flag and saving the options keeps the
                // reset to a single run.
                if (upgrade || Options.LicensingResetTrial)
                {
                    DateTime now = DateTime.Now;
                    if (Options.OneOfRemoveMe && now.CompareTo(d1) < 0)
                    {
                        iactLock.ResetTrial();
                        iactLock.ResetTrial();
                        Options.OneOfRemoveMe = false;
                        SaveOptions();
                    }
                }
                // ref arguments need variables, so these LicenseStrings members must stay fields;
                // turning any of them into a property would stop this call compiling.
                iactLock.Acquire(
                    ref msg,
                    ref LicenseStrings.remainingTriaDays,
                    ref LicenseStrings.remainingTrialRuns,
                    ref LicenseStrings.trialLength,
                    ref LicenseStrings.usedDays,
                    ref LicenseStrings.expiry,
                    ref LicenseStrings.registeredUser,
                    ref LicenseStrings.level,
                    ref LicenseStrings.license,
                    ref LicenseStrings.maxCount,
                    ref LicenseStrings.licFileType,
                    ref LicenseStrings.licenseType,
                    ref LicenseStrings.usedLockType
                    );

                // The trial day counts were already filled by Acquire, so only the status is set
                // here, without the text parsing used by ActiveLockAccess.
                if (!String.IsNullOrEmpty(msg))
                {      // trial
                    LicenseStrings.RegStatus = true;
                    LicenseStrings.licenseStatus = "Trial";
                }
                else
                {
                    try
                    {
                        LicenseStrings.RegisteredDate = iactLock.RegisteredDate;
                        // RegisteredUser here is the value Acquire just wrote through its ref
                        // argument.
                        LicenseStrings.InstallationCode = iactLock.get_InstallationCode(LicenseStrings.RegisteredUser, null);
                        LicenseStrings.RegStatus = true;
                        LicenseStrings.LicenseStatus = "Registered";
                    }
                    catch (Exception f)
                    {
                        string fail = f.Message;
                        // The bare rethrow keeps the original stack trace and passes the failure
                        // to the outer catch.
                        throw;
                    }
                }
            }
            catch (Exception e)
            {
                string fail = e.Message;
                LicenseStrings.RegStatus = false;
                Trial = false;
                LicenseStrings.LicenseStatus = "Not Registered";

                DateTime now = DateTime.Now;
                // When majorOS is 6 and the clock is before d2, the failure is overridden with a
                // temporary trial. TimeSpan.Days counts only whole days, so 3 days and 5 hours
                // left gives "3".
                if (majorOS == 6 && now.CompareTo(d2) < 0)
                {
                    LicenseStrings.RegStatus = true;
                    Trial = true;
                    LicenseStrings.LicenseStatus = "Vista Trial License";
                    TimeSpan runrest = d2 - now;
                    LicenseStrings.remainingTriaDays = runrest.Days.ToString();
                }
            }
        }

        /// <summary>
        /// Updates the path text box, then calls the list view's NewFolderView through
        /// Control.Invoke. That call runs on the control's UI thread and returns only once the view
        /// has switched to the shell folder at path.
        /// </summary>
        private void LocalNewFolderView(string path)
        {
            localFolderTextBox.Text = path;
            NewFolderView localNewFolderView
                = new NewFolderView(this.localFileSystem.NewFolderView);
            this.localFileSystem.Invoke(localNewFolderView, new object[] {path,
                 FileSystemListView.FileSystem.Shell});
            localNewFolderView = null;
        }

        private void FolderDialogBtn_Click(object sender, EventArgs e)
        {
            // Info("") clears the status message, as every handler here does before it acts.
            Info("");
            // The folder dialog opens at the current local path, or at the drive root when the
            // text box is empty.
            if (!string.IsNullOrEmpty(localFolderTextBox.Text))
                this.folderBrowserDialog1.SelectedPath = localFolderTextBox.Text;
            else
                this.folderBrowserDialog1.SelectedPath = @"C:\";
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                LocalNewFolderView(this.folderBrowserDialog1.SelectedPath);
            }
        }

        public TextBox LocalFolderTextBox
        {
            get { return localFolderTextBox; }
            set { localFolderTextBox = value; }
        }

        public TextBox RemoteFolderTextBox
        {
            get { return remoteFolderTextBox; }
            set { remoteFolderTextBox = value; }
        }

        /// <summary>
        /// Shows path in the remote pane. Options.DBForDisplay decides whether the listing comes
        /// from the DB source or straight from S3. The delegate is invoked synchronously on the
        /// control's thread, as on the local side.
        /// </summary>
        public void RemoteNewFolderView(string path)
        {
            remoteFolderTextBox.Text = path;

            FileSystemListView.FileSystem fs;
            fs = (Options.DBForDisplay ? FileSystemListView.FileSystem.DB :
                FileSystemListView.FileSystem.S3);
            NewFolderView remoteNewFolderView
                = new NewFolderView(this.s3RemoteFileSystem.NewFolderView);
            this.s3RemoteFileSystem.Invoke(remoteNewFolderView, new object[] {path, fs});
            remoteNewFolderView = null;
        }

        private void remoteFolderDialogBtn_Click(object sender, EventArgs e)
        {
            Info("");
            // The tree is cleared before every show so the dialog rebuilds it starting from the
            // remote pane's current directory.
            folderViewer.FolderTreeView.Nodes.Clear();
            folderViewer.Start = s3RemoteFileSystem.CurrentDir;
            if (folderViewer.ShowDialog() == DialogResult.OK)
            {
                TreeNode node = folderViewer.FolderTreeView.SelectedNode;
                // Nodes whose Tag text is empty are ignored, so choosing one leaves the remote
                // pane where it was.
                if (node != null && node.Tag.ToString() != "")
                {
                    RemoteNewFolderView(node.Tag.ToString());
                }
            }
            return;
        }

        private void upLocalBtn_Click(object sender, EventArgs e)
        {
            Info("");
            UpOne localUpOneDelegate = new UpOne(this.localFileSystem.UpOne);
            this.localFileSystem.Invoke(localUpOneDelegate);
            localUpOneDelegate = null;
            // After the move up, TestAdd passes both panes' TestAddItem delegates to TestActivate
            // with the new local folder in place.
            TestAdd();
        }

        void TestAdd()
        {
            TestAddItem localTestAdd = new TestAddItem(this.localFileSystem.TestAddItem);
            TestAddItem remoteTestAdd = new TestAddItem(this.s3RemoteFileSystem.TestAddItem);
            TestActivate(localTestAdd, remoteTestAdd);
            localTestAdd = null;
            remoteTestAdd = null;
        }

        private void UpRemoteBtn_Click(object sender, EventArgs e)
        {
            Info("");
            UpOne remoteUpOneDelegate = new UpOne(this.s3RemoteFileSystem.UpOne);
            this.s3RemoteFileSystem.Invoke(remoteUpOneDelegate);
            remoteUpOneDelegate = null;

        }

        private void localRefreshBtn_Click(object sender, EventArgs e)
        {
            Info("");
            localFileSystem.RefreshView();
        }

        private void remoteRefreshBtn_Click(object sender, EventArgs e)
        {
            Info("");
            // The cached folder listing for the current remote directory and the location cache
            // are dropped first, so RefreshView does not show cached entries.
            CacheItems.TrimCacheByOp(FHOperations.FHListFolder, s3RemoteFileSystem.CurrentDir);
            Ut.ClearLocationCache();
            s3RemoteFileSystem.RefreshView();
        }

        /// <summary>
        /// Clears all three ticks and then sets the one for which: 0 large icons, 1 small icons, 2
        /// details. Any other value leaves none ticked.
        /// </summary>
        private void SetLocalIconMenuItemTick(int which)
        {
            Info("");
            localLargeToolStripMenuItem.Checked = false;
            localSmallIconsToolStripMenuItem.Checked = false;
            localDetailsToolStripMenuItem.Checked = false;
            switch (which)
            {
                case 0:
                    localLargeToolStripMenuItem.Checked = true;
                    break;
                case 1:
                    localSmallIconsToolStripMenuItem.Checked = true;
                    break;
                case 2:
                    localDetailsToolStripMenuItem.Checked = true;
                    break;
            }
        }

        private void localLargeIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LocalFileSystem.View = View.LargeIcon;
            SetLocalIconMenuItemTick(0);
        }

        private void localSmallIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LocalFileSystem.View = View.SmallIcon;
            SetLocalIconMenuItemTick(1);
        }

        private void localDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LocalFileSystem.View = View.Details;
            SetLocalIconMenuItemTick(2);
        }

        /// <summary>
        /// Works like SetLocalIconMenuItemTick, for the remote pane's menu items.
        /// </summary>
        private void SetRemoteIconMenuItemTick(int which)
        {
            Info("");
            remoteLargeIconsToolStripMenuItem.Checked = false;
            remoteSmallIconsToolStripMenuItem.Checked = false;
            remoteDetailsToolStripMenuItem.Checked = false;
            switch (which)
            {
                case 0:
                    remoteLargeIconsToolStripMenuItem.Checked = true;
                    break;
                case 1:
                    remoteSmallIconsToolStripMenuItem.Checked = true;
                    break;
                case 2:
                    remoteDetailsToolStripMenuItem.Checked = true;
                    break;
            }
        }

        private void remoteLargeIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            S3RemoteFileSystem.View = View.LargeIcon;
            SetRemoteIconMenuItemTick(0);
        }

        private void remoteSmallIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            S3RemoteFileSystem.View = View.SmallIcon;
            SetRemoteIconMenuItemTick(1);
        }

        private void remoteDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            S3RemoteFileSystem.View = View.Details;
            SetRemoteIconMenuItemTick(2);
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Info("");
            // Re-enables the controls through LockControls(true) and then runs
            // RemoteOperationFailed.
            LockControls(true);
            RemoteOperationFailed();
        }

        /// <summary>
        /// Opens the ACL dialog for the selected bucket or file. A folder is accepted only when its
        /// path has no key part, which is the bucket itself.
        /// </summary>
        private void readACLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Info("");
            IBaseFolderItem selected = s3RemoteFileSystem.GetSelectedItem();
            if (selected == null)
            {
                Info("Select something. ");
                return;
            }
            BucketAndKeyName bandk;
            bandk = new BucketAndKeyName(selected.Path);
            if (selected.IsFolder)
            {
                if (bandk.KeyName != "")
                {
                    Info("Select a Bucket or File (Not a Folder). ");
                    return;
                }
            }
            ACLDialog frm = new ACLDialog();
            frm.Bucket = bandk.BucketName;
            frm.Key = bandk.KeyName;
            frm.ShowDialog();
            // After the dialog closes, the ACL button is enabled only when an access control list
            // has been stored in Options.OptAccessControlList.
            ACLBtn.Enabled = (Options.OptAccessControlList != null);
        }

        /// <summary>
        /// Queues an ACL write for every item selected in the remote pane. The transfer status view
        /// is loaded first, and the central thread carries out the work after it takes the message
        /// from QueueMC.
        /// </summary>
        private void ACLBtn_Click(object sender, EventArgs e)
        {
            InitOpNoCheck();

            ArrayList ks = s3RemoteFileSystem.MySelectedItems;
            if (ks.Count == 0)
            {
                Info("Select Something to Transfer");
                return;
            }

            TransferStatus_Load(Operations.OpWriteAcl);
            ContextPWS ctx;

            ctx = new ContextPWS(Operations.OpWriteAcl, ks,
                                 this.localFileSystem, this.s3RemoteFileSystem, this);

            CentralCommMsg msg = new CentralCommMsg(CMType.GuiRequestsOperation, ctx);
            ThreadCentral.QueueMC.Produce(msg);
        }

        /// <summary>
        /// Resumes a segmented download from one of the folders under the working directory's
        /// "temp" folder. ReadManager reads the remote path, file name, local folder and list of
        /// splits from the chosen folder. The first unfinished split gives the resume offset and
        /// the last split's end gives the total size. After the user confirms, a single recovery
        /// order is queued for the central thread.
        /// </summary>
        private void retryDownloadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string remotePath = "";
            string name = "";
            string path = "";
            ArrayList splits = new ArrayList();
            long start = 0;
            long fromSize = 0;

            string baseAt = Directory.GetCurrentDirectory() + "\\temp";
            ReadersDigest rd = new ReadersDigest();

            string[] dirs = Directory.Exists(baseAt) ? Directory.GetDirectories(baseAt) : new string[0];   // none before the first segmented download
            DlgChooseRecoveryRangeDownloads frm = new DlgChooseRecoveryRangeDownloads();
            frm.SetList(dirs);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                baseAt = frm.GetFolder();
                if ("" == baseAt)
                    return;
            }
            else
                return;

            // defaults
            int satNoGood = 0;
            string tempFileStr;
            try
            {

                // Any failure here, including a missing manager file, a missing temp file or an
                // empty split list, only sets satNoGood, which the check further down turns into a
                // "Recovery Not Possible" status.
                Ut.ReadManager(baseAt, out remotePath, out name, out path, out tempFileStr,
                                                                    splits, rd);

                using (FileStream fsnew = File.OpenRead(PathBuilder.FormFileFromPath(
                                            baseAt, name, PathBuilder.WindowSlash)))
                {
                    fromSize = fsnew.Length;
                }
                if (splits.Count < 1)
                    throw new CalvotecException(7, "Number of splits is less than 1");
            }
            catch (Exception)
            {
                satNoGood = 1;
            }

            string fn = PathBuilder.FormFileFromPath(baseAt, name, PathBuilder.WindowSlash);

            // find next empty split
            foreach (splitCell splitcell in splits)
            {
                if (0 == splitcell.done)
                {
                    start = splitcell.start;
                    break;
                }
            }

            // For example, splits 0–999 (done), 1000–1999 and 2000–2999 give start 1000 and end
            // 2999.
            long end = splits.Count > 0 ? ((splitCell)splits[splits.Count - 1]).end : 0;

            DlgRecover recover = new DlgRecover();

            // With the example splits, a temp file of 1500 bytes passes this check, while one of
            // 800 bytes fails it with "Temporary file is incorrect size", because the data already
            // written must reach the resume offset.
            if (0 != satNoGood || 0 == start || start > fromSize)
            {
                string whyNot;
                if (satNoGood != 0)
                {
                    whyNot = " Recovery Files Missing - Last Operation was most probably successful";
                }
                else
                {
                    if (0 == start)
                        whyNot = "Last Operation was most probably successful or did not start";
                    else
                        whyNot = "Temporary file is incorrect size";
                }
                recover.Status = "Recovery Not Possible: " + whyNot;
            }
            else
            {
                recover.Status = (0 == start ? "Complete" : "Partially Downloaded");

                recover.RemoteFile = "/$/" + remotePath + "/" + name;
                recover.LocalFolder = path;
                recover.TempFile = fn;
                recover.TempComplete = ((0 == start) ? "Complete" : Convert.ToString(start));
                recover.TempSize = Convert.ToString(end);
            }
            if (recover.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Info("");
            // The chosen folder is saved in Options.SplitsFolder, and SplitDownload is set further
            // down, both before the message goes onto QueueMC.
            Options.SplitsFolder = baseAt;

            TransferStatus_Load(Operations.OpRecover);
            TransferStatusInfo.NumberFiles = 1;
            long size = end;
            TransferStatusInfo.TotalFileBytes = size;
            TransferStatusInfo.TotalSumBytes = size;
            // Progress starts at start + 1, e.g. 1001 of 2999 bytes in the example above.
            long here = start + 1;
            TransferStatusInfo.CurrentFileBytes = here;
            TransferStatusInfo.CurrentTotalBytes = here;

            Order order;

            order = new Order();
            order.Fop = FHOperations.FHRecoverDownloadInBits;
            order.Op = Operations.OpRecover;

            // The controls are locked before the work is queued.
            LockControls(false);

            List<Order> orderList;

            orderList = new List<Order>();
            orderList.Add(order);
            WorkSheet theWork;
            theWork = new WorkSheet(Operations.OpRecover, orderList);

            CentralCommMsg msg;

            // The order travels as an already edited work sheet, and its status flag is set to
            // true before it is queued.
            msg = new CentralCommMsg(CMType.WorkSheetEditted, theWork);
            msg.status = true;
            Options.SplitDownload = true;
            ThreadCentral.QueueMC.Produce(msg);
        }

        public string Filter
        {
            get { return incexcTextBox.Text; }
            set { incexcTextBox.Text = value; }
        }

        /// <summary>
        /// Switches the filter between include and exclude mode, relabels the button, and re-runs
        /// TestAdd on both panes with the new mode.
        /// </summary>
        private void incexcBtn_Click(object sender, EventArgs e)
        {
            Options.IncOrExc = !Options.IncOrExc;
            incexcBtn.Text = Options.IncOrExc ? "Include" : "Exclude";
            TestAdd();
        }

        public void ReportFailure(ThreadMessagesSpace.Order order)
        {
            MyMessageBox.Show("Operation Failed:" + order.Error, "Remote Operation failed", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Fills Ut.ContentTypes, Ut.AlreadyCompressedTypes, Ut.BadFolders and Ut.FolderMarkers
        /// from four XML files. The file names are relative, so they are read from the current
        /// working directory. One try block covers all four files, so a failure in any file skips
        /// every file after it, and the exception is discarded.
        /// </summary>
        private void ReadConfigFiles()
        {
            try
            {
                XmlTextReader textReader = new XmlTextReader("contenttype.xml");
                // With no XmlResolver, the reader does not fetch external resources such as DTDs
                // named in the file.
                textReader.XmlResolver = null;
                // Read until end of file

                string fileextension = "";
                string contenttype = "";

                string current = "";
                // The last element name seen decides where text goes: text inside "name" is the
                // extension and text inside "value" is the content type. The pair is added when an
                // "extension" element closes. The variables are not reset, so an entry missing its
                // "value" reuses the previous entry's content type.
                while (textReader.Read())
                {
                    // Read the Xml file
                    XmlNodeType nType = textReader.NodeType;
                    // if node type is an element
                    switch (nType)
                    {
                        case XmlNodeType.Element:
                            // Set the variable with Element Name
                            current = textReader.Name;
                            break;
                        case XmlNodeType.Text:
                            // Set the variable without Element text value
                            if (current == "name")
                                fileextension = textReader.Value;
                            else if (current == "value")
                                contenttype = textReader.Value;
                            break;
                        case XmlNodeType.EndElement:
                            if (textReader.Name == "extension")
                            {
                                // The values are written while the file is read, so an exception
                                // from Add also stops all later loading.
                                Ut.ContentTypes.Add(fileextension, contenttype);
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }
                }
                textReader.Close();

                // Only the extension text matters in this file; "ok" is stored as the value so the
                // collection works as a lookup by extension.
                XmlTextReader textReaderAC = new XmlTextReader("alreadycompressed.xml");
                textReaderAC.XmlResolver = null;
                // Read until end of file

                string fileextensionAC = "";

                string currentAC = "";
                while (textReaderAC.Read())
                {
                    // Read the Xml file
                    XmlNodeType nType = textReaderAC.NodeType;
                    // if node type is an element
                    switch (nType)
                    {
                        case XmlNodeType.Element:
                            // Set the variable with Element Name
                            currentAC = textReaderAC.Name;
                            break;
                        case XmlNodeType.Text:
                            // Set the variable without Element text value
                            if (currentAC == "extension")
                                fileextensionAC = textReaderAC.Value;
                            break;
                        case XmlNodeType.EndElement:
                            if (textReaderAC.Name == "extension")
                            {
                                Ut.AlreadyCompressedTypes.Add(fileextensionAC, "ok");
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }
                }
                textReaderAC.Close();

                // Each closing "folder" element appends its text to Ut.BadFolders.
                XmlTextReader textReaderBF = new XmlTextReader("badfolders.xml");
                textReaderBF.XmlResolver = null;
                // Read until end of file

                string foldername = "";

                string currentBF = "";
                while (textReaderBF.Read())
                {
                    // Read the Xml file
                    XmlNodeType nType = textReaderBF.NodeType;
                    // if node type is an element
                    switch (nType)
                    {
                        case XmlNodeType.Element:
                            // Set the variable with Element Name
                            currentBF = textReaderBF.Name;
                            break;
                        case XmlNodeType.Text:
                            // Set the variable without Element text value
                            if (currentBF == "folder")
                                foldername = textReaderBF.Value;
                            break;
                        case XmlNodeType.EndElement:
                            if (textReaderBF.Name == "folder")
                            {
                                Ut.BadFolders.Add(foldername);
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }
                }
                textReaderBF.Close();

                // Each closing "marker" element appends its text to Ut.FolderMarkers.
                XmlTextReader textReaderFM = new XmlTextReader("foldermarkers.xml");
                textReaderFM.XmlResolver = null;
                // Read until end of file

                string marker = "";

                string currentFM = "";
                while (textReaderFM.Read())
                {
                    // Read the Xml file
                    XmlNodeType nType = textReaderFM.NodeType;
                    // if node type is an element
                    switch (nType)
                    {
                        case XmlNodeType.Element:
                            // Set the variable with Element Name
                            currentFM = textReaderFM.Name;
                            break;
                        case XmlNodeType.Text:
                            // Set the variable without Element text value
                            if (currentFM == "marker")
                                marker = textReaderFM.Value;
                            break;
                        case XmlNodeType.EndElement:
                            if (textReaderFM.Name == "marker")
                            {
                                Ut.FolderMarkers.Add(marker);
                            }
                            break;
                        case XmlNodeType.Attribute:
                            break;
                    }
                }
                textReaderFM.Close();
 
            }
            catch (Exception)
            {
                //Ignore
            }
        }

        private void deleteBucketToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoteDeleteBucket_Click(sender, e);
        }

        private void readACLToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            readACLToolStripMenuItem_Click(sender, e);
        }

        private void setACLsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ACLBtn_Click(sender, e);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoteDeleteKey_Click(sender, e);
        }

        /// <summary>
        /// This one handler sets the enabled state of both the remote items and the local pane's
        /// items. When controls are locked, all of them are turned off.
        /// </summary>
        private void remoteContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // if controlsLocked then need to disable the context menu on both - local and remote - due
            // to there being buttons on two grids that do the same and they'll prepare that operation
            // only on one of the grids.
            if (!controlsLocked)
            {
                readACLToolStripMenuItem1.Enabled = true;
                remotRefreshToolStripMenuItem.Enabled = true;

                localMkDirToolStripMenuItem.Enabled = true;
                localDeleteToolStripMenuItem1.Enabled = true;
                localRefreshToolStripMenuItem.Enabled = true;
                localUpOneToolStripMenuItem.Enabled = true;
                localTreeFolderToolStripMenuItem.Enabled = true;

                readACLToolStripMenuItem1.Enabled = true;
                remotRefreshToolStripMenuItem.Enabled = true;

                remoteUpOneToolStripMenuItem.Enabled = true;
                remoteTreeFoldersToolStripMenuItem.Enabled = true;
                recoverDBToolStripMenuItem.Enabled = true;
                externalBucketsToolStripMenuItem.Enabled = true;
                toolsToolStripMenuItem.Enabled = true;
                copyToolStripMenuItem.Enabled = true;
                renameToolStripMenuItem.Enabled = true;
                moveToolStripMenuItem.Enabled = true;
                synchToolStripMenuItem.Enabled = true;

                remoteMkDirToolStripMenuItem1.Enabled = true;
                createBucketToolStripMenuItem.Enabled = true;
                deleteBucketToolStripMenuItem.Enabled = true;
                setACLsToolStripMenuItem.Enabled = true;
                remoteDeleteToolStripMenuItem.Enabled = true;

                // At the top-level path "/$/" only the bucket commands stay on; below it, only the
                // folder and key commands do.
                if (s3RemoteFileSystem.CurrentDir == "/$/")
                {
                    // remote folders
                    remoteMkDirToolStripMenuItem1.Enabled = false;
                    remoteDeleteToolStripMenuItem.Enabled = false;
                }
                else
                {
                    // buckets
                    createBucketToolStripMenuItem.Enabled = false;
                    deleteBucketToolStripMenuItem.Enabled = false;
                }
                // Setting ACLs needs a stored access control list, like the ACL button.
                if (Options.OptAccessControlList == null)
                    setACLsToolStripMenuItem.Enabled = false;
            }
            else
            {
                remotRefreshToolStripMenuItem.Enabled = false;
                readACLToolStripMenuItem1.Enabled = false;

                remoteMkDirToolStripMenuItem1.Enabled = false;
                remoteDeleteToolStripMenuItem.Enabled = false;
                createBucketToolStripMenuItem.Enabled = false;
                deleteBucketToolStripMenuItem.Enabled = false;
                setACLsToolStripMenuItem.Enabled = false;

                localMkDirToolStripMenuItem.Enabled = false;
                localDeleteToolStripMenuItem1.Enabled = false;
                localRefreshToolStripMenuItem.Enabled = false;
                localUpOneToolStripMenuItem.Enabled = false;
                localTreeFolderToolStripMenuItem.Enabled = false;

                readACLToolStripMenuItem1.Enabled = false;
                remotRefreshToolStripMenuItem.Enabled = false;

                remoteUpOneToolStripMenuItem.Enabled = false;
                remoteTreeFoldersToolStripMenuItem.Enabled = false;
                recoverDBToolStripMenuItem.Enabled = false;
                externalBucketsToolStripMenuItem.Enabled = false;
                toolsToolStripMenuItem.Enabled = false;
                copyToolStripMenuItem.Enabled = false;
                renameToolStripMenuItem.Enabled = false;
                moveToolStripMenuItem.Enabled = false;
                synchToolStripMenuItem.Enabled = false;
            }
        }

        private void localContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// The local context menu items and the remote tree, up and refresh items forward to the
        /// matching button handlers, so each action has one implementation.
        /// </summary>
        private void localDeleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            localDeleteBtn_Click(sender, e);
        }

        private void localUpOneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            upLocalBtn_Click(sender, e);
        }

        private void localRefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            localRefreshBtn_Click(sender, e);
        }

        private void localTreeFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderDialogBtn_Click(sender, e);
        }

        private void remotRefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remoteRefreshBtn_Click(sender, e);
        }

        private void remoteUpOneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpRemoteBtn_Click(sender, e);
        }

        private void remoteTreeFoldersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            remoteFolderDialogBtn_Click(sender, e);
        }

        /// <summary>
        /// Emulates Ctrl+A by focusing the list, sending Home followed by a space, then Shift+End,
        /// which extends the selection to the last item.
        /// </summary>
        private void localFileSystem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                localFileSystem.Focus();
                SendKeys.Send("{HOME} ");
                SendKeys.Send("+{END}");
            }
        }

        /// <summary>
        /// Does the same as the local pane's Ctrl+A handler, for the remote list view.
        /// </summary>
        private void s3RemoteFileSystem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                s3RemoteFileSystem.Focus();
                SendKeys.Send("{HOME} ");
                SendKeys.Send("+{END}");
            }
        }
    }
}
