/*
 * Shows what is known about a stopped segmented download before it is resumed: its status, the
 * remote file, the local folder it goes to, the partial temporary file, how far that file is
 * complete and the full size. The caller fills the properties; only Status is set when recovery is
 * not possible. OK (Recover) returns DialogResult.OK to start the recovery, Cancel
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace S3Transfer.Forms
{
    public class DlgRecover : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgRecover()
        {
            InitializeComponent();
        }

        public string Status
        {
            get { return statusTextBox.Text; }
            set { statusTextBox.Text = value; }
        }

        public string RemoteFile
        {
            get { return remoteFileTextBox.Text; }
            set { remoteFileTextBox.Text = value; }
        }

        public string LocalFolder
        {
            get { return localFolderTextBox.Text; }
            set { localFolderTextBox.Text = value; }
        }

        public string TempFile
        {
            get { return tempFileTextBox.Text; }
            set { tempFileTextBox.Text = value; }
        }

        public string TempComplete
        {
            get { return tempCompleteTextBox.Text; }
            set { tempCompleteTextBox.Text = value; }
        }

        public string TempSize
        {
            get { return tempSizeTextBox.Text; }
            set { tempSizeTextBox.Text = value; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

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

        /// <summary>
        /// One caption and one read-only text box per row.
        /// </summary>
        private TextBox AddRow(string caption, int row)
        {
            int y = 12 + row * 28;
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(12, y + 3);
            label.Text = caption;
            TextBox box = new TextBox();
            box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            box.Location = new System.Drawing.Point(130, y);
            box.ReadOnly = true;
            box.Size = new System.Drawing.Size(370, 20);
            box.TabIndex = row;
            this.Controls.Add(label);
            this.Controls.Add(box);
            return box;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.statusTextBox = AddRow("Status", 0);
            this.remoteFileTextBox = AddRow("Remote File", 1);
            this.localFolderTextBox = AddRow("Local Folder", 2);
            this.tempFileTextBox = AddRow("Temporary File", 3);
            this.tempCompleteTextBox = AddRow("Complete up to (bytes)", 4);
            this.tempSizeTextBox = AddRow("Full Size (bytes)", 5);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(344, 186);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "Recover";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(425, 186);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // DlgRecover
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 221);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.Name = "DlgRecover";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Recover Download";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox statusTextBox;
        private System.Windows.Forms.TextBox remoteFileTextBox;
        private System.Windows.Forms.TextBox localFolderTextBox;
        private System.Windows.Forms.TextBox tempFileTextBox;
        private System.Windows.Forms.TextBox tempCompleteTextBox;
        private System.Windows.Forms.TextBox tempSizeTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
