/*
 * The transfer window: first the preview of a previewed operation, then its progress. The main form
 * opens it (TransferStatus_Load) before it asks ThreadCentral for the operation; the other threads
 * then call it, always through Invoke:
 *   AddTreeNode   ProduceWorkSchedule hands over the folders of the proposed work as a tree of
 *                 ThreeStateTreeNodes (Tag = the folder's path); the root's children are shown, the
 *                 folders listed as not required are left out.
 *   ListFinished ThreadCentral hands over the orders of the produced work sheet and the event its
 *                 requester waits on (a batch, or ProduceWorkSchedule waiting for folder details);
 *                 the orders are listed, each checked unless it lies in an unchecked folder, and
 *                 Continue is enabled. Work sheets of OpSynchFolderFill orders only gather folder
 *                 details while the list is produced, ProduceWorkSchedule waiting for them, so they
 *                 are sent on at once.
 *   Midway        a progress text while the list is produced.
 *   RemoveItem    an order completed successfully: its line (keyed by the order's From) goes.
 *   RetryFails    the work sheet ended with orders not done: they are listed for Retry or Close.
 *   TransferClose the main form closes the window once the work is over (bFinishedCleanly set).
 * Continue (continueButtonAction) posts CMType.WorkSheetEditted with the orders left checked, the
 * window's operation and the event; Abort posts CMType.Abort, and ThreadCentral closes the window
 * once everything has stopped; Pause posts CMType.CMTPause and Resume CMType.CMTContinue (which
 * commits the pending database work and lets ExecuteWorkSchedule go on). Close after failures
 * posts CMType.CMTWorkSheetCompletedDB with no orders and the event, so ThreadCentral finishes the
 * operation as if it had ended cleanly.
 * Closing the window by hand does what Abort (or Close) does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using ThreadMessagesSpace;
using ThreadCentralSpace;
using ExecuteWorkScheduleSpace;
using Util;

namespace S3Transfer.Forms
{
    public class TransferStatus : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set by the main form just before it closes the window, so the close is not taken as the
        /// user's abort.
        /// </summary>
        public bool bFinishedCleanly = false;

        Operations op;
        /// <summary>
        /// The event handed over with the produced work; it goes back with the edited work sheet.
        /// </summary>
        AutoResetEvent are;
        /// <summary>
        /// The work sheet RetryFails showed, until Retry or Close.
        /// </summary>
        WorkSheet failedWork;
        bool listReady;
        bool running;
        bool paused;
        bool aborting;
        /// <summary>
        /// True while this code changes check marks itself, so the check handlers leave them.
        /// </summary>
        bool inCheck;
        int ordersSent;

        public TransferStatus(AmazonS3Transfer ast, Operations op)
        {
            InitializeComponent();
            this.op = op;
            if (ast != null)
            {
                this.Owner = ast;
            }
            opLabel.Text = OpEnum.OpsString(op);
            statusLabel.Text = "Preparing the list of work...";
            continueButton.Enabled = false;
            pauseButton.Enabled = false;
            if (op == Operations.OpRecover)
            {
                // the main form sends the recovery straight to execution: there is no list
                StartRunning(0);
            }
        }

        #region Calls from the other threads

        public void AddTreeNode(ThreeStateTreeNode tn, List<string> dirNotRequired)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<ThreeStateTreeNode, List<string>>(AddTreeNode), tn, dirNotRequired);
                return;
            }
            if (tn == null)
            {
                return;
            }
            inCheck = true;
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            TreeNode[] children = new TreeNode[tn.Nodes.Count];
            tn.Nodes.CopyTo(children, 0);
            tn.Nodes.Clear();
            foreach (TreeNode child in children)
            {
                if (NotRequired(child, dirNotRequired))
                {
                    continue;
                }
                RemoveNotRequired(child, dirNotRequired);
                treeView.Nodes.Add(child);
            }
            foreach (TreeNode node in treeView.Nodes)
            {
                node.Expand();
            }
            treeView.EndUpdate();
            inCheck = false;
        }

        public void ListFinished(List<Order> work, AutoResetEvent ev)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<List<Order>, AutoResetEvent>(ListFinished), work, ev);
                return;
            }
            if (IsFolderFill(work))
            {
                statusLabel.Text = "Reading the folder details...";
                PostWorkSheet(new WorkSheet(Operations.OpSynchFolderFill, work, ev));
                return;
            }
            are = ev;
            FillList(work);
            listReady = true;
            continueButton.Enabled = true;
            statusLabel.Text = work.Count.ToString() + " items. Uncheck what is not wanted, then Continue.";
        }

        public void Midway(string key)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(Midway), key);
                return;
            }
            statusLabel.Text = key;
        }

        public void RemoveItem(string key)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(RemoveItem), key);
                return;
            }
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            int index = listView.Items.IndexOfKey(key);
            if (index >= 0)
            {
                listView.Items.RemoveAt(index);
            }
        }

        public void RetryFails(WorkSheet workSheet)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<WorkSheet>(RetryFails), workSheet);
                return;
            }
            failedWork = workSheet;
            running = false;
            paused = false;
            FillList(workSheet.workOrder);
            continueButton.Text = "Retry";
            continueButton.Enabled = true;
            pauseButton.Text = "Pause";
            pauseButton.Enabled = false;
            abortButton.Text = "Close";
            statusLabel.Text = workSheet.workOrder.Count.ToString() + " items were not done. Retry them, or Close.";
        }

        public void TransferClose()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(TransferClose));
                return;
            }
            progressTimer.Stop();
            Close();
        }

        #endregion

        #region Buttons

        public void continueButtonAction()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(continueButtonAction));
                return;
            }
            if (failedWork != null)
            {
                WorkSheet retry = new WorkSheet(failedWork.op, CheckedOrders(), failedWork.are);
                failedWork = null;
                continueButton.Text = "Continue";
                abortButton.Text = "Abort";
                StartRunning(retry.workOrder.Count);
                PostWorkSheet(retry);
                return;
            }
            if (!listReady || running)
            {
                return;
            }
            listReady = false;
            List<Order> work = CheckedOrders();
            StartRunning(work.Count);
            PostWorkSheet(new WorkSheet(op, work, are));
        }

        private void continueButton_Click(object sender, EventArgs e)
        {
            continueButtonAction();
        }

        private void pauseButton_Click(object sender, EventArgs e)
        {
            if (!running)
            {
                return;
            }
            if (!paused)
            {
                paused = true;
                pauseButton.Text = "Resume";
                statusLabel.Text = "Paused";
                ThreadCentral.QueueMC.Produce(new CentralCommMsg(CMType.CMTPause));
            }
            else
            {
                paused = false;
                pauseButton.Text = "Pause";
                statusLabel.Text = "Working...";
                ThreadCentral.QueueMC.Produce(new CentralCommMsg(CMType.CMTContinue));
            }
        }

        private void abortButton_Click(object sender, EventArgs e)
        {
            if (failedWork != null)
            {
                // Close: the failed orders are left; the operation ends as a clean one does
                WorkSheet done = new WorkSheet(failedWork.op, new List<Order>(), failedWork.are);
                failedWork = null;
                ClearList();
                continueButton.Text = "Continue";
                continueButton.Enabled = false;
                abortButton.Text = "Abort";
                statusLabel.Text = "Finishing...";
                ThreadCentral.QueueMC.Produce(new CentralCommMsg(CMType.CMTWorkSheetCompletedDB, done));
                return;
            }
            if (aborting)
            {
                return;
            }
            aborting = true;
            listReady = false;
            continueButton.Enabled = false;
            pauseButton.Enabled = false;
            abortButton.Enabled = false;
            statusLabel.Text = "Aborting...";
            ThreadCentral.QueueMC.Produce(new CentralCommMsg(CMType.Abort));
        }

        private void TransferStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bFinishedCleanly)
            {
                progressTimer.Stop();
                return;
            }
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // the work is stopped first; ThreadCentral closes the window afterwards
                e.Cancel = true;
                abortButton_Click(sender, e);
            }
        }

        #endregion

        #region Work list and tree

        private void StartRunning(int count)
        {
            running = true;
            paused = false;
            ordersSent = count;
            treeView.Enabled = false;
            // the orders left out are not done, so their lines go
            inCheck = true;
            for (int i = listView.Items.Count - 1; i >= 0; i--)
            {
                if (!listView.Items[i].Checked)
                {
                    listView.Items.RemoveAt(i);
                }
            }
            inCheck = false;
            continueButton.Enabled = false;
            pauseButton.Text = "Pause";
            pauseButton.Enabled = true;
            statusLabel.Text = "Working...";
            UpdateProgress();
            progressTimer.Start();
        }

        private static bool IsFolderFill(List<Order> work)
        {
            if (work == null || work.Count == 0)
            {
                return false;
            }
            foreach (Order o in work)
            {
                if (o.Op != Operations.OpSynchFolderFill)
                {
                    return false;
                }
            }
            return true;
        }

        private void PostWorkSheet(WorkSheet ws)
        {
            CentralCommMsg ccm = new CentralCommMsg(CMType.WorkSheetEditted, ws);
            ccm.status = true;
            ThreadCentral.QueueMC.Produce(ccm);
        }

        private void ClearList()
        {
            inCheck = true;
            listView.Items.Clear();
            inCheck = false;
        }

        private void FillList(List<Order> work)
        {
            List<string> uncheckedFolders = new List<string>();
            CollectUnchecked(treeView.Nodes, uncheckedFolders);

            inCheck = true;
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (Order o in work)
            {
                string from = o.From ?? "";
                ListViewItem it = new ListViewItem(from);
                it.Name = from;
                it.SubItems.Add(OpEnum.FHOpsString(o.Fop));
                it.SubItems.Add(o.BFolder ? "" : Ut.PrintSize(o.Size));
                it.SubItems.Add(o.DtDisplay.ToString());
                it.Tag = o;
                it.Checked = !InAnyFolder(from, uncheckedFolders);
                listView.Items.Add(it);
            }
            listView.EndUpdate();
            inCheck = false;
        }

        private List<Order> CheckedOrders()
        {
            List<Order> work = new List<Order>();
            foreach (ListViewItem it in listView.Items)
            {
                if (it.Checked)
                {
                    work.Add((Order)it.Tag);
                }
            }
            return work;
        }

        private static bool NotRequired(TreeNode node, List<string> dirNotRequired)
        {
            return dirNotRequired != null && dirNotRequired.Contains(node.Tag as string);
        }

        private static void RemoveNotRequired(TreeNode node, List<string> dirNotRequired)
        {
            if (dirNotRequired == null || dirNotRequired.Count == 0)
            {
                return;
            }
            for (int i = node.Nodes.Count - 1; i >= 0; i--)
            {
                if (NotRequired(node.Nodes[i], dirNotRequired))
                {
                    node.Nodes.RemoveAt(i);
                }
                else
                {
                    RemoveNotRequired(node.Nodes[i], dirNotRequired);
                }
            }
        }

        private static void CollectUnchecked(TreeNodeCollection nodes, List<string> folders)
        {
            foreach (TreeNode node in nodes)
            {
                if (!node.Checked)
                {
                    folders.Add(node.Tag as string);
                }
                else
                {
                    CollectUnchecked(node.Nodes, folders);
                }
            }
        }

        /// <summary>
        /// True when path is one of the folders or lies inside one; local and S3 paths use either
        /// slash.
        /// </summary>
        private static bool InAnyFolder(string path, List<string> folders)
        {
            foreach (string folder in folders)
            {
                if (InFolder(path, folder))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool InFolder(string path, string folder)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(path))
            {
                return false;
            }
            string f = folder.TrimEnd('/', '\\');
            if (f.Length == 0)
            {
                return false;
            }
            if (path.TrimEnd('/', '\\') == f)
            {
                return true;
            }
            return path.StartsWith(f + "/") || path.StartsWith(f + "\\");
        }

        /// <summary>
        /// A user's check change goes to the whole folder below; a checked folder checks the
        /// folders above it again. A checked folder with some folders below it left out is shown
        /// indeterminate. The lines of the orders in the folder follow the change.
        /// </summary>
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (inCheck)
            {
                return;
            }
            inCheck = true;
            try
            {
                TreeNode node = e.Node;
                SetSubTree(node.Nodes, node.Checked);
                if (node.Checked)
                {
                    for (TreeNode p = node.Parent; p != null; p = p.Parent)
                    {
                        p.Checked = true;
                    }
                }
                for (TreeNode p = node.Parent; p != null; p = p.Parent)
                {
                    ThreeStateTreeNode tp = p as ThreeStateTreeNode;
                    if (tp != null)
                    {
                        tp.ThreeStateChecked = !p.Checked ? ThreeState.Unchecked
                            : (AllChecked(p.Nodes) ? ThreeState.Checked : ThreeState.Indeterminate);
                    }
                }
                string folder = node.Tag as string;
                foreach (ListViewItem it in listView.Items)
                {
                    if (InFolder(it.Name, folder))
                    {
                        it.Checked = node.Checked;
                    }
                }
            }
            finally
            {
                inCheck = false;
            }
        }

        private static void SetSubTree(TreeNodeCollection nodes, bool check)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = check;
                SetSubTree(node.Nodes, check);
            }
        }

        private static bool AllChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (!node.Checked || !AllChecked(node.Nodes))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Lines can be unchecked only while the preview (or the list of failures) is shown.
        /// </summary>
        private void listView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (inCheck)
            {
                return;
            }
            if (!listReady && failedWork == null)
            {
                e.NewValue = e.CurrentValue;
            }
        }

        #endregion

        #region Progress

        private void progressTimer_Tick(object sender, EventArgs e)
        {
            UpdateProgress();
        }

        /// <summary>
        /// The bar counts the orders done (their lines removed) when there is a list, otherwise the
        /// bytes done of the total.
        /// </summary>
        private void UpdateProgress()
        {
            long total, current, files;
            lock (TransferStatusInfo.transferStatusLock)
            {
                total = TransferStatusInfo.TotalSumBytes;
                current = TransferStatusInfo.CurrentTotalBytes;
                files = TransferStatusInfo.NumberFiles;
            }
            int percent = 0;
            if (ordersSent > 0)
            {
                int done = Math.Max(0, ordersSent - listView.Items.Count);
                percent = (int)((long)done * 100 / ordersSent);
                countLabel.Text = done.ToString() + " of " + ordersSent.ToString() + " done";
            }
            else
            {
                if (total > 0)
                {
                    percent = (int)(Math.Min(current, total) * 100 / total);
                }
                countLabel.Text = files.ToString() + " files";
            }
            progressBar.Value = Math.Max(0, Math.Min(100, percent));
            bytesLabel.Text = Ut.PrintSize(current) + " of " + Ut.PrintSize(total);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.opLabel = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeView = new S3Transfer.Forms.ThreeStateThreeView();
            this.listView = new System.Windows.Forms.ListView();
            this.itemColumn = new System.Windows.Forms.ColumnHeader();
            this.operationColumn = new System.Windows.Forms.ColumnHeader();
            this.sizeColumn = new System.Windows.Forms.ColumnHeader();
            this.dateColumn = new System.Windows.Forms.ColumnHeader();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.countLabel = new System.Windows.Forms.Label();
            this.bytesLabel = new System.Windows.Forms.Label();
            this.continueButton = new System.Windows.Forms.Button();
            this.pauseButton = new System.Windows.Forms.Button();
            this.abortButton = new System.Windows.Forms.Button();
            this.progressTimer = new System.Windows.Forms.Timer(this.components);
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // opLabel
            // 
            this.opLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.opLabel.Name = "opLabel";
            this.opLabel.Padding = new System.Windows.Forms.Padding(6, 4, 6, 0);
            this.opLabel.Size = new System.Drawing.Size(680, 24);
            this.opLabel.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Size = new System.Drawing.Size(680, 352);
            this.splitContainer.SplitterDistance = 220;
            this.splitContainer.TabIndex = 1;
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            this.splitContainer.Panel2.Controls.Add(this.listView);
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.Name = "treeView";
            this.treeView.TabIndex = 0;
            this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            // 
            // listView
            // 
            this.listView.CheckBoxes = true;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.itemColumn,
            this.operationColumn,
            this.sizeColumn,
            this.dateColumn});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.Name = "listView";
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView_ItemCheck);
            // 
            // columns
            // 
            this.itemColumn.Text = "Item";
            this.itemColumn.Width = 220;
            this.operationColumn.Text = "Operation";
            this.operationColumn.Width = 100;
            this.sizeColumn.Text = "Size";
            this.sizeColumn.Width = 60;
            this.dateColumn.Text = "Date";
            this.dateColumn.Width = 110;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.statusLabel);
            this.bottomPanel.Controls.Add(this.progressBar);
            this.bottomPanel.Controls.Add(this.countLabel);
            this.bottomPanel.Controls.Add(this.bytesLabel);
            this.bottomPanel.Controls.Add(this.continueButton);
            this.bottomPanel.Controls.Add(this.pauseButton);
            this.bottomPanel.Controls.Add(this.abortButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(680, 84);
            this.bottomPanel.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLabel.Location = new System.Drawing.Point(8, 6);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(664, 18);
            this.statusLabel.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(8, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(664, 18);
            this.progressBar.TabIndex = 1;
            // 
            // countLabel
            // 
            this.countLabel.Location = new System.Drawing.Point(8, 54);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size(150, 18);
            this.countLabel.TabIndex = 2;
            // 
            // bytesLabel
            // 
            this.bytesLabel.Location = new System.Drawing.Point(160, 54);
            this.bytesLabel.Name = "bytesLabel";
            this.bytesLabel.Size = new System.Drawing.Size(200, 18);
            this.bytesLabel.TabIndex = 3;
            // 
            // continueButton
            // 
            this.continueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.continueButton.Location = new System.Drawing.Point(435, 52);
            this.continueButton.Name = "continueButton";
            this.continueButton.Size = new System.Drawing.Size(75, 23);
            this.continueButton.TabIndex = 4;
            this.continueButton.Text = "Continue";
            this.continueButton.UseVisualStyleBackColor = true;
            this.continueButton.Click += new System.EventHandler(this.continueButton_Click);
            // 
            // pauseButton
            // 
            this.pauseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pauseButton.Location = new System.Drawing.Point(516, 52);
            this.pauseButton.Name = "pauseButton";
            this.pauseButton.Size = new System.Drawing.Size(75, 23);
            this.pauseButton.TabIndex = 5;
            this.pauseButton.Text = "Pause";
            this.pauseButton.UseVisualStyleBackColor = true;
            this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
            // 
            // abortButton
            // 
            this.abortButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.abortButton.Location = new System.Drawing.Point(597, 52);
            this.abortButton.Name = "abortButton";
            this.abortButton.Size = new System.Drawing.Size(75, 23);
            this.abortButton.TabIndex = 6;
            this.abortButton.Text = "Abort";
            this.abortButton.UseVisualStyleBackColor = true;
            this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
            // 
            // progressTimer
            // 
            this.progressTimer.Interval = 500;
            this.progressTimer.Tick += new System.EventHandler(this.progressTimer_Tick);
            // 
            // TransferStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 460);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.opLabel);
            this.MinimizeBox = false;
            this.Name = "TransferStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Transfer Status";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TransferStatus_FormClosing);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label opLabel;
        private System.Windows.Forms.SplitContainer splitContainer;
        private S3Transfer.Forms.ThreeStateThreeView treeView;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader itemColumn;
        private System.Windows.Forms.ColumnHeader operationColumn;
        private System.Windows.Forms.ColumnHeader sizeColumn;
        private System.Windows.Forms.ColumnHeader dateColumn;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.Label bytesLabel;
        private System.Windows.Forms.Button continueButton;
        private System.Windows.Forms.Button pauseButton;
        private System.Windows.Forms.Button abortButton;
        private System.Windows.Forms.Timer progressTimer;
    }
}
