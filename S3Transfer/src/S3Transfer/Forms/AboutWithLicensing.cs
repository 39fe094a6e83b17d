/*
 * The About box: names the program and its version and shows the licence values the licence
 * check left in LicenseStrings (installation code, registered user and date, status, expiry date
 * and the trial days), which the caller copies into the properties before showing it. While
 * LicenseStrings.RegStatus is false the status reads "Not Registered". The licence object the
 * caller passes is not used: the box registers nothing and checks no licence.
 */
using System;
using System.Windows.Forms;
using OptionsSpace;

namespace S3Transfer.Forms {
    public class AboutWithLicensing : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public AboutWithLicensing( ActiveLock3_5NET.IActiveLock activeLock ) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public String InstallationCode {
            set {
                installationCode = value;
            }
        }

        public String UserInput {
            set {
                userInput = value;
            }
        }

        public String RegisteredDate {
            set {
                registeredDate = value;
            }
        }

        public String Status {
            set {
                status = value;
            }
        }

        public String ExpiryDate {
            set {
                expiryDate = value;
            }
        }

        public String TrialRemainingDays {
            set {
                trialRemainingDays = value;
            }
        }

        public String TrialTotalDays {
            set {
                trialTotalDays = value;
            }
        }

        /// <summary>
        /// The values are put into the boxes when the form is shown, after the caller has set them.
        /// </summary>
        private void About_Load( object sender, EventArgs e ) {
            productLabel.Text = "Sissle - File Transfer for the Amazon S3" +
                                "\nVersion " + Options.SissleVersionMajor + "." + Options.SissleVersionMinor + "." +
                                Options.SissleVersionBuild + " Revision " + Options.SissleRevisionNumber;
            installationCodeTextBox.Text = installationCode;
            userTextBox.Text = userInput;
            registeredDateTextBox.Text = registeredDate;
            expiryDateTextBox.Text = expiryDate;
            trialRemainingDaysTextBox.Text = trialRemainingDays;
            trialTotalDaysTextBox.Text = trialTotalDays;
            statusTextBox.Text = LicenseStrings.RegStatus ? status : "Not Registered";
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
            this.productLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.installationCodeTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.userTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.registeredDateTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.expiryDateTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.trialRemainingDaysTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.trialTotalDaysTextBox = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // productLabel
            // 
            this.productLabel.Location = new System.Drawing.Point( 12, 12 );
            this.productLabel.Name = "productLabel";
            this.productLabel.Size = new System.Drawing.Size( 428, 36 );
            this.productLabel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 61 );
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "Installation Code";
            // 
            // installationCodeTextBox
            // 
            this.installationCodeTextBox.Location = new System.Drawing.Point( 140, 58 );
            this.installationCodeTextBox.Name = "installationCodeTextBox";
            this.installationCodeTextBox.ReadOnly = true;
            this.installationCodeTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.installationCodeTextBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 12, 87 );
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "Registered User";
            // 
            // userTextBox
            // 
            this.userTextBox.Location = new System.Drawing.Point( 140, 84 );
            this.userTextBox.Name = "userTextBox";
            this.userTextBox.ReadOnly = true;
            this.userTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.userTextBox.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 12, 113 );
            this.label3.Name = "label3";
            this.label3.TabIndex = 5;
            this.label3.Text = "Registered Date";
            // 
            // registeredDateTextBox
            // 
            this.registeredDateTextBox.Location = new System.Drawing.Point( 140, 110 );
            this.registeredDateTextBox.Name = "registeredDateTextBox";
            this.registeredDateTextBox.ReadOnly = true;
            this.registeredDateTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.registeredDateTextBox.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 12, 139 );
            this.label4.Name = "label4";
            this.label4.TabIndex = 7;
            this.label4.Text = "Status";
            // 
            // statusTextBox
            // 
            this.statusTextBox.Location = new System.Drawing.Point( 140, 136 );
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.statusTextBox.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 12, 165 );
            this.label5.Name = "label5";
            this.label5.TabIndex = 9;
            this.label5.Text = "Expiry Date";
            // 
            // expiryDateTextBox
            // 
            this.expiryDateTextBox.Location = new System.Drawing.Point( 140, 162 );
            this.expiryDateTextBox.Name = "expiryDateTextBox";
            this.expiryDateTextBox.ReadOnly = true;
            this.expiryDateTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.expiryDateTextBox.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 12, 191 );
            this.label6.Name = "label6";
            this.label6.TabIndex = 11;
            this.label6.Text = "Trial Days Remaining";
            // 
            // trialRemainingDaysTextBox
            // 
            this.trialRemainingDaysTextBox.Location = new System.Drawing.Point( 140, 188 );
            this.trialRemainingDaysTextBox.Name = "trialRemainingDaysTextBox";
            this.trialRemainingDaysTextBox.ReadOnly = true;
            this.trialRemainingDaysTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.trialRemainingDaysTextBox.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 12, 217 );
            this.label7.Name = "label7";
            this.label7.TabIndex = 13;
            this.label7.Text = "Trial Length in Days";
            // 
            // trialTotalDaysTextBox
            // 
            this.trialTotalDaysTextBox.Location = new System.Drawing.Point( 140, 214 );
            this.trialTotalDaysTextBox.Name = "trialTotalDaysTextBox";
            this.trialTotalDaysTextBox.ReadOnly = true;
            this.trialTotalDaysTextBox.Size = new System.Drawing.Size( 300, 20 );
            this.trialTotalDaysTextBox.TabIndex = 14;
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point( 365, 250 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 15;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // AboutWithLicensing
            // 
            this.AcceptButton = this.okBtn;
            this.CancelButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 452, 285 );
            this.Controls.Add( this.productLabel );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.installationCodeTextBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.userTextBox );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.registeredDateTextBox );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.statusTextBox );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.expiryDateTextBox );
            this.Controls.Add( this.label6 );
            this.Controls.Add( this.trialRemainingDaysTextBox );
            this.Controls.Add( this.label7 );
            this.Controls.Add( this.trialTotalDaysTextBox );
            this.Controls.Add( this.okBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutWithLicensing";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Sissle";
            this.Load += new System.EventHandler( this.About_Load );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label productLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox installationCodeTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox userTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox registeredDateTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox statusTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox expiryDateTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox trialRemainingDaysTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox trialTotalDaysTextBox;
        private System.Windows.Forms.Button okBtn;

        /// <summary>
        /// Backing fields of the properties.
        /// </summary>
        String installationCode;
        String userInput;
        String registeredDate;
        String status;
        String expiryDate;
        String trialRemainingDays;
        String trialTotalDays;
    }
}
