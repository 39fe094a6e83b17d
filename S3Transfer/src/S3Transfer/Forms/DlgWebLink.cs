/*
 * A modal dialog that makes a signed web link to one S3 file, so that anyone holding the link can
 * fetch the file until the link expires. The caller sets Bucket and Key and the last used expiry
 * settings, shows the dialog and reads the settings back afterwards. The expiry is either a number
 * of minutes from now or a date and time, DateOverMinutes choosing the date; UseSSL makes an https
 * link. Make Link signs the link with the access codes in Options and shows it for copying.
 */
using System;
using System.Windows.Forms;
using com.amazon.s3;
using OptionsSpace;

namespace S3Transfer.Forms {
    public class DlgWebLink : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgWebLink() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public String Bucket {
            get {
                return bucketTextBox.Text;
            }
            set {
                bucketTextBox.Text = value;
            }
        }

        public String Key {
            get {
                return keyTextBox.Text;
            }
            set {
                keyTextBox.Text = value;
            }
        }

        /// <summary>
        /// Only the date part is used.
        /// </summary>
        public DateTime ExpiresDate {
            get {
                return datePicker.Value.Date;
            }
            set {
                datePicker.Value = value.Date;
            }
        }

        /// <summary>
        /// Only the time of day is used.
        /// </summary>
        public DateTime ExpiresTime {
            get {
                return timePicker.Value;
            }
            set {
                timePicker.Value = value;
            }
        }

        public bool DateOverMinutes {
            get {
                return dateRadioButton.Checked;
            }
            set {
                dateRadioButton.Checked = value;
                minutesRadioButton.Checked = ! value;
            }
        }

        /// <summary>
        /// Minutes from now; a value outside the box's range is brought into it.
        /// </summary>
        public int TimeUpDown {
            get {
                return (int)minutesUpDown.Value;
            }
            set {
                minutesUpDown.Value = Math.Max( minutesUpDown.Minimum, Math.Min( minutesUpDown.Maximum, value ) );
            }
        }

