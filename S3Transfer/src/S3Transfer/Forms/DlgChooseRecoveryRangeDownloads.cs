/*
 * Lets the user pick which stopped segmented download to resume. SetList fills the list with the
 * folders under the program's temp folder (one per segmented download, holding its splits file and
 * partial file) and selects the first; GetFolder returns the chosen folder, or "" when none is
 * chosen. A double-click chooses and closes like OK.
 */
using System;
using System.Windows.Forms;

namespace S3Transfer.Forms
{
    public class DlgChooseRecoveryRangeDownloads : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgChooseRecoveryRangeDownloads()
        {
            InitializeComponent();
        }

        public void SetList(string[] folders)
        {
            folderListBox.Items.Clear();
            foreach (string folder in folders)
            {
                folderListBox.Items.Add(folder);
            }
            if (folderListBox.Items.Count > 0)
            {
                folderListBox.SelectedIndex = 0;
            }
        }

        public string GetFolder()
        {
            if (folderListBox.SelectedItem == null)
            {
                return "";
            }
            return (string)folderListBox.SelectedItem;
        }

        private void folderListBox_DoubleClick(object sender, EventArgs e)
        {
            if (folderListBox.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
            }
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.promptLabel = new System.Windows.Forms.Label();
            this.folderListBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // promptLabel
            // 
            this.promptLabel.AutoSize = true;
            this.promptLabel.Location = new System.Drawing.Point(12, 9);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(250, 13);
            this.promptLabel.TabIndex = 0;
            this.promptLabel.Text = "Choose the segmented download to recover";
            // 
            // folderListBox
            // 
            this.folderListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.folderListBox.HorizontalScrollbar = true;
            this.folderListBox.Location = new System.Drawing.Point(12, 28);
            this.folderListBox.Name = "folderListBox";
            this.folderListBox.Size = new System.Drawing.Size(440, 160);
            this.folderListBox.TabIndex = 1;
            this.folderListBox.DoubleClick += new System.EventHandler(this.folderListBox_DoubleClick);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(296, 198);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(377, 198);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // DlgChooseRecoveryRangeDownloads
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 233);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.folderListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.Name = "DlgChooseRecoveryRangeDownloads";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Recover a Segmented Download";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label promptLabel;
        private System.Windows.Forms.ListBox folderListBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
