/*
 * A modal dialog that edits the list of external buckets (Util.ExtBuckets.ExternalBuckets): the
 * names Ut.AddToBucketInfo and the database skip, and that a new bucket may not take. The edits
 * are made on a copy with the ExtBuckets helpers; OK puts the copy in place of the list, Cancel
 * drops it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Util;

namespace S3Transfer.Forms {
    public class DlgExternalBuckets : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgExternalBuckets() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if( ExtBuckets.ExternalBuckets != null )
                external.AddRange( ExtBuckets.ExternalBuckets );
            fillLB();
        }

        private void fillLB() {
            bucketListBox.Items.Clear();
            foreach( string bucket in external )
                bucketListBox.Items.Add( bucket );
        }

        private void bucketListBox_SelectedIndexChanged( object sender, EventArgs e ) {
            if( bucketListBox.SelectedItem != null )
                bucketTextBox.Text = (string)bucketListBox.SelectedItem;
        }

        private void addBtn_Click( object sender, EventArgs e ) {
            string bucket = bucketTextBox.Text.Trim();
            if( bucket.Length == 0 )
                return;
            ExtBuckets.AddExternalBucket( bucket, external );
            fillLB();
        }

        private void removeBtn_Click( object sender, EventArgs e ) {
            if( bucketListBox.SelectedItem == null )
                return;
            ExtBuckets.RemoveExternalBucket( (string)bucketListBox.SelectedItem, external );
            fillLB();
        }

        private void clearBtn_Click( object sender, EventArgs e ) {
            ExtBuckets.ClearExternalBucket( external );
            fillLB();
        }

        private void okBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing with OK, by the button or otherwise, puts the copy in place.
        /// </summary>
        private void ExternalBuckets_FormClosing( object sender, FormClosingEventArgs e ) {
            if( DialogResult == DialogResult.OK )
                ExtBuckets.ExternalBuckets = external;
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
            this.bucketListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bucketTextBox = new System.Windows.Forms.TextBox();
            this.addBtn = new System.Windows.Forms.Button();
            this.removeBtn = new System.Windows.Forms.Button();
            this.clearBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bucketListBox
            // 
            this.bucketListBox.FormattingEnabled = true;
            this.bucketListBox.Location = new System.Drawing.Point( 12, 12 );
            this.bucketListBox.Name = "bucketListBox";
            this.bucketListBox.Size = new System.Drawing.Size( 260, 160 );
            this.bucketListBox.TabIndex = 0;
            this.bucketListBox.SelectedIndexChanged += new System.EventHandler( this.bucketListBox_SelectedIndexChanged );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 185 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 41, 13 );
            this.label1.TabIndex = 1;
            this.label1.Text = "Bucket";
            // 
            // bucketTextBox
            // 
            this.bucketTextBox.Location = new System.Drawing.Point( 60, 182 );
            this.bucketTextBox.Name = "bucketTextBox";
            this.bucketTextBox.Size = new System.Drawing.Size( 212, 20 );
            this.bucketTextBox.TabIndex = 2;
            // 
            // addBtn
            // 
            this.addBtn.Location = new System.Drawing.Point( 284, 180 );
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size( 75, 23 );
            this.addBtn.TabIndex = 3;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new System.EventHandler( this.addBtn_Click );
            // 
            // removeBtn
            // 
            this.removeBtn.Location = new System.Drawing.Point( 284, 12 );
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size( 75, 23 );
            this.removeBtn.TabIndex = 4;
            this.removeBtn.Text = "Remove";
            this.removeBtn.UseVisualStyleBackColor = true;
            this.removeBtn.Click += new System.EventHandler( this.removeBtn_Click );
            // 
            // clearBtn
            // 
            this.clearBtn.Location = new System.Drawing.Point( 284, 41 );
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size( 75, 23 );
            this.clearBtn.TabIndex = 5;
            this.clearBtn.Text = "Clear";
            this.clearBtn.UseVisualStyleBackColor = true;
            this.clearBtn.Click += new System.EventHandler( this.clearBtn_Click );
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point( 116, 220 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 6;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point( 197, 220 );
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size( 75, 23 );
            this.cancelBtn.TabIndex = 7;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler( this.cancelBtn_Click );
            // 
            // DlgExternalBuckets
            // 
            this.CancelButton = this.cancelBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 371, 255 );
            this.Controls.Add( this.bucketListBox );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.bucketTextBox );
            this.Controls.Add( this.addBtn );
            this.Controls.Add( this.removeBtn );
            this.Controls.Add( this.clearBtn );
            this.Controls.Add( this.okBtn );
            this.Controls.Add( this.cancelBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgExternalBuckets";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "External Buckets";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.ExternalBuckets_FormClosing );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox bucketListBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox bucketTextBox;
        private System.Windows.Forms.Button addBtn;
        private System.Windows.Forms.Button removeBtn;
        private System.Windows.Forms.Button clearBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;

        /// <summary>
        /// The working copy the buttons edit.
        /// </summary>
        List<string> external = new List<string>();
    }
}