        public bool UseSSL {
            get {
                return sslCheckBox.Checked;
            }
            set {
                sslCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Milliseconds from now until the chosen expiry: the minutes, or the date's day at the
        /// time's time of day.
        /// </summary>
        private long ExpiresIn() {
            if( ! DateOverMinutes )
                return (long)TimeUpDown * 60 * 1000;
            DateTime expires = ExpiresDate.Date + ExpiresTime.TimeOfDay;
            return (long)( expires - DateTime.Now ).TotalMilliseconds;
        }

        private void makeLinkBtn_Click( object sender, EventArgs e ) {
            linkTextBox.Text = "";
            long expiresIn = ExpiresIn();
            if( expiresIn <= 0 ) {
                MessageBox.Show( "The expiry date and time have already passed", "Web Link", MessageBoxButtons.OK );
                return;
            }
            QueryStringAuthGenerator qg = new QueryStringAuthGenerator( Options.AwsAccessKeyId, Options.AwsSecretAccessKey, UseSSL );
            qg.ExpiresIn = expiresIn;
            linkTextBox.Text = qg.get( Bucket, Key, null );
        }

        private void copyBtn_Click( object sender, EventArgs e ) {
            if( linkTextBox.Text.Length != 0 )
                Clipboard.SetText( linkTextBox.Text );
        }

        private void closeBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
        }

        private void radio_CheckedChanged( object sender, EventArgs e ) {
            minutesUpDown.Enabled = minutesRadioButton.Checked;
            datePicker.Enabled = dateRadioButton.Checked;
            timePicker.Enabled = dateRadioButton.Checked;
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
            this.bucketTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.keyTextBox = new System.Windows.Forms.TextBox();
            this.expiresGroupBox = new System.Windows.Forms.GroupBox();
            this.minutesRadioButton = new System.Windows.Forms.RadioButton();
            this.minutesUpDown = new System.Windows.Forms.NumericUpDown();
            this.dateRadioButton = new System.Windows.Forms.RadioButton();
            this.datePicker = new System.Windows.Forms.DateTimePicker();
            this.timePicker = new System.Windows.Forms.DateTimePicker();
            this.sslCheckBox = new System.Windows.Forms.CheckBox();
            this.makeLinkBtn = new System.Windows.Forms.Button();
            this.linkTextBox = new System.Windows.Forms.TextBox();
            this.copyBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.expiresGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 15 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 41, 13 );
            this.label1.TabIndex = 0;
            this.label1.Text = "Bucket";
            // 
            // bucketTextBox
            // 
            this.bucketTextBox.Location = new System.Drawing.Point( 60, 12 );
            this.bucketTextBox.Name = "bucketTextBox";
            this.bucketTextBox.ReadOnly = true;
            this.bucketTextBox.Size = new System.Drawing.Size( 412, 20 );
            this.bucketTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 12, 41 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 25, 13 );
            this.label2.TabIndex = 2;
            this.label2.Text = "Key";
            // 
            // keyTextBox
            // 
            this.keyTextBox.Location = new System.Drawing.Point( 60, 38 );
            this.keyTextBox.Name = "keyTextBox";
            this.keyTextBox.ReadOnly = true;
            this.keyTextBox.Size = new System.Drawing.Size( 412, 20 );
            this.keyTextBox.TabIndex = 3;
            // 
            // expiresGroupBox
            // 
            this.expiresGroupBox.Controls.Add( this.minutesRadioButton );
            this.expiresGroupBox.Controls.Add( this.minutesUpDown );
            this.expiresGroupBox.Controls.Add( this.dateRadioButton );
            this.expiresGroupBox.Controls.Add( this.datePicker );
            this.expiresGroupBox.Controls.Add( this.timePicker );
            this.expiresGroupBox.Location = new System.Drawing.Point( 12, 68 );
            this.expiresGroupBox.Name = "expiresGroupBox";
            this.expiresGroupBox.Size = new System.Drawing.Size( 460, 80 );
            this.expiresGroupBox.TabIndex = 4;
            this.expiresGroupBox.TabStop = false;
            this.expiresGroupBox.Text = "Link Expires";
            // 
            // minutesRadioButton
            // 
            this.minutesRadioButton.AutoSize = true;
            this.minutesRadioButton.Checked = true;
            this.minutesRadioButton.Location = new System.Drawing.Point( 12, 20 );
            this.minutesRadioButton.Name = "minutesRadioButton";
            this.minutesRadioButton.Size = new System.Drawing.Size( 120, 17 );
            this.minutesRadioButton.TabIndex = 0;
            this.minutesRadioButton.TabStop = true;
            this.minutesRadioButton.Text = "In minutes from now";
            this.minutesRadioButton.UseVisualStyleBackColor = true;
            this.minutesRadioButton.CheckedChanged += new System.EventHandler( this.radio_CheckedChanged );
            // 
            // minutesUpDown
            // 
            this.minutesUpDown.Location = new System.Drawing.Point( 150, 19 );
            this.minutesUpDown.Maximum = new decimal( new int[] { 5256000, 0, 0, 0 } );
            this.minutesUpDown.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
            this.minutesUpDown.Name = "minutesUpDown";
            this.minutesUpDown.Size = new System.Drawing.Size( 90, 20 );
            this.minutesUpDown.TabIndex = 1;
            this.minutesUpDown.Value = new decimal( new int[] { 60, 0, 0, 0 } );
            // 
            // dateRadioButton
            // 
            this.dateRadioButton.AutoSize = true;
            this.dateRadioButton.Location = new System.Drawing.Point( 12, 48 );
            this.dateRadioButton.Name = "dateRadioButton";
            this.dateRadioButton.Size = new System.Drawing.Size( 120, 17 );
            this.dateRadioButton.TabIndex = 2;
            this.dateRadioButton.Text = "At date and time";
            this.dateRadioButton.UseVisualStyleBackColor = true;
            this.dateRadioButton.CheckedChanged += new System.EventHandler( this.radio_CheckedChanged );
            // 
            // datePicker
            // 
            this.datePicker.Enabled = false;
            this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePicker.Location = new System.Drawing.Point( 150, 47 );
            this.datePicker.Name = "datePicker";
            this.datePicker.Size = new System.Drawing.Size( 110, 20 );
            this.datePicker.TabIndex = 3;
            // 
            // timePicker
            // 
            this.timePicker.Enabled = false;
            this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timePicker.Location = new System.Drawing.Point( 270, 47 );
            this.timePicker.Name = "timePicker";
            this.timePicker.ShowUpDown = true;
            this.timePicker.Size = new System.Drawing.Size( 100, 20 );
            this.timePicker.TabIndex = 4;
            // 
            // sslCheckBox
            // 
            this.sslCheckBox.AutoSize = true;
            this.sslCheckBox.Location = new System.Drawing.Point( 12, 158 );
            this.sslCheckBox.Name = "sslCheckBox";
            this.sslCheckBox.Size = new System.Drawing.Size( 100, 17 );
            this.sslCheckBox.TabIndex = 5;
            this.sslCheckBox.Text = "Use SSL (https)";
            this.sslCheckBox.UseVisualStyleBackColor = true;
            // 
            // makeLinkBtn
            // 
            this.makeLinkBtn.Location = new System.Drawing.Point( 397, 154 );
            this.makeLinkBtn.Name = "makeLinkBtn";
            this.makeLinkBtn.Size = new System.Drawing.Size( 75, 23 );
            this.makeLinkBtn.TabIndex = 6;
            this.makeLinkBtn.Text = "Make Link";
            this.makeLinkBtn.UseVisualStyleBackColor = true;
            this.makeLinkBtn.Click += new System.EventHandler( this.makeLinkBtn_Click );
            // 
            // linkTextBox
            // 
            this.linkTextBox.Location = new System.Drawing.Point( 12, 188 );
            this.linkTextBox.Multiline = true;
            this.linkTextBox.Name = "linkTextBox";
            this.linkTextBox.ReadOnly = true;
            this.linkTextBox.Size = new System.Drawing.Size( 460, 60 );
            this.linkTextBox.TabIndex = 7;
            // 
            // copyBtn
            // 
            this.copyBtn.Location = new System.Drawing.Point( 316, 258 );
            this.copyBtn.Name = "copyBtn";
            this.copyBtn.Size = new System.Drawing.Size( 75, 23 );
            this.copyBtn.TabIndex = 8;
            this.copyBtn.Text = "Copy";
            this.copyBtn.UseVisualStyleBackColor = true;
            this.copyBtn.Click += new System.EventHandler( this.copyBtn_Click );
            // 
            // closeBtn
            // 
            this.closeBtn.Location = new System.Drawing.Point( 397, 258 );
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size( 75, 23 );
            this.closeBtn.TabIndex = 9;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler( this.closeBtn_Click );
            // 
            // DlgWebLink
            // 
            this.AcceptButton = this.makeLinkBtn;
            this.CancelButton = this.closeBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 484, 293 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.bucketTextBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.keyTextBox );
            this.Controls.Add( this.expiresGroupBox );
            this.Controls.Add( this.sslCheckBox );
            this.Controls.Add( this.makeLinkBtn );
            this.Controls.Add( this.linkTextBox );
            this.Controls.Add( this.copyBtn );
            this.Controls.Add( this.closeBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWebLink";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Web Link";
            this.expiresGroupBox.ResumeLayout( false );
            this.expiresGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minutesUpDown)).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox bucketTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox keyTextBox;
        private System.Windows.Forms.GroupBox expiresGroupBox;
        private System.Windows.Forms.RadioButton minutesRadioButton;
        private System.Windows.Forms.NumericUpDown minutesUpDown;
        private System.Windows.Forms.RadioButton dateRadioButton;
        private System.Windows.Forms.DateTimePicker datePicker;
        private System.Windows.Forms.DateTimePicker timePicker;
        private System.Windows.Forms.CheckBox sslCheckBox;
        private System.Windows.Forms.Button makeLinkBtn;
        private System.Windows.Forms.TextBox linkTextBox;
        private System.Windows.Forms.Button copyBtn;
        private System.Windows.Forms.Button closeBtn;
    }
}
