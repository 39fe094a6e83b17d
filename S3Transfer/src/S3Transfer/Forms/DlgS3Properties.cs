/*
 * A modal dialog that lets the user pick a canned permission preset and a storage location, then
 * hands them back through properties once OK or Cancel closes it. Each permission radio button
 * carries its preset string in Tag. Every CheckedChanged handler funnels into one method that
 * copies the checked button's Tag into the canned field. On Load the fields are set to private and
 * plain mode, and the radio buttons are set to match. After ShowDialog returns, callers check
 * DialogResult and then read Canned, Mode and LocationS3.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AmazonFileSystem;

namespace S3Transfer.Forms {
    public class DlgS3Properties : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DlgS3Properties() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Returns whatever text the combo box holds, so text the user typed comes back as well as
        /// the listed US and EU entries.
        /// </summary>
        public String LocationS3 {  
            get {
                return locComboBox.Text;
            }
            set {
                locComboBox.Text = value;
            }
        }
        public S3Type Mode {
            get {
                return mode;
            }
            set {
                mode = value;
            }
        }

        public String Canned {
            get {
                return canned;
            }
            set {
                canned = value;
            }
        }

        /// <summary>
        /// Pushes the canned string into the radio buttons: all are cleared first, then one is
        /// checked, and any string no case matches checks None. Checking a button fires its
        /// CheckedChanged handler, which writes that button's Tag back into canned.
        /// </summary>
        void setupCanned() {
            privateRadioButton.Checked = false;
            publicReadRadioButton.Checked = false;
            publicReadWriteRadioButton.Checked = false;
            publicReadWriteRadioButton.Checked = false;
            noneCannedRadioButton.Checked = false;

            switch( canned ) {
            default :
                noneCannedRadioButton.Checked = true;
                break;

            case "none" :
                noneCannedRadioButton.Checked = true;
                break;

            case "private" :
                privateRadioButton.Checked = true;
                break;

            case "public-read" :
                publicReadRadioButton.Checked = true;
                break;

            case "public-write" :
                publicReadWriteRadioButton.Checked = true;
                break;

            case "public-read-write" :
                publicReadWriteRadioButton.Checked = true;
                break;
            }
        }

        private void privateRadioButton_CheckedChanged( object sender, EventArgs e ) {
            publicWriteRadioButton_CheckedChanged( sender, e );
        }
        private void publicReadRadioButton_CheckedChanged( object sender, EventArgs e ) {
            publicWriteRadioButton_CheckedChanged( sender, e );
        }
        /// <summary>
        /// Shared by all permission buttons. CheckedChanged fires for the button losing its check
        /// too, so only the checked one writes its Tag; moving from Private to Public - Read, for
        /// example, leaves canned as public-read.
        /// </summary>
        private void publicWriteRadioButton_CheckedChanged( object sender, EventArgs e ) {
            RadioButton radio = (RadioButton)sender;
            if( radio.Checked )
                canned = (String)radio.Tag;
        }
        private void authenticatedReadRadioButton_CheckedChanged( object sender, EventArgs e ) {
            publicWriteRadioButton_CheckedChanged( sender, e );
        }
        private void noneCannedRadioButton_CheckedChanged( object sender, EventArgs e ) {
            publicWriteRadioButton_CheckedChanged( sender, e );
        }
        /// <summary>
        /// Setting DialogResult on a modal form closes it and returns that result from ShowDialog.
        /// </summary>
        private void canned_Ok_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
        }

        private void cannedCancel_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The defaults must be set before setupCanned runs, because it reads canned to choose the
        /// button to check.
        /// </summary>
        private void S3Properties_Load( object sender, EventArgs e ) {
            mode = S3Type.PlainMode;
            canned = "private";
            setupCanned();
            setupMode();
        }

        /// <summary>
        /// The mode comes from the checked button's Tag string, converted by
        /// S3TypePersist.StringToS3Type.
        /// </summary>
        private void backupModeRadio_CheckedChanged( object sender, EventArgs e ) {
            RadioButton radio = (RadioButton)sender;
            if( radio.Checked ) {
                String m = (String)radio.Tag;
                mode = S3TypePersist.StringToS3Type( m );
            }
        }

        private void plainRadio_CheckedChanged( object sender, EventArgs e ) {
            backupModeRadio_CheckedChanged( sender, e );
        }

        void setupMode() {
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgS3Properties));
            this.canned_Ok = new System.Windows.Forms.Button();
            this.cannedCancel = new System.Windows.Forms.Button();
            this.cannedGroupBox = new System.Windows.Forms.GroupBox();
            this.noneCannedRadioButton = new System.Windows.Forms.RadioButton();
            this.authenticatedReadRadioButton = new System.Windows.Forms.RadioButton();
            this.publicReadWriteRadioButton = new System.Windows.Forms.RadioButton();
            this.publicReadRadioButton = new System.Windows.Forms.RadioButton();
            this.privateRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.locComboBox = new System.Windows.Forms.ComboBox();
            this.cannedGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // canned_Ok
            // 
            this.canned_Ok.Location = new System.Drawing.Point( 88, 180 );
            this.canned_Ok.Name = "canned_Ok";
            this.canned_Ok.Size = new System.Drawing.Size( 75, 23 );
            this.canned_Ok.TabIndex = 12;
            this.canned_Ok.Text = "Ok";
            this.canned_Ok.UseVisualStyleBackColor = true;
            this.canned_Ok.Click += new System.EventHandler( this.canned_Ok_Click );
            // 
            // cannedCancel
            // 
            this.cannedCancel.AutoEllipsis = true;
            this.cannedCancel.Location = new System.Drawing.Point( 230, 180 );
            this.cannedCancel.Name = "cannedCancel";
            this.cannedCancel.Size = new System.Drawing.Size( 75, 23 );
            this.cannedCancel.TabIndex = 11;
            this.cannedCancel.Text = "Cancel";
            this.cannedCancel.UseVisualStyleBackColor = true;
            this.cannedCancel.Click += new System.EventHandler( this.cannedCancel_Click );
            // 
            // cannedGroupBox
            // 
            this.cannedGroupBox.Controls.Add( this.noneCannedRadioButton );
            this.cannedGroupBox.Controls.Add( this.authenticatedReadRadioButton );
            this.cannedGroupBox.Controls.Add( this.publicReadWriteRadioButton );
            this.cannedGroupBox.Controls.Add( this.publicReadRadioButton );
            this.cannedGroupBox.Controls.Add( this.privateRadioButton );
            this.cannedGroupBox.Location = new System.Drawing.Point( 17, 23 );
            this.cannedGroupBox.Name = "cannedGroupBox";
            this.cannedGroupBox.Size = new System.Drawing.Size( 211, 146 );
            this.cannedGroupBox.TabIndex = 10;
            this.cannedGroupBox.TabStop = false;
            this.cannedGroupBox.Text = "Canned Permissions";
            // 
            // noneCannedRadioButton
            // 
            this.noneCannedRadioButton.AutoSize = true;
            this.noneCannedRadioButton.Location = new System.Drawing.Point( 34, 115 );
            this.noneCannedRadioButton.Name = "noneCannedRadioButton";
            this.noneCannedRadioButton.Size = new System.Drawing.Size( 51, 17 );
            this.noneCannedRadioButton.TabIndex = 4;
            this.noneCannedRadioButton.TabStop = true;
            this.noneCannedRadioButton.Tag = "none";
            this.noneCannedRadioButton.Text = "None";
            this.noneCannedRadioButton.UseVisualStyleBackColor = true;
            this.noneCannedRadioButton.CheckedChanged += new System.EventHandler( this.noneCannedRadioButton_CheckedChanged );
            // 
            // authenticatedReadRadioButton
            // 
            this.authenticatedReadRadioButton.AutoSize = true;
            this.authenticatedReadRadioButton.Location = new System.Drawing.Point( 34, 92 );
            this.authenticatedReadRadioButton.Name = "authenticatedReadRadioButton";
            this.authenticatedReadRadioButton.Size = new System.Drawing.Size( 126, 17 );
            this.authenticatedReadRadioButton.TabIndex = 3;
            this.authenticatedReadRadioButton.TabStop = true;
            this.authenticatedReadRadioButton.Tag = "authenticated-read";
            this.authenticatedReadRadioButton.Text = "Authenticated - Read";
            this.authenticatedReadRadioButton.UseVisualStyleBackColor = true;
            this.authenticatedReadRadioButton.CheckedChanged += new System.EventHandler( this.authenticatedReadRadioButton_CheckedChanged );
            // 
            // publicReadWriteRadioButton
            // 
            this.publicReadWriteRadioButton.AutoSize = true;
            this.publicReadWriteRadioButton.Location = new System.Drawing.Point( 34, 68 );
            this.publicReadWriteRadioButton.Name = "publicReadWriteRadioButton";
            this.publicReadWriteRadioButton.Size = new System.Drawing.Size( 117, 17 );
            this.publicReadWriteRadioButton.TabIndex = 2;
            this.publicReadWriteRadioButton.TabStop = true;
            this.publicReadWriteRadioButton.Tag = "public-read-write";
            this.publicReadWriteRadioButton.Text = "Public - Read Write";
            this.publicReadWriteRadioButton.UseVisualStyleBackColor = true;
            this.publicReadWriteRadioButton.CheckedChanged += new System.EventHandler( this.publicWriteRadioButton_CheckedChanged );
            // 
            // publicReadRadioButton
            // 
            this.publicReadRadioButton.AutoSize = true;
            this.publicReadRadioButton.Location = new System.Drawing.Point( 34, 44 );
            this.publicReadRadioButton.Name = "publicReadRadioButton";
            this.publicReadRadioButton.Size = new System.Drawing.Size( 89, 17 );
            this.publicReadRadioButton.TabIndex = 1;
            this.publicReadRadioButton.TabStop = true;
            this.publicReadRadioButton.Tag = "public-read";
            this.publicReadRadioButton.Text = "Public - Read";
            this.publicReadRadioButton.UseVisualStyleBackColor = true;
            this.publicReadRadioButton.CheckedChanged += new System.EventHandler( this.publicReadRadioButton_CheckedChanged );
            // 
            // privateRadioButton
            // 
            this.privateRadioButton.AutoSize = true;
            this.privateRadioButton.Location = new System.Drawing.Point( 34, 20 );
            this.privateRadioButton.Name = "privateRadioButton";
            this.privateRadioButton.Size = new System.Drawing.Size( 58, 17 );
            this.privateRadioButton.TabIndex = 0;
            this.privateRadioButton.TabStop = true;
            this.privateRadioButton.Tag = "private";
            this.privateRadioButton.Text = "Private";
            this.privateRadioButton.UseVisualStyleBackColor = true;
            this.privateRadioButton.CheckedChanged += new System.EventHandler( this.privateRadioButton_CheckedChanged );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 234, 76 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 144, 13 );
            this.label1.TabIndex = 16;
            this.label1.Text = "US United States EU Europe";
            // 
            // locComboBox
            // 
            this.locComboBox.FormattingEnabled = true;
            this.locComboBox.Items.AddRange( new object[] {
            "US",
            "EU"} );
            this.locComboBox.Location = new System.Drawing.Point( 278, 92 );
            this.locComboBox.Name = "locComboBox";
            this.locComboBox.Size = new System.Drawing.Size( 51, 21 );
            this.locComboBox.TabIndex = 17;
            // 
            // DlgS3Properties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 379, 213 );
            this.Controls.Add( this.locComboBox );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.canned_Ok );
            this.Controls.Add( this.cannedCancel );
            this.Controls.Add( this.cannedGroupBox );
            this.Icon = ((System.Drawing.Icon)(resources.GetObject( "$this.Icon" )));
            this.Name = "DlgS3Properties";
            this.Text = "S3Properties";
            this.Load += new System.EventHandler( this.S3Properties_Load );
            this.cannedGroupBox.ResumeLayout( false );
            this.cannedGroupBox.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

       

        #endregion
		
		private System.Windows.Forms.Button canned_Ok;
		private System.Windows.Forms.Button cannedCancel;
		private System.Windows.Forms.GroupBox cannedGroupBox;
		private System.Windows.Forms.RadioButton noneCannedRadioButton;
		private System.Windows.Forms.RadioButton authenticatedReadRadioButton;
		private System.Windows.Forms.RadioButton publicReadWriteRadioButton;
		private System.Windows.Forms.RadioButton publicReadRadioButton;
		private System.Windows.Forms.RadioButton privateRadioButton;

		#endregion

		/// <summary>
		/// Backing fields for Mode and Canned; the radio handlers keep them in step with the
		/// checked buttons.
		/// </summary>
		S3Type mode;
		String canned;

		#region Designer Variables

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox locComboBox;
		#endregion

	}
}
