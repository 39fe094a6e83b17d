/*
 * A modal dialog for the S3 to S3 operations: it shows the source the caller set (bucket, folder
 * and file, read only) and lets the user choose the destination bucket, folder and file. The type
 * given to the constructor names the operation as the caller numbers them: 0 copy, 1 move,
 * 2 rename, 3 synchronise. A rename keeps bucket and folder and only lets the file name change.
 * FolderMkr(true) says the source is a folder or a selection of several items, which keep their
 * own names, so the destination file is left empty and cannot be typed. Folders are given as keys
 * inside the bucket, "dir/sub/" with a closing slash, or "" for the top of the bucket; on OK the
 * typed destination folder is brought into that form.
 */
using System;
using System.Windows.Forms;
using Util;

namespace S3Transfer.Forms {
    public class DlgSourceDestination : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgSourceDestination( int type ) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            switch( type ) {
            case 0 :
                this.Text = "Copy";
                break;
            case 1 :
                this.Text = "Move";
                break;
            case 2 :
                this.Text = "Rename";
                break;
            case 3 :
                this.Text = "Synchronise";
                break;
            }

            // The buckets known so far, as the remote pane listed them
            try {
                foreach( string bucket in Ut.BucketInfo.Keys )
                    destBucketComboBox.Items.Add( bucket );
            }
            catch( InvalidOperationException ) {
            }

