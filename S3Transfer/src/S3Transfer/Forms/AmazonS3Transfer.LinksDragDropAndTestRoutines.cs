/*
 * Handles the actions on items selected in the S3 list view: a signed web link, the CloudFront
 * dialog, a ranged download, search, and opening files in the browser. It also handles drag and
 * drop between the remote list view and the shell, and runs a timer-driven self-test. Most actions
 * read s3RemoteFileSystem.MySelectedItems and check the count and kind of the selection. They then
 * either show a modal dialog or queue a CentralCommMsg on ThreadCentral.QueueMC for the central
 * thread. The self-test is a state machine: Tester starts the stage named by testState and arms
 * testTimerTick, and TestTimer counts ticks, presses the transfer dialog's continue action and
 * then advances testState.
 */
namespace S3Transfer.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using System.Web;
    using System.Security.Permissions;
    using System.Xml.Serialization;

    using com.amazon.s3;
    using OptionsSpace;
    using ThreadMessagesSpace;
    using ThreadCentralSpace;
    using Util;

    using S3Properties = AmazonFileSystem.S3Properties;
    using IBaseFolder = BaseFileSystem.IBaseFolder;
    using IBaseFolderItem = BaseFileSystem.IBaseFolderItem;
    using IBaseFolderItems = BaseFileSystem.IBaseFolderItems;

    using S3Folder = AmazonFileSystem.S3Folder;
    using BucketAndKeyName = AmazonFileSystem.BucketAndKeyName;
    using PathBuilder = AmazonFileSystem.PathBuilder;

    using ShellFolder = Shell32FileSystem.ShellFolder;

    public partial class AmazonS3Transfer : Form
    {
        private delegate void NewFolderView(string path, WindowForms.FileSystemListView.FileSystem fileSystem);

        /// <summary>
        /// Signature of the callbacks the test routines marshal onto a list view with Invoke,
        /// passing a folder, its items and the indexes to act on; Tester reads MySelectedItems
        /// straight after each call.
        /// </summary>
        private delegate void TestAddItem(IBaseFolder folder, IBaseFolderItems items, System.Collections.Generic.List<int> sel);

        /// <summary>
        /// Non-null only while a drag that started in the remote list is running: ItemDrag sets it,
        /// clears it once DoDragDrop returns, and DragOver uses the null check to recognise the
        /// view's own drag.
        /// </summary>
        private S3Transfer.FileSystems.Windows.ShellDataObject dataObj;
        /// <summary>
        /// Web-link dialog settings kept between openings so the dialog reopens with the last
        /// values; useSSL also decides the scheme of the URLs built by displayBtn_Click.
        /// </summary>
        private DateTime expiresDate = DateTime.Today;
        private DateTime expiresTime = DateTime.Now;
        private bool dateOverMinutes;
        private int timeUpDown = 60;
        private bool useSSL;
        /// <summary>
        /// Gates TestActivate and Tester; when false both return before doing anything.
        /// </summary>
        private bool debug;
        /// <summary>
        /// Read by TestActivate: 0 queues a TestActivate message, 1 is moved to 2, and any other
        /// value does nothing.
        /// </summary>
        private int reason;
        private TestAddItem ltestAddItem;
        private TestAddItem rtestAddItem;
        /// <summary>
        /// Current test stage, 0 to 3, chosen by the switch in Tester and advanced by TestTimer or
        /// by Tester itself when a folder is empty.
        /// </summary>
        private int testState;
        /// <summary>
        /// Countdown in TestTimer calls; 0 means no stage is waiting.
        /// </summary>
        private int testTimerTick;
        /// <summary>
        /// Sub-step inside a stage: 0 waits to press continue on the transfer dialog, 1 waits to
        /// move to the next stage.
        /// </summary>
        private int testubState;
        private DlgFolderTree folderViewer;
        private delegate void TestClick(object sender, EventArgs e);

        private static Color save;

        /// <summary>
        /// Needs exactly one selected file. Copies the remembered expiry and SSL settings into the
        /// dialog and shows it modally. Afterwards it reads the values back whatever way the dialog
        /// was closed, since the ShowDialog result is not checked.
        /// </summary>
        private void webLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ArrayList ar = this.s3RemoteFileSystem.MySelectedItems;

            if (ar.Count == 0)
            {
                Info("Select A File");
                return;
            }
            if (ar.Count != 1)
            {
                Info("Select One Item Only");
                return;
            }
            if (((IBaseFolderItem)ar[0]).IsFolder)
            {
                Info("Only Select Files");
                return;
            }

            Forms.DlgWebLink dlg = new Forms.DlgWebLink();
            // The remote item's path is split into bucket and key, which is what the link dialog
            // is given.
            AmazonFileSystem.BucketAndKeyName bkn = new AmazonFileSystem.BucketAndKeyName(((IBaseFolderItem)ar[0]).Path);
            dlg.Bucket = bkn.BucketName;
            dlg.Key = bkn.KeyName;
            dlg.ExpiresDate = expiresDate;
            dlg.ExpiresTime = expiresTime;
            dlg.DateOverMinutes = dateOverMinutes;
            dlg.TimeUpDown = timeUpDown;
            dlg.UseSSL = useSSL;
            dlg.ShowDialog();
            expiresDate = dlg.ExpiresDate;
            expiresTime = dlg.ExpiresTime;
            dateOverMinutes = dlg.DateOverMinutes;
            timeUpDown = dlg.TimeUpDown;
            useSSL = dlg.UseSSL;
        }

        /// <summary>
        /// buck may be empty when nothing was selected. The bucket list is the name of every item
        /// in the current listing, which are buckets because the caller only runs at the root
        /// level.
        /// </summary>
        private void CallCloudFront(string buck)
        {
            ArrayList ar = s3RemoteFileSystem.MySelectedItems;

            S3Transfer.FileSystems.Windows.CloudFront dlg = new S3Transfer.FileSystems.Windows.CloudFront();

            dlg.Bucket = buck;
            List<string> bucks = new List<string>();
            foreach(IBaseFolderItem item in s3RemoteFileSystem.ArrFolderItems)
            {
                bucks.Add(item.Name);
            }
            dlg.Buckets = bucks;
            dlg.ShowDialog();
        }

        private void cloudFrontToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // "/$/" is the root path above all buckets, so at this level each listed item is a
            // bucket and its name can be passed as a bucket name.
            if(this.s3RemoteFileSystem.ParentFolderItem.Path != "/$/")
            {
                Info("Only Operates at Bucket Level");
                return;
            }

            ArrayList ar = this.s3RemoteFileSystem.MySelectedItems;

            if(ar.Count == 0)
            {
                // With no selection the dialog opens with an empty bucket instead of refusing.
                CallCloudFront("");
                return;
            }

            if (ar.Count > 1)
            {
                Info("Select One Item Only");
                return;
            }

            // Only the bucket part of the selected item's path is used.
            AmazonFileSystem.BucketAndKeyName bkn = new AmazonFileSystem.BucketAndKeyName(((IBaseFolderItem)ar[0]).Path);
            CallCloudFront(bkn.BucketName);
        }

        /// <summary>
        /// Needs a successful InitOpWithCheck and exactly one selected file. It issues the normal
        /// remote-to-local download and only then sets Options.SplitDownload.
        /// </summary>
        private void rangeButton_Click(object sender, EventArgs e)
        {
            if(!this.InitOpWithCheck())
            {
                return;
            }
            ArrayList ar = s3RemoteFileSystem.MySelectedItems;

            if (ar.Count == 0)
            {
                Info("Select Something");
                return;
            }
            if (ar.Count > 1)
            {
                Info("Select One Item Only");
                return;
            }

            if (((IBaseFolderItem)ar[0]).IsFolder)
            {
                Info("Only Select a file - not a folder or bucket");
                return;
            } 
            
            RemoteToLocal_Click(sender,e);
            Options.SplitDownload = true;
        }

        /// <summary>
        /// After the guard and a non-empty selection, the status dialog is loaded for OpSearch. The
        /// selection and both file systems are then packed into a ContextPWS and queued to the
        /// central thread. The search itself runs asynchronously, and this handler returns at once.
        /// </summary>
        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(!this.InitOpWithCheck())
            {
                return;
            }
            ArrayList ar = s3RemoteFileSystem.MySelectedItems;

            if (ar.Count == 0)
            {
                Info("Select Something to Search");
                return;
            }

            // The status dialog is loaded before the request is queued, so it exists when the
            // central thread starts reporting.
            TransferStatus_Load(Operations.OpSearch);
            s3RemoteFileSystem.DisableControl = false;
            ContextPWS cpws = new ContextPWS(Operations.OpSearch, ar, localFileSystem, s3RemoteFileSystem, this);
            CentralCommMsg msg = new CentralCommMsg(CMType.GuiRequestsOperation, cpws);
            ThreadCentral.QueueMC.Produce(msg);
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            this.searchToolStripMenuItem_Click(sender,e);
        }

        /// <summary>
        /// Unlike the other actions it uses InitOpNoCheck, and it asks for confirmation above 10
        /// selected items. Folders are skipped. For each file it builds a query-string signed GET
        /// URL from the stored access key and secret, then opens it with Process.Start, which hands
        /// the URL to the shell's default handler.
        /// </summary>
        private void displayBtn_Click(object sender, EventArgs e)
        {
            int MaxToDisplay = 10;
            InitOpNoCheck();
            ArrayList ar = s3RemoteFileSystem.MySelectedItems;

            if (ar.Count > MaxToDisplay)
            {
                if (Util.MyMessageBox.Show("You have requested a large number (" + ar.Count.ToString() + ") of files to be displayed. Is this correct ?", "Display", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
            }

            BucketAndKeyName bkn;
            com.amazon.s3.QueryStringAuthGenerator qg;
            string preSigned;
            foreach (IBaseFolderItem item in ar)
            {
                if (item.IsFolder)
                {
                    continue;
                }
                bkn = new BucketAndKeyName(item.Path);
                // A new generator per file, using the SSL choice remembered from the web-link
                // dialog.
                qg = new com.amazon.s3.QueryStringAuthGenerator(Options.AwsAccessKeyId, Options.AwsSecretAccessKey, useSSL);
                qg.ExpiresIn = 120000;
                preSigned = qg.get(bkn.BucketName, bkn.KeyName, null);
                if (!String.IsNullOrEmpty(preSigned))
                {
                    // Exceptions from Process.Start are swallowed so one file that cannot be
                    // opened does not stop the rest of the loop.
                    try
                    {
                        System.Diagnostics.Process.Start(preSigned);
                    }
                    catch
                    {
                    }
                }
            }
        }

        #region Drag and Drop

        /// <summary>
        /// Accepts a drag only if it carries shell file paths and the source allows copying;
        /// anything else shows the no-drop cursor.
        /// </summary>
        private void s3RemoteFileListView_DragEnter(object sender, DragEventArgs e)
        {
            if (
                e.Data.GetDataPresent
                (DataFormats.FileDrop) &&
                ((e.AllowedEffect & DragDropEffects.Copy) != 0)
               )
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Turns dropped shell paths into IBaseFolderItems and uploads them with LocalToRemote.
        /// Each path is tested as a file first and then as a directory, and a path that is neither
        /// abandons the whole drop. Directories come from ShellFolder(path).FolderItem. Files are
        /// looked up by name among their parent ShellFolder's items. destFolder is taken from the
        /// first entry only.
        /// </summary>
        private void s3RemoteFileListView_DragDrop(object sender, DragEventArgs e)
        {
            string[] fileOrDirectories = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            e.Data.GetFormats(true);

            bool bDirectory = false;
            string destFolder = "";
            ArrayList farAR = new ArrayList();
            foreach (string fileOrDir in fileOrDirectories)
            {
                FileInfo f = new FileInfo(fileOrDir);
                DirectoryInfo d = new DirectoryInfo(fileOrDir);

                // FileInfo.Exists is false for a directory path, so checking the file first and
                // the directory second classifies each entry once.
                if (f.Exists)
                {
                    bDirectory = false;
                }
                else if (d.Exists)
                {
                    bDirectory = true;
                }
                else
                {
                    return;
                }
                IBaseFolderItem fSmallItem = null;
                IBaseFolder fbigItem = null;
                if (bDirectory)
                {
                    fbigItem = new ShellFolder(f.FullName);
                    // Only the first entry sets destFolder; later entries are assumed to share its
                    // parent.
                    if(String.IsNullOrEmpty(destFolder))
                    {
                        destFolder = PathBuilder.ParentOfFolder(fbigItem.Path);
                    }
                    fSmallItem = fbigItem.FolderItem;
                }
                else
                {
                    ShellFolder sf = new ShellFolder(PathBuilder.ParentOfFile(f.FullName));  
                    if (String.IsNullOrEmpty(destFolder))
                    {
                        destFolder = PathBuilder.ParentOfFile(f.FullName);
                    }
                    fSmallItem = sf.Items().Item(f.Name);
                }
                farAR.Add(fSmallItem);
            }
            // An empty drop list leaves destFolder empty, and nothing is uploaded.
            if (String.IsNullOrEmpty(destFolder))
            {
                return;
            }

            // JustDoIt is set before LocalToRemote here, as it is before the outgoing drag in
            // ItemDrag.
            Options.JustDoIt = true;
            LocalToRemote(farAR, destFolder);
            return;
        }

        /// <summary>
        /// Starts a drag out of the remote list. The data object offers a FileDrop list of
        /// temporary paths, plus the shell's "Preferred DropEffect" and "InShellDragLoop" formats.
        /// DoDragDrop blocks until the drag ends. While it runs the remote list refuses drops, and
        /// the local view shows the temp directory; afterwards the local view returns to the folder
        /// it showed before.
        /// </summary>
        private void s3RemoteFileListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (s3RemoteFileSystem.MySelectedItems.Count != 0)
            {
                this.dataObj = new S3Transfer.FileSystems.Windows.ShellDataObject(this,s3RemoteFileSystem.MySelectedItems);
                this.dataObj.SetDragLoopMode(true);
                this.dataObj.SetData(DataFormats.FileDrop, dataObj.TempFileList());
                this.dataObj.SetData("Preferred DropEffect", DragDropEffects.Move);
                this.dataObj.SetData("InShellDragLoop", 1);
                // Turned off so the list cannot accept its own drag; QueryContinueDrag turns it
                // back on when the drag is cancelled or dropped.
                this.s3RemoteFileSystem.AllowDrop = false;

                String currentFolder = this.localFileSystem.CurrentDir;
                this.LocalNewFolderView(Ut.GetTempPath());
                Options.JustDoIt = true;
                this.s3RemoteFileSystem.DoDragDrop(dataObj, DragDropEffects.Move);
                this.LocalNewFolderView(currentFolder);
                // Cleared after the blocking drag so DragOver no longer treats later drags as this
                // view's own.
                dataObj = null;
            }

        }

        /// <summary>
        /// Escape cancels the drag. A KeyState of 0, meaning no mouse button or modifier key is
        /// held, commits the drop after InShellDragLoop is cleared. Both endings re-enable drops on
        /// the remote list; any other state keeps the drag going.
        /// </summary>
        private void s3RemoteFileListView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                this.s3RemoteFileSystem.AllowDrop = true;
                return;
            }

            if (e.KeyState == 0)
            {
                this.dataObj.SetData("InShellDragLoop", 0);
                e.Action = DragAction.Drop;
                this.s3RemoteFileSystem.AllowDrop = true;
                return;
            }
            e.Action = DragAction.Continue;
        }

        /// <summary>
        /// Traced cases: no file data and no drag of its own gives None; file data from elsewhere
        /// while no drag of its own is running gives Copy. File data while this view's own drag is
        /// running gives None, so the list does not copy its items onto itself.
        /// </summary>
        private void s3RemoteFileListView_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent
                (DataFormats.FileDrop) &&
                dataObj == null)
                e.Effect = DragDropEffects.None;   // no files: nothing to upload
            else if (!e.Data.GetDataPresent
                (DataFormats.FileDrop) ||
                dataObj == null)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        #endregion

        #region Exit

        /// <summary>
        /// Close raises the form's normal closing events rather than ending the process directly.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private delegate void TransferClose();

        #endregion

        #region Test Routines

        private delegate void TestAction();
        private delegate void UpOne();

        /// <summary>
        /// Runs only when debug is set. It stores the two list-view callbacks for later use. With
        /// reason 0 it asks the central thread to start testing by queuing a TestActivate message,
        /// and with reason 1 it moves reason to 2.
        /// </summary>
        private void TestActivate(TestAddItem _ltestAddItem, TestAddItem _rtestAddItem)
        {
            if (!debug)
            {
                return;
            }
            ltestAddItem = _ltestAddItem;
            rtestAddItem = _rtestAddItem;
            if (reason == 0)
            {
                CentralCommMsg msg = new CentralCommMsg(CMType.TestActivate);
                ThreadCentral.QueueMC.Produce(msg);
            }
            else if (reason == 1)
            {
                reason = 2;
            }

        }


        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from builds without DEBUG. One call
        /// runs one stage: 0 empties the local download folder, 1 empties the remote upload folder,
        /// 2 uploads the local folder, and 3 synchronises them. A stage that starts an operation
        /// arms testTimerTick at 20 so TestTimer can drive it on. An empty folder skips straight to
        /// the next stage without the timer. A missing folder leaves the state unchanged.
        /// </summary>
        [Conditional("DEBUG")]
        void Tester(TestAddItem ltestAddItem, TestAddItem rtestAddItem)
        {
            if (!debug)
            {

                return;
            }

            String localdir = @"D:\AS3Test\Upload";
            String localdwnload = @"D:\AS3Test\Download";
            String remotedir = @"/$/s3testing/Upload/";
            IBaseFolder dwn = null;
            IBaseFolderItems dwnItems = null;
            IBaseFolder up = null;
            IBaseFolderItems upItems = null;
            List<int> indexesUp = new List<int>();
            List<int> indexesDown = new List<int>();
            string s1 = null;
            string s2 = null;
            switch (testState)
            {
                case 0:
                    #region Download

                    s1 = localdwnload;

                    if (!Directory.Exists(localdwnload))
                    {
                        return;
                    }

                    dwn = new ShellFolder(s1);

                    dwnItems = dwn.Items();

                    // Every index is passed, so the whole folder is the target.
                    for (int idown = 0; idown < dwnItems.Count; idown++)
                    {
                        indexesDown.Add(idown);
                    }

                    // Nothing to delete, so the stage is done at once; the next call to Tester
                    // starts stage 1.
                    if (dwnItems.Count == 0)
                    {
                        testState++;
                        return;
                    }


                    localFileSystem.Invoke(ltestAddItem, new object[] { dwn, dwnItems, indexesDown });
                    ArrayList localSelItems;


                    localSelItems = localFileSystem.MySelectedItems;
                    if (localSelItems.Count == 0)
                    {
                        Info("No Selected items found : " + dwn.Path);
                        return;
                    }

                    // The delete acts on whatever the callback left selected in the local list.
                    this.localDeleteBtn_Click(null, null);

                    testTimerTick = 20;

                    break;

                #endregion

                case 1:
                    #region Upload

                    s2 = remotedir;
                    up = new S3Folder(new BucketAndKeyName(s2));

                    upItems = up.Items();

                    for (int iup = 0; iup < upItems.Count; iup++)
                    {
                        indexesUp.Add(iup);
                    }

                    if (upItems.Count == 0)
                    {
                        testState++;
                        return;
                    }

                    // Same pattern as stage 0 but on the remote list, deleting keys through
                    // RemoteDeleteKey_Click.
                    s3RemoteFileSystem.Invoke(rtestAddItem, new object[] { up, upItems, indexesUp });
                    ArrayList remoteSelItems;

                    remoteSelItems = s3RemoteFileSystem.MySelectedItems;
                    if (remoteSelItems.Count == 0)
                    {
                        return;
                    }

                    this.RemoteDeleteKey_Click(null, null);
                    testTimerTick = 20;

                    break;

                #endregion

                case 2:
                    #region Upload and Download

                    s1 = localdir;

                    if (!Directory.Exists(s1))
                    {
                        Info("Directory does not exist : " + s1);
                        return;
                    }

                    dwn = new ShellFolder(s1);

                    dwnItems = dwn.Items();

                    for (int idown = 0; idown < dwnItems.Count; idown++)
                    {
                        indexesDown.Add(idown);
                    }

                    // The first call targets the local folder's items. The second passes the
                    // remote destination folder with null items and indexes, and
                    // LocalToRemote_Click then uploads the local selection.
                    localFileSystem.Invoke(ltestAddItem, new object[] { dwn, dwnItems, indexesDown });
                    s2 = remotedir;
                    up = new S3Folder(new BucketAndKeyName(s2));
                    localFileSystem.Invoke(ltestAddItem, new object[] { up, null, null });
                    ArrayList localselItems;
                    localselItems = localFileSystem.MySelectedItems;
                    if (localselItems.Count == 0)
                    {
                        Info("No Selected items found : " + dwn.Path);
                        return;
                    }

                    this.LocalToRemote_Click(null, null);

                    testTimerTick = 20;
                    break;
                #endregion

                case 3:
                    #region Synch up and down
                    s1 = localdir;

                    if (!Directory.Exists(s1))
                    {
                        Info("Directory does not exist : " + s1);
                        return;
                    }

                    dwn = new ShellFolder(s1);
                    // The sync selects the folder itself, so the listing is taken from its parent
                    // and the folder is found among the parent's entries.
                    IBaseFolder parentdwn = dwn.ParentFolder;
                    dwnItems = parentdwn.Items();

                    int count = 0;
                    // count advances only for folders, so the stored index is the position among
                    // folder entries. For example, with entries file a, folder X and folder
                    // Upload, Upload gets index 1.
                    foreach (IBaseFolderItem item in dwnItems)
                    {
                        if (item.IsFolder)
                        {
                            string ss1 = item.Path;
                            // Shell folder paths carry a trailing backslash, so one is appended
                            // before comparing.
                            if (item.Path == s1 + @"\")
                            {
                                indexesDown.Add(count);
                            }
                            count++;
                        }
                    }

                    localFileSystem.Invoke(ltestAddItem, new object[] { parentdwn, dwnItems, indexesDown });


                    s2 = remotedir;
                    up = new S3Folder(new BucketAndKeyName(s2));
                    IBaseFolder parentup = up.ParentFolder;
                    upItems = parentup.Items();

                    count = 0;
                    foreach (IBaseFolderItem item in upItems)
                    {
                        if (item.IsFolder)
                        {
                            string ss2 = item.Path;
                            // The remote path is compared as given, since remotedir already ends
                            // with a slash.
                            if (item.Path == s2)
                            {
                                indexesUp.Add(count);
                            }
                            count++;
                        }
                    }

                    s3RemoteFileSystem.Invoke(rtestAddItem, new object[] { parentup, upItems, indexesUp });
                    ArrayList local;
                    local = s3RemoteFileSystem.MySelectedItems;
                    if (local.Count == 0)
                    {
                        Info("No Selected items found : " + up.Path);
                        return;
                    }
                    // Synch_Click runs with the remote list's selection, which has just been
                    // checked to be non-empty.
                    this.Synch_Click(null, null);
                    testTimerTick = 20;

                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Called once per tick and a no-op unless a countdown is armed. When 20 ticks run out in
        /// sub-step 0, it invokes Tranny's continue action on Tranny's own thread if the dialog
        /// exists, then rearms 20 ticks. In sub-step 1 it moves to the next stage and resets the
        /// sub-step; stage 3 is never advanced. It does not call Tester, so the next stage must be
        /// started elsewhere.
        /// </summary>
        [Conditional("DEBUG")]
        void TestTimer()
        {
            if (testTimerTick > 0)
            {
                testTimerTick--;
                if (testTimerTick == 0)
                {
                    switch (testState)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:

                            switch (testubState)
                            {
                                case 0:

                                    if (Tranny != null)
                                    {
                                        TestAction ta = Tranny.continueButtonAction;
                                        Tranny.Invoke(ta);
                                    }

                                    testTimerTick = 20;
                                    testubState++;
                                    break;

                                // After this sub-step testTimerTick stays 0, so nothing more
                                // happens until Tester arms it again.
                                case 1:

                                    if (testState != 3)
                                    {
                                        testState++;
                                        testubState = 0;
                                    }
                                    break;

                                default:
                                    break;
                            }
                            break;

                        default:
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Returns to stage 0 and stops any pending countdown; testubState keeps its value.
        /// </summary>
        [Conditional("DEBUG")]
        void TestReset()
        {
            testState = 0;
            testTimerTick = 0;
        }

        /// <summary>
        /// Being Conditional("DEBUG"), the message appears only in builds that define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        void TestResetInfo(string inf)
        {
            Info(inf);
        }

        #endregion
    }
}
