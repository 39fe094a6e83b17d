/*
 * The last check before a bucket and everything in it is deleted. It also sets how the bucket is
 * listed for the delete: FlatMode lists every key at once without folders, and BatchSize is the
 * number of keys gathered per listing pass in that mode (S3Folder stops a flat listing there), so
 * the batch size can only be changed while flat mode is checked. OK returns DialogResult.OK, Cancel
 * DialogResult.Cancel; the caller reads FlatMode and BatchSize afterwards.
 */
using System;
using System.Windows.Forms;

namespace S3Transfer.Forms
{
    public class DlgBucketDelete : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgBucketDelete()
        {
            InitializeComponent();
            batchSizeUpDown.Enabled = flatCheckBox.Checked;
        }

        public bool FlatMode
        {
            get { return flatCheckBox.Checked; }
            set { flatCheckBox.Checked = value; }
        }

        /// <summary>
        /// A value outside the box's range is brought to its nearest end.
        /// </summary>
        public Int64 BatchSize
        {
            get { return (Int64)batchSizeUpDown.Value; }
            set { batchSizeUpDown.Value = Math.Max(batchSizeUpDown.Minimum, Math.Min(batchSizeUpDown.Maximum, value)); }
        }

        private void flatCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            batchSizeUpDown.Enabled = flatCheckBox.Checked;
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
            this.warningLabel = new System.Windows.Forms.Label();
            this.flatCheckBox = new System.Windows.Forms.CheckBox();
            this.batchSizeLabel = new System.Windows.Forms.Label();
            this.batchSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.batchSizeUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // warningLabel
            // 
            this.warningLabel.Location = new System.Drawing.Point(12, 12);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(340, 44);
            this.warningLabel.TabIndex = 0;
            this.warningLabel.Text = "The bucket and all the files and folders in it will be deleted from Amazon S3. Do you wish to continue?";
            // 
            // flatCheckBox
            // 
            this.flatCheckBox.AutoSize = true;
            this.flatCheckBox.Location = new System.Drawing.Point(15, 64);
            this.flatCheckBox.Name = "flatCheckBox";
            this.flatCheckBox.Size = new System.Drawing.Size(260, 17);
            this.flatCheckBox.TabIndex = 1;
            this.flatCheckBox.Text = "Flat mode: list all keys at once, without folders";
            this.flatCheckBox.UseVisualStyleBackColor = true;
            this.flatCheckBox.CheckedChanged += new System.EventHandler(this.flatCheckBox_CheckedChanged);
            // 
            // batchSizeLabel
            // 
            this.batchSizeLabel.AutoSize = true;
            this.batchSizeLabel.Location = new System.Drawing.Point(12, 94);
            this.batchSizeLabel.Name = "batchSizeLabel";
            this.batchSizeLabel.Size = new System.Drawing.Size(140, 13);
            this.batchSizeLabel.TabIndex = 2;
            this.batchSizeLabel.Text = "Batch size (keys per listing)";
            // 
            // batchSizeUpDown
            // 
            this.batchSizeUpDown.Increment = new decimal(1000);
            this.batchSizeUpDown.Location = new System.Drawing.Point(180, 92);
            this.batchSizeUpDown.Maximum = new decimal(Int64.MaxValue);
            this.batchSizeUpDown.Minimum = new decimal(1);
            this.batchSizeUpDown.Name = "batchSizeUpDown";
            this.batchSizeUpDown.Size = new System.Drawing.Size(120, 20);
            this.batchSizeUpDown.TabIndex = 3;
            this.batchSizeUpDown.Value = new decimal(40000);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(88, 128);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(200, 128);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // DlgBucketDelete
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 163);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.flatCheckBox);
            this.Controls.Add(this.batchSizeLabel);
            this.Controls.Add(this.batchSizeUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgBucketDelete";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete Bucket";
            ((System.ComponentModel.ISupportInitialize)(this.batchSizeUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label warningLabel;
        private System.Windows.Forms.CheckBox flatCheckBox;
        private System.Windows.Forms.Label batchSizeLabel;
        private System.Windows.Forms.NumericUpDown batchSizeUpDown;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