            if( type == 2 ) {
                destBucketComboBox.Enabled = false;
                destFolderTextBox.ReadOnly = true;
            }
        }

        public String SourceBucket {
            get {
                return srcBucketTextBox.Text;
            }
            set {
                srcBucketTextBox.Text = value;
            }
        }

        public String SourceFolder {
            get {
                return srcFolderTextBox.Text;
            }
            set {
                srcFolderTextBox.Text = value;
            }
        }

        public String SourceFile {
            get {
                return srcFileTextBox.Text;
            }
            set {
                srcFileTextBox.Text = value;
            }
        }

        public String DestinationBucket {
            get {
                return destBucketComboBox.Text.Trim();
            }
            set {
                destBucketComboBox.Text = value;
            }
        }

        public String DestinationFolder {
            get {
                return destFolderTextBox.Text;
            }
            set {
                destFolderTextBox.Text = value;
            }
        }

        public String DestinationFile {
            get {
                return destFileTextBox.Text;
            }
        }

        /// <summary>
        /// true when the source is a folder or several items: the destination file is then not
        /// used and is cleared and locked.
        /// </summary>
        public void FolderMkr( bool folder ) {
            folderMkr = folder;
            destFileTextBox.Enabled = ! folder;
            if( folder )
                destFileTextBox.Text = "";
        }

        /// <summary>
        /// A single file starts with its own name as destination file, so that only what the user
        /// changes differs from the source.
        /// </summary>
        private void SourceDestination_Load( object sender, EventArgs e ) {
            if( ! folderMkr && destFileTextBox.Text.Length == 0 )
                destFileTextBox.Text = SourceFile;
        }

        private void okBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing with OK, by the button or otherwise, brings the destination folder into the key
        /// form: forward slashes, no leading slash and a closing slash unless it is the top of the
        /// bucket.
        /// </summary>
        private void SourceDestination_FormClosing( object sender, FormClosingEventArgs e ) {
            if( DialogResult != DialogResult.OK )
                return;
            string folder = destFolderTextBox.Text.Trim().Replace( '\\', '/' ).TrimStart( '/' );
            if( folder.Length != 0 && ! folder.EndsWith( "/" ) )
                folder += "/";
            destFolderTextBox.Text = folder;
            destFileTextBox.Text = destFileTextBox.Text.Trim();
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
            this.srcGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.srcBucketTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.srcFolderTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.srcFileTextBox = new System.Windows.Forms.TextBox();
            this.destGroupBox = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.destBucketComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.destFolderTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.destFileTextBox = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.srcGroupBox.SuspendLayout();
            this.destGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // srcGroupBox
            // 
            this.srcGroupBox.Controls.Add( this.label1 );
            this.srcGroupBox.Controls.Add( this.srcBucketTextBox );
            this.srcGroupBox.Controls.Add( this.label2 );
            this.srcGroupBox.Controls.Add( this.srcFolderTextBox );
            this.srcGroupBox.Controls.Add( this.label3 );
            this.srcGroupBox.Controls.Add( this.srcFileTextBox );
            this.srcGroupBox.Location = new System.Drawing.Point( 12, 12 );
            this.srcGroupBox.Name = "srcGroupBox";
            this.srcGroupBox.Size = new System.Drawing.Size( 400, 105 );
            this.srcGroupBox.TabIndex = 0;
            this.srcGroupBox.TabStop = false;
            this.srcGroupBox.Text = "Source";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 10, 22 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 41, 13 );
            this.label1.TabIndex = 0;
            this.label1.Text = "Bucket";
            // 
            // srcBucketTextBox
            // 
            this.srcBucketTextBox.Location = new System.Drawing.Point( 70, 19 );
            this.srcBucketTextBox.Name = "srcBucketTextBox";
            this.srcBucketTextBox.ReadOnly = true;
            this.srcBucketTextBox.Size = new System.Drawing.Size( 316, 20 );
            this.srcBucketTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 10, 48 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 36, 13 );
            this.label2.TabIndex = 2;
            this.label2.Text = "Folder";
            // 
            // srcFolderTextBox
            // 
            this.srcFolderTextBox.Location = new System.Drawing.Point( 70, 45 );
            this.srcFolderTextBox.Name = "srcFolderTextBox";
            this.srcFolderTextBox.ReadOnly = true;
            this.srcFolderTextBox.Size = new System.Drawing.Size( 316, 20 );
            this.srcFolderTextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 10, 74 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 23, 13 );
            this.label3.TabIndex = 4;
            this.label3.Text = "File";
            // 
            // srcFileTextBox
            // 
            this.srcFileTextBox.Location = new System.Drawing.Point( 70, 71 );
            this.srcFileTextBox.Name = "srcFileTextBox";
            this.srcFileTextBox.ReadOnly = true;
            this.srcFileTextBox.Size = new System.Drawing.Size( 316, 20 );
            this.srcFileTextBox.TabIndex = 5;
            // 
            // destGroupBox
            // 
            this.destGroupBox.Controls.Add( this.label4 );
            this.destGroupBox.Controls.Add( this.destBucketComboBox );
            this.destGroupBox.Controls.Add( this.label5 );
            this.destGroupBox.Controls.Add( this.destFolderTextBox );
            this.destGroupBox.Controls.Add( this.label6 );
            this.destGroupBox.Controls.Add( this.destFileTextBox );
            this.destGroupBox.Location = new System.Drawing.Point( 12, 127 );
            this.destGroupBox.Name = "destGroupBox";
            this.destGroupBox.Size = new System.Drawing.Size( 400, 105 );
            this.destGroupBox.TabIndex = 1;
            this.destGroupBox.TabStop = false;
            this.destGroupBox.Text = "Destination";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 10, 22 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 41, 13 );
            this.label4.TabIndex = 0;
            this.label4.Text = "Bucket";
            // 
            // destBucketComboBox
            // 
            this.destBucketComboBox.FormattingEnabled = true;
            this.destBucketComboBox.Location = new System.Drawing.Point( 70, 19 );
            this.destBucketComboBox.Name = "destBucketComboBox";
            this.destBucketComboBox.Size = new System.Drawing.Size( 316, 21 );
            this.destBucketComboBox.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 10, 48 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 36, 13 );
            this.label5.TabIndex = 2;
            this.label5.Text = "Folder";
            // 
            // destFolderTextBox
            // 
            this.destFolderTextBox.Location = new System.Drawing.Point( 70, 45 );
            this.destFolderTextBox.Name = "destFolderTextBox";
            this.destFolderTextBox.Size = new System.Drawing.Size( 316, 20 );
            this.destFolderTextBox.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 10, 74 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 23, 13 );
            this.label6.TabIndex = 4;
            this.label6.Text = "File";
            // 
            // destFileTextBox
            // 
            this.destFileTextBox.Location = new System.Drawing.Point( 70, 71 );
            this.destFileTextBox.Name = "destFileTextBox";
            this.destFileTextBox.Size = new System.Drawing.Size( 316, 20 );
            this.destFileTextBox.TabIndex = 5;
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point( 256, 244 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point( 337, 244 );
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size( 75, 23 );
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler( this.cancelBtn_Click );
            // 
            // DlgSourceDestination
            // 
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 424, 279 );
            this.Controls.Add( this.srcGroupBox );
            this.Controls.Add( this.destGroupBox );
            this.Controls.Add( this.okBtn );
            this.Controls.Add( this.cancelBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSourceDestination";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Source Destination";
            this.Load += new System.EventHandler( this.SourceDestination_Load );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.SourceDestination_FormClosing );
            this.srcGroupBox.ResumeLayout( false );
            this.srcGroupBox.PerformLayout();
            this.destGroupBox.ResumeLayout( false );
            this.destGroupBox.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox srcGroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox srcBucketTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox srcFolderTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox srcFileTextBox;
        private System.Windows.Forms.GroupBox destGroupBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox destBucketComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox destFolderTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox destFileTextBox;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;

        /// <summary>
        /// What FolderMkr was told.
        /// </summary>
        bool folderMkr;
    }
}
