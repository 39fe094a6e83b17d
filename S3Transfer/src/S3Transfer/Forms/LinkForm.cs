/*
 * Tells the user that a newer version of Sissle exists. It is given the new and the running
 * version numbers (major, minor, build, revision) and the lines of the version file; the lines
 * after the four numbers are shown as the notes of the new version, and the first of them that is
 * a web address becomes a link that opens in the browser.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Util;

namespace S3Transfer.Forms {
    public class LinkForm : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public LinkForm( int[] newVersion, int[] thisVersion, string[] lines ) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            versionLabel.Text = "A newer version of Sissle is available: v " + Ut.Version( newVersion ) +
                                "\nYour version is v " + Ut.Version( thisVersion );

            StringBuilder notes = new StringBuilder();
            string url = null;
            for( int i = newVersion.Length; lines != null && i < lines.Length; i++ ) {
                string line = lines[i].Trim();
                if( url == null && ( line.StartsWith( "http://" ) || line.StartsWith( "https://" ) ) )
                    url = line;
                notes.Append( line ).Append( "\r\n" );
            }
            notesTextBox.Text = notes.ToString().TrimEnd();
            if( url != null )
                downloadLinkLabel.Text = url;
            else
                downloadLinkLabel.Visible = false;
        }

        private void downloadLinkLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
            try {
                System.Diagnostics.Process.Start( downloadLinkLabel.Text );
            }
            catch( Exception ex ) {
                MessageBox.Show( ex.Message, "Open Link", MessageBoxButtons.OK );
            }
        }

        private void okBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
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
            this.versionLabel = new System.Windows.Forms.Label();
            this.notesTextBox = new System.Windows.Forms.TextBox();
            this.downloadLinkLabel = new System.Windows.Forms.LinkLabel();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // versionLabel
            // 
            this.versionLabel.Location = new System.Drawing.Point( 12, 12 );
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size( 400, 32 );
            this.versionLabel.TabIndex = 0;
            // 
            // notesTextBox
            // 
            this.notesTextBox.Location = new System.Drawing.Point( 12, 50 );
            this.notesTextBox.Multiline = true;
            this.notesTextBox.Name = "notesTextBox";
            this.notesTextBox.ReadOnly = true;
            this.notesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.notesTextBox.Size = new System.Drawing.Size( 400, 120 );
            this.notesTextBox.TabIndex = 1;
            // 
            // downloadLinkLabel
            // 
            this.downloadLinkLabel.AutoEllipsis = true;
            this.downloadLinkLabel.Location = new System.Drawing.Point( 12, 180 );
            this.downloadLinkLabel.Name = "downloadLinkLabel";
            this.downloadLinkLabel.Size = new System.Drawing.Size( 400, 16 );
            this.downloadLinkLabel.TabIndex = 2;
            this.downloadLinkLabel.TabStop = true;
            this.downloadLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.downloadLinkLabel_LinkClicked );
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point( 337, 206 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 3;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // LinkForm
            // 
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 424, 241 );
            this.Controls.Add( this.versionLabel );
            this.Controls.Add( this.notesTextBox );
            this.Controls.Add( this.downloadLinkLabel );
            this.Controls.Add( this.okBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sissle Update";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.TextBox notesTextBox;
        private System.Windows.Forms.LinkLabel downloadLinkLabel;
        private System.Windows.Forms.Button okBtn;
    }
}
