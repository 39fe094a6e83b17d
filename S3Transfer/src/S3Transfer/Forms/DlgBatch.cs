/*
 * A modal dialog that shows the recorded batches (Util.Ut.Batches, read from the database by the
 * caller just before) and the steps of the chosen one in the order they run. The caller sets Key
 * to the batch to show first; picking another name shows its steps, and on OK Key gives the name
 * chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BatchSpace;
using Util;

namespace S3Transfer.Forms {
    public class DlgBatch : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgBatch() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public String Key {
            get {
                return key;
            }
            set {
                key = value;
            }
        }

        /// <summary>
        /// Lists the batch names and selects Key, which fills the steps.
        /// </summary>
        private void Batch_Load( object sender, EventArgs e ) {
            batchListBox.Items.Clear();
            foreach( string name in Ut.Batches.BatchArr.Keys )
                batchListBox.Items.Add( name );
            int index = string.IsNullOrEmpty( key ) ? -1 : batchListBox.Items.IndexOf( key );
            if( index >= 0 )
                batchListBox.SelectedIndex = index;
            else
                fillSteps( null );
        }

        private void batchListBox_SelectedIndexChanged( object sender, EventArgs e ) {
            fillSteps( (string)batchListBox.SelectedItem );
        }

        private void fillSteps( string name ) {
            stepsListView.BeginUpdate();
            stepsListView.Items.Clear();
            List<Batch> steps;
            if( name != null && Ut.Batches.BatchArr.TryGetValue( name, out steps ) ) {
                int step = 1;
                foreach( Batch b in steps ) {
                    ListViewItem lvi = new ListViewItem( ( step++ ).ToString() );
                    lvi.SubItems.Add( b.operation );
                    lvi.SubItems.Add( b.srcFolder );
                    lvi.SubItems.Add( b.srcFile );
                    lvi.SubItems.Add( b.dstFolder );
                    lvi.SubItems.Add( b.dstFile );
                    stepsListView.Items.Add( lvi );
                }
            }
            stepsListView.EndUpdate();
        }

        private void okBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing with OK, by the button or otherwise, makes the selected batch the Key.
        /// </summary>
        private void Batch_FormClosing( object sender, FormClosingEventArgs e ) {
            if( DialogResult == DialogResult.OK && batchListBox.SelectedItem != null )
                key = (string)batchListBox.SelectedItem;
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
            this.batchListBox = new System.Windows.Forms.ListBox();
            this.stepsListView = new System.Windows.Forms.ListView();
            this.stepColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.operationColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.srcFolderColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.srcFileColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.dstFolderColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.dstFileColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // batchListBox
            // 
            this.batchListBox.FormattingEnabled = true;
            this.batchListBox.Location = new System.Drawing.Point( 12, 12 );
            this.batchListBox.Name = "batchListBox";
            this.batchListBox.Size = new System.Drawing.Size( 140, 264 );
            this.batchListBox.TabIndex = 0;
            this.batchListBox.SelectedIndexChanged += new System.EventHandler( this.batchListBox_SelectedIndexChanged );
            // 
            // stepsListView
            // 
            this.stepsListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.stepColumnHeader,
            this.operationColumnHeader,
            this.srcFolderColumnHeader,
            this.srcFileColumnHeader,
            this.dstFolderColumnHeader,
            this.dstFileColumnHeader} );
            this.stepsListView.FullRowSelect = true;
            this.stepsListView.Location = new System.Drawing.Point( 162, 12 );
            this.stepsListView.Name = "stepsListView";
            this.stepsListView.Size = new System.Drawing.Size( 610, 264 );
            this.stepsListView.TabIndex = 1;
            this.stepsListView.UseCompatibleStateImageBehavior = false;
            this.stepsListView.View = System.Windows.Forms.View.Details;
            // 
            // stepColumnHeader
            // 
            this.stepColumnHeader.Text = "Step";
            this.stepColumnHeader.Width = 40;
            // 
            // operationColumnHeader
            // 
            this.operationColumnHeader.Text = "Operation";
            this.operationColumnHeader.Width = 90;
            // 
            // srcFolderColumnHeader
            // 
            this.srcFolderColumnHeader.Text = "Source Folder";
            this.srcFolderColumnHeader.Width = 170;
            // 
            // srcFileColumnHeader
            // 
            this.srcFileColumnHeader.Text = "Source File";
            this.srcFileColumnHeader.Width = 70;
            // 
            // dstFolderColumnHeader
            // 
            this.dstFolderColumnHeader.Text = "Destination Folder";
            this.dstFolderColumnHeader.Width = 170;
            // 
            // dstFileColumnHeader
            // 
            this.dstFileColumnHeader.Text = "Destination File";
            this.dstFileColumnHeader.Width = 70;
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point( 616, 288 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point( 697, 288 );
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size( 75, 23 );
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler( this.cancelBtn_Click );
            // 
            // DlgBatch
            // 
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 784, 323 );
            this.Controls.Add( this.batchListBox );
            this.Controls.Add( this.stepsListView );
            this.Controls.Add( this.okBtn );
            this.Controls.Add( this.cancelBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgBatch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Batches";
            this.Load += new System.EventHandler( this.Batch_Load );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.Batch_FormClosing );
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.ListBox batchListBox;
        private System.Windows.Forms.ListView stepsListView;
        private System.Windows.Forms.ColumnHeader stepColumnHeader;
        private System.Windows.Forms.ColumnHeader operationColumnHeader;
        private System.Windows.Forms.ColumnHeader srcFolderColumnHeader;
        private System.Windows.Forms.ColumnHeader srcFileColumnHeader;
        private System.Windows.Forms.ColumnHeader dstFolderColumnHeader;
        private System.Windows.Forms.ColumnHeader dstFileColumnHeader;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;

        /// <summary>
        /// Backing field for Key.
        /// </summary>
        String key;
    }
}
