/*
 * The remote folder tree: a modal dialog showing the buckets and their folders as a tree, filled
 * a level at a time by Explorer_TreeView.FolderExplorer as nodes are expanded. The main form keeps
 * one instance; each time it clears FolderTreeView, sets Start to the folder its remote pane shows
 * and calls ShowDialog. The tree is then rebuilt from the root and opened down to Start. On OK the
 * caller reads FolderTreeView.SelectedNode, whose Tag holds the folder's path ("/$/" for the root).
 */
using System;
using System.Windows.Forms;
using Explorer_TreeView;

namespace S3Transfer.Forms {
    public class DlgFolderTree : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgFolderTree() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public TreeView FolderTreeView {
            get {
                return folderTreeView;
            }
        }

        public String Start {
            set {
                start = value;
            }
        }

        /// <summary>
        /// Mono destroys a modal dialog's window when ShowDialog ends, and the tree then gives
        /// back the node last set while it had no window (none, or one put back in an earlier
        /// showing) instead of its selected node, which the caller reads next; the node chosen
        /// in this showing is put back.
        /// </summary>
        public new DialogResult ShowDialog() {
            chosen = null;
            DialogResult dr = base.ShowDialog();
            if( chosen != null && chosen.TreeView == folderTreeView )
                folderTreeView.SelectedNode = chosen;
            return dr;
        }

        private void FolderTree_FormClosing( object sender, FormClosingEventArgs e ) {
            chosen = folderTreeView.SelectedNode;
        }

        /// <summary>
        /// Runs every time the dialog is shown, as the one instance is shown again and again:
        /// builds the root when the tree is empty, lists the buckets and opens the tree down to
        /// Start. A failed listing is reported and leaves what could be read.
        /// </summary>
        private void FolderTree_VisibleChanged( object sender, EventArgs e ) {
            if( ! Visible )
                return;
            Cursor = Cursors.WaitCursor;
            try {
                explorer.CreateTree( folderTreeView );
                TreeNode root = folderTreeView.Nodes[0];
                if( hasDummy( root ) )
                    explorer.EnumerateDirectory( root );
                root.Expand();
                folderTreeView.SelectedNode = root;
                if( ! string.IsNullOrEmpty( start ) )
                    explorer.ExpandTo( start );
            }
            catch( Exception ex ) {
                MessageBox.Show( ex.Message, "Folder Tree", MessageBoxButtons.OK );
            }
            finally {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A node not yet listed carries one empty child so that it shows a plus sign.
        /// </summary>
        private static bool hasDummy( TreeNode node ) {
            return node.Nodes.Count == 1 && node.Nodes[0].Text == "" && node.Nodes[0].Tag == null;
        }

        /// <summary>
        /// Lists a node's folders the first time it is opened.
        /// </summary>
        private void folderTreeView_BeforeExpand( object sender, TreeViewCancelEventArgs e ) {
            if( ! hasDummy( e.Node ) )
                return;
            Cursor = Cursors.WaitCursor;
            try {
                explorer.EnumerateDirectory( e.Node );
            }
            catch( Exception ex ) {
                e.Cancel = true;
                MessageBox.Show( ex.Message, "Folder Tree", MessageBoxButtons.OK );
            }
            finally {
                Cursor = Cursors.Default;
            }
        }

        private void folderTreeView_NodeMouseDoubleClick( object sender, TreeNodeMouseClickEventArgs e ) {
            folderTreeView.SelectedNode = e.Node;
            DialogResult = DialogResult.OK;
        }

        private void okBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
        }

        private void cancelBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if( components != null ) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.folderTreeView = new System.Windows.Forms.TreeView();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // folderTreeView
            // 
            this.folderTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.folderTreeView.HideSelection = false;
            this.folderTreeView.Location = new System.Drawing.Point( 12, 12 );
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.Size = new System.Drawing.Size( 320, 340 );
            this.folderTreeView.TabIndex = 0;
            this.folderTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler( this.folderTreeView_BeforeExpand );
            this.folderTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler( this.folderTreeView_NodeMouseDoubleClick );
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.Location = new System.Drawing.Point( 176, 362 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.Location = new System.Drawing.Point( 257, 362 );
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size( 75, 23 );
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler( this.cancelBtn_Click );
            // 
            // DlgFolderTree
            // 
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 344, 397 );
            this.Controls.Add( this.folderTreeView );
            this.Controls.Add( this.okBtn );
            this.Controls.Add( this.cancelBtn );
            this.Name = "DlgFolderTree";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remote Folders";
            this.VisibleChanged += new System.EventHandler( this.FolderTree_VisibleChanged );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.FolderTree_FormClosing );
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.TreeView folderTreeView;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;

        /// <summary>
        /// Backing field for Start, the node selected when the dialog closed, and the helper that
        /// fills the tree.
        /// </summary>
        String start;
        TreeNode chosen;
        FolderExplorer explorer = new FolderExplorer();
    }
}
