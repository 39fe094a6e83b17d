/*
 * A modal dialog holding the default http headers that every upload (Put) then carries: the five
 * standard headers and two free name/value pairs. The caller fills the properties from Options,
 * shows the dialog and, on DialogResult.OK, copies the properties back into Options.
 */
using System;
using System.Windows.Forms;

namespace S3Transfer.Forms {
    public class DlgHeaders : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgHeaders() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Each property reads and writes its text box directly; an empty text means the header
        /// is not sent.
        /// </summary>
        public String CacheControl {
            get {
                return cacheControlTextBox.Text;
            }
            set {
                cacheControlTextBox.Text = value;
            }
        }

        public String ContentDisposition {
            get {
                return contentDispositionTextBox.Text;
            }
            set {
                contentDispositionTextBox.Text = value;
            }
        }

        public String ContentEncoding {
            get {
                return contentEncodingTextBox.Text;
            }
            set {
                contentEncodingTextBox.Text = value;
            }
        }

        public String ContentLanguage {
            get {
                return contentLanguageTextBox.Text;
            }
            set {
                contentLanguageTextBox.Text = value;
            }
        }

        public String Expires {
            get {
                return expiresTextBox.Text;
            }
            set {
                expiresTextBox.Text = value;
            }
        }

        public String HdrName1 {
            get {
                return hdrName1TextBox.Text;
            }
            set {
                hdrName1TextBox.Text = value;
            }
        }

        public String HdrName2 {
            get {
                return hdrName2TextBox.Text;
            }
            set {
                hdrName2TextBox.Text = value;
            }
        }

        public String HdrValue1 {
            get {
                return hdrValue1TextBox.Text;
            }
            set {
                hdrValue1TextBox.Text = value;
            }
        }

        public String HdrValue2 {
            get {
                return hdrValue2TextBox.Text;
            }
            set {
                hdrValue2TextBox.Text = value;
            }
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
            this.label1 = new System.Windows.Forms.Label();
            this.cacheControlTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.contentDispositionTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.contentEncodingTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.contentLanguageTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.expiresTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.hdrName1TextBox = new System.Windows.Forms.TextBox();
            this.hdrValue1TextBox = new System.Windows.Forms.TextBox();
            this.hdrName2TextBox = new System.Windows.Forms.TextBox();
            this.hdrValue2TextBox = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 18 );
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Cache-Control";
            // 
            // cacheControlTextBox
            // 
            this.cacheControlTextBox.Location = new System.Drawing.Point( 130, 15 );
            this.cacheControlTextBox.Name = "cacheControlTextBox";
            this.cacheControlTextBox.Size = new System.Drawing.Size( 290, 20 );
            this.cacheControlTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 12, 46 );
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Content-Disposition";
            // 
            // contentDispositionTextBox
            // 
            this.contentDispositionTextBox.Location = new System.Drawing.Point( 130, 43 );
            this.contentDispositionTextBox.Name = "contentDispositionTextBox";
            this.contentDispositionTextBox.Size = new System.Drawing.Size( 290, 20 );
            this.contentDispositionTextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 12, 74 );
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Content-Encoding";
            // 
            // contentEncodingTextBox
            // 
            this.contentEncodingTextBox.Location = new System.Drawing.Point( 130, 71 );
            this.contentEncodingTextBox.Name = "contentEncodingTextBox";
            this.contentEncodingTextBox.Size = new System.Drawing.Size( 290, 20 );
            this.contentEncodingTextBox.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 12, 102 );
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Content-Language";
            // 
            // contentLanguageTextBox
            // 
            this.contentLanguageTextBox.Location = new System.Drawing.Point( 130, 99 );
            this.contentLanguageTextBox.Name = "contentLanguageTextBox";
            this.contentLanguageTextBox.Size = new System.Drawing.Size( 290, 20 );
            this.contentLanguageTextBox.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 12, 130 );
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Expires";
            // 
            // expiresTextBox
            // 
            this.expiresTextBox.Location = new System.Drawing.Point( 130, 127 );
            this.expiresTextBox.Name = "expiresTextBox";
            this.expiresTextBox.Size = new System.Drawing.Size( 290, 20 );
            this.expiresTextBox.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 12, 166 );
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Header Name";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 210, 166 );
            this.label7.Name = "label7";
            this.label7.TabIndex = 11;
            this.label7.Text = "Header Value";
            // 
            // hdrName1TextBox
            // 
            this.hdrName1TextBox.Location = new System.Drawing.Point( 12, 183 );
            this.hdrName1TextBox.Name = "hdrName1TextBox";
            this.hdrName1TextBox.Size = new System.Drawing.Size( 190, 20 );
            this.hdrName1TextBox.TabIndex = 12;
            // 
            // hdrValue1TextBox
            // 
            this.hdrValue1TextBox.Location = new System.Drawing.Point( 210, 183 );
            this.hdrValue1TextBox.Name = "hdrValue1TextBox";
            this.hdrValue1TextBox.Size = new System.Drawing.Size( 210, 20 );
            this.hdrValue1TextBox.TabIndex = 13;
            // 
            // hdrName2TextBox
            // 
            this.hdrName2TextBox.Location = new System.Drawing.Point( 12, 211 );
            this.hdrName2TextBox.Name = "hdrName2TextBox";
            this.hdrName2TextBox.Size = new System.Drawing.Size( 190, 20 );
            this.hdrName2TextBox.TabIndex = 14;
            // 
            // hdrValue2TextBox
            // 
            this.hdrValue2TextBox.Location = new System.Drawing.Point( 210, 211 );
            this.hdrValue2TextBox.Name = "hdrValue2TextBox";
            this.hdrValue2TextBox.Size = new System.Drawing.Size( 210, 20 );
            this.hdrValue2TextBox.TabIndex = 15;
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point( 130, 247 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 16;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point( 240, 247 );
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size( 75, 23 );
            this.cancelBtn.TabIndex = 17;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler( this.cancelBtn_Click );
            // 
            // DlgHeaders
            // 
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 436, 283 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.cacheControlTextBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.contentDispositionTextBox );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.contentEncodingTextBox );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.contentLanguageTextBox );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.expiresTextBox );
            this.Controls.Add( this.label6 );
            this.Controls.Add( this.label7 );
            this.Controls.Add( this.hdrName1TextBox );
            this.Controls.Add( this.hdrValue1TextBox );
            this.Controls.Add( this.hdrName2TextBox );
            this.Controls.Add( this.hdrValue2TextBox );
            this.Controls.Add( this.okBtn );
            this.Controls.Add( this.cancelBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgHeaders";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Upload Headers";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox cacheControlTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox contentDispositionTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox contentEncodingTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox contentLanguageTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox expiresTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox hdrName1TextBox;
        private System.Windows.Forms.TextBox hdrValue1TextBox;
        private System.Windows.Forms.TextBox hdrName2TextBox;
        private System.Windows.Forms.TextBox hdrValue2TextBox;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
    }
}
