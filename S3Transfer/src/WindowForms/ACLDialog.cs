/*
 * Lets the user view and edit the grant list of one bucket or key, test it against the storage
 * service, and keep it for later use on other items. When the form loads, the static ReadAcl
 * fetches the list, the list box is filled with its entry names, and LoadAnAcl puts one entry into
 * the controls. From then on, the control handlers write straight into currACL, the entry last
 * loaded. Set ACL queues a write order to the central worker thread and waits for it to finish.
 * Keep stores the dialog's list in Options.OptAccessControlList, and Restore loads it back.
 */
using System;
using System.Threading;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.amazon.s3;

using OptionsSpace;
using ThreadMessagesSpace;
using ThreadCentralSpace;
using Util;


namespace WindowForms
{
	public class ACLDialog : System.Windows.Forms.Form
	{
        #region Data Members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton writeAcpRadio;
        private System.Windows.Forms.RadioButton readAcpRadio;
        private System.Windows.Forms.RadioButton writeRadio;
        private System.Windows.Forms.RadioButton readRadio;
        private System.Windows.Forms.RadioButton fullRadio;
        private System.Windows.Forms.GroupBox permissionsGroupBox;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button remove;
        private System.Windows.Forms.Button newEntry;
        private System.Windows.Forms.TextBox bucketTextBox;
        private System.Windows.Forms.TextBox keyTextBox;
        private System.Windows.Forms.Label bucketLabel;
        private System.Windows.Forms.Label keyLabel;
        private System.Windows.Forms.Button setButton;
        private System.Windows.Forms.TextBox errorTextBox;
        private System.Windows.Forms.TextBox newTextBox;


        private GroupBox fullIdGroupBox;
        private Label label2;
        private Label label1;
        private TextBox displayIdTextBox;
        private TextBox idTextBox;
        private GroupBox uriGroupBox;
        private RadioButton authenticatedUsersRadioButton;
        private RadioButton allUsersRadioButton;
        private Button keepBtn;
        private Button restoreBtn;
        private GroupBox listBoxGroupBox;
        private Label label3;
        private Button instrACL;
        private Button OKButton;
        private GroupBox emailGroupBox;
        private TextBox emailTextBox;
        private Label label4;
        private GroupBox groupBox2;
        private RadioButton emailRdnBtn;
        private RadioButton grpRdnBtn;
        private RadioButton idRdnBtn;

        /// <summary>
        /// Group grantee URIs. The Tag of the All Users radio ("0") and of the Authenticated Users
        /// radio ("1") is parsed into iuri and used as the index here.
        /// </summary>
        private string[] StandardUris = new string[]{"http://acs.amazonaws.com/groups/global/AllUsers", 
                                            "http://acs.amazonaws.com/groups/global/AuthenticatedUsers",
                                            "" };

        /// <summary>
        /// Grantee type names stored as currACL.UriXsiType: index 0 is set by the ID radio, 1 by
        /// Group and 2 by EMail.
        /// </summary>
        private string[] AttributeUris = new string[]{"CanonicalUser",
                                            "Group",
                                            "AmazonCustomerByEmail",
                                             ""};


        // Help Text
        String instrText = "  Stage 1\r\n" 
                  + "1. Typically you should be seeing a ACL, Current ACL 0, with your ID and your Display Id having full control.\r\n"
                  + "2. As this is most probably what you want leave it.\r\n"
                  + "3. As an example click on 'new', this will add another ACL, another entry will appear in the 'List ACLs' group box and this ACL is now current, set to 1.\r\nNow as an example\r\n"
                  + "4. In Select Grantee choose 'Group', set 'All Users' and set 'Read Bucket / Key'. This is typically the setting for use as web site etc.\r\n"
                  + "5. Check this is valid / works by clicking 'Set ACL', inside the dialog you should see an OK (or if not an error message). \r\n"
                  + "6. When you are happy with your settings click on 'Keep' and then 'OK'. This closes the dialog but preserves the ACL's you have edited. This will arm the ACL button on the right of the main form with the ACL's you have created, and it should no longer be greyed.\r\n"
                  + "\r\nNotes:\r\nIn the ACL Dialog, if you wish to move between different ACL you are setting double click on one in the list box and make sure it appears in the current ACL text box.\r\n"
                  + "\r\n Stage 2 is much simpler, after you exit the Dialog, select all files and folders (it works recursively through all folders) that you require with this set of ACL's, then click the button ACL and it will set all files and folders to the set of ACL's you set up in stage 1\r\n"
                  ;

        /// <summary>
        /// The number that will name the next new entry. Because it is static, every ACLDialog
        /// shares it; ReadAcl and restoreBtn_Click reset it to the entry count.
        /// </summary>
        private static int lastAclNr;
		// our ACL representation
		private	AccessControlList accessControlList;
		// the ACL within the above ACL we are editing
		private	ACL currACL = new ACL();   // a blank entry for the controls until one is loaded

		private bool verbose;

        #endregion

        #region Embedded Vars

		/// <summary>
		/// The index into StandardUris taken from the Tag of the checked group radio.
		/// </summary>
		private	int	        iuri;

        #endregion Embedded Vars


        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.writeAcpRadio = new System.Windows.Forms.RadioButton();
            this.readAcpRadio = new System.Windows.Forms.RadioButton();
            this.writeRadio = new System.Windows.Forms.RadioButton();
            this.readRadio = new System.Windows.Forms.RadioButton();
            this.fullRadio = new System.Windows.Forms.RadioButton();
            this.permissionsGroupBox = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.remove = new System.Windows.Forms.Button();
            this.newEntry = new System.Windows.Forms.Button();
            this.bucketTextBox = new System.Windows.Forms.TextBox();
            this.keyTextBox = new System.Windows.Forms.TextBox();
            this.bucketLabel = new System.Windows.Forms.Label();
            this.keyLabel = new System.Windows.Forms.Label();
            this.setButton = new System.Windows.Forms.Button();
            this.errorTextBox = new System.Windows.Forms.TextBox();
            this.newTextBox = new System.Windows.Forms.TextBox();
            this.fullIdGroupBox = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.displayIdTextBox = new System.Windows.Forms.TextBox();
            this.idTextBox = new System.Windows.Forms.TextBox();
            this.uriGroupBox = new System.Windows.Forms.GroupBox();
            this.authenticatedUsersRadioButton = new System.Windows.Forms.RadioButton();
            this.allUsersRadioButton = new System.Windows.Forms.RadioButton();
            this.keepBtn = new System.Windows.Forms.Button();
            this.restoreBtn = new System.Windows.Forms.Button();
            this.listBoxGroupBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.instrACL = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.emailGroupBox = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.emailRdnBtn = new System.Windows.Forms.RadioButton();
            this.grpRdnBtn = new System.Windows.Forms.RadioButton();
            this.idRdnBtn = new System.Windows.Forms.RadioButton();
            this.permissionsGroupBox.SuspendLayout();
            this.fullIdGroupBox.SuspendLayout();
            this.uriGroupBox.SuspendLayout();
            this.listBoxGroupBox.SuspendLayout();
            this.emailGroupBox.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // writeAcpRadio
            // 
            this.writeAcpRadio.AutoSize = true;
            this.writeAcpRadio.Location = new System.Drawing.Point(34, 76);
            this.writeAcpRadio.Name = "writeAcpRadio";
            this.writeAcpRadio.Size = new System.Drawing.Size(74, 17);
            this.writeAcpRadio.TabIndex = 7;
            this.writeAcpRadio.Tag = "WRITE_ACP";
            this.writeAcpRadio.Text = "Write ACP";
            this.writeAcpRadio.UseVisualStyleBackColor = true;
            this.writeAcpRadio.CheckedChanged += new System.EventHandler(this.writeAcpCheckBox_CheckedChanged);
            // 
            // readAcpRadio
            // 
            this.readAcpRadio.AutoSize = true;
            this.readAcpRadio.Location = new System.Drawing.Point(34, 57);
            this.readAcpRadio.Name = "readAcpRadio";
            this.readAcpRadio.Size = new System.Drawing.Size(75, 17);
            this.readAcpRadio.TabIndex = 6;
            this.readAcpRadio.Tag = "READ_ACP";
            this.readAcpRadio.Text = "Read ACP";
            this.readAcpRadio.UseVisualStyleBackColor = true;
            this.readAcpRadio.CheckedChanged += new System.EventHandler(this.readAcpCheckBox_CheckedChanged);
            // 
            // writeRadio
            // 
            this.writeRadio.AutoSize = true;
            this.writeRadio.Location = new System.Drawing.Point(34, 38);
            this.writeRadio.Name = "writeRadio";
            this.writeRadio.Size = new System.Drawing.Size(116, 17);
            this.writeRadio.TabIndex = 5;
            this.writeRadio.Tag = "WRITE";
            this.writeRadio.Text = "Write Bucket / Key";
            this.writeRadio.UseVisualStyleBackColor = true;
            this.writeRadio.CheckedChanged += new System.EventHandler(this.writeCheckBox_CheckedChanged);
            // 
            // readRadio
            // 
            this.readRadio.AutoSize = true;
            this.readRadio.Location = new System.Drawing.Point(34, 19);
            this.readRadio.Name = "readRadio";
            this.readRadio.Size = new System.Drawing.Size(117, 17);
            this.readRadio.TabIndex = 4;
            this.readRadio.Tag = "READ";
            this.readRadio.Text = "Read Bucket / Key";
            this.readRadio.UseVisualStyleBackColor = true;
            this.readRadio.CheckedChanged += new System.EventHandler(this.readCheckBox_CheckedChanged);
            // 
            // fullRadio
            // 
            this.fullRadio.AutoSize = true;
            this.fullRadio.Location = new System.Drawing.Point(34, 95);
            this.fullRadio.Name = "fullRadio";
            this.fullRadio.Size = new System.Drawing.Size(77, 17);
            this.fullRadio.TabIndex = 5;
            this.fullRadio.Tag = "FULL_CONTROL";
            this.fullRadio.Text = "Full Control";
            this.fullRadio.UseVisualStyleBackColor = true;
            this.fullRadio.CheckedChanged += new System.EventHandler(this.fullCheckBox_CheckedChanged);
            // 
            // permissionsGroupBox
            // 
            this.permissionsGroupBox.Controls.Add(this.fullRadio);
            this.permissionsGroupBox.Controls.Add(this.writeAcpRadio);
            this.permissionsGroupBox.Controls.Add(this.readRadio);
            this.permissionsGroupBox.Controls.Add(this.writeRadio);
            this.permissionsGroupBox.Controls.Add(this.readAcpRadio);
            this.permissionsGroupBox.Location = new System.Drawing.Point(12, 30);
            this.permissionsGroupBox.Name = "permissionsGroupBox";
            this.permissionsGroupBox.Size = new System.Drawing.Size(211, 124);
            this.permissionsGroupBox.TabIndex = 8;
            this.permissionsGroupBox.TabStop = false;
            this.permissionsGroupBox.Text = "Permissions";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(10, 20);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(62, 95);
            this.listBox1.TabIndex = 13;
            this.listBox1.DoubleClick += new System.EventHandler(this.ACLs_DoubleClick);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(504, 268);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 15;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // remove
            // 
            this.remove.Location = new System.Drawing.Point(83, 90);
            this.remove.Name = "remove";
            this.remove.Size = new System.Drawing.Size(75, 23);
            this.remove.TabIndex = 17;
            this.remove.Text = "Remove";
            this.remove.UseVisualStyleBackColor = true;
            this.remove.Click += new System.EventHandler(this.remove_Click);
            // 
            // newEntry
            // 
            this.newEntry.Location = new System.Drawing.Point(83, 59);
            this.newEntry.Name = "newEntry";
            this.newEntry.Size = new System.Drawing.Size(75, 23);
            this.newEntry.TabIndex = 18;
            this.newEntry.Text = "new";
            this.newEntry.UseVisualStyleBackColor = true;
            this.newEntry.Click += new System.EventHandler(this.newEntry_Click);
            // 
            // bucketTextBox
            // 
            this.bucketTextBox.Location = new System.Drawing.Point(73, 5);
            this.bucketTextBox.Name = "bucketTextBox";
            this.bucketTextBox.ReadOnly = true;
            this.bucketTextBox.Size = new System.Drawing.Size(150, 20);
            this.bucketTextBox.TabIndex = 20;
            // 
            // keyTextBox
            // 
            this.keyTextBox.Location = new System.Drawing.Point(267, 3);
            this.keyTextBox.Name = "keyTextBox";
            this.keyTextBox.ReadOnly = true;
            this.keyTextBox.Size = new System.Drawing.Size(312, 20);
            this.keyTextBox.TabIndex = 21;
            // 
            // bucketLabel
            // 
            this.bucketLabel.AutoSize = true;
            this.bucketLabel.Location = new System.Drawing.Point(21, 10);
            this.bucketLabel.Name = "bucketLabel";
            this.bucketLabel.Size = new System.Drawing.Size(41, 13);
            this.bucketLabel.TabIndex = 22;
            this.bucketLabel.Text = "Bucket";
            // 
            // keyLabel
            // 
            this.keyLabel.AutoSize = true;
            this.keyLabel.Location = new System.Drawing.Point(228, 10);
            this.keyLabel.Name = "keyLabel";
            this.keyLabel.Size = new System.Drawing.Size(25, 13);
            this.keyLabel.TabIndex = 23;
            this.keyLabel.Text = "Key";
            // 
            // setButton
            // 
            this.setButton.Location = new System.Drawing.Point(170, 31);
            this.setButton.Name = "setButton";
            this.setButton.Size = new System.Drawing.Size(75, 23);
            this.setButton.TabIndex = 25;
            this.setButton.Text = "Set ACL";
            this.setButton.UseVisualStyleBackColor = true;
            this.setButton.Click += new System.EventHandler(this.setButton_Click);
            // 
            // errorTextBox
            // 
            this.errorTextBox.Location = new System.Drawing.Point(12, 298);
            this.errorTextBox.Multiline = true;
            this.errorTextBox.Name = "errorTextBox";
            this.errorTextBox.ReadOnly = true;
            this.errorTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.errorTextBox.Size = new System.Drawing.Size(604, 179);
            this.errorTextBox.TabIndex = 26;
            this.errorTextBox.Text = "Errors";
            // 
            // newTextBox
            // 
            this.newTextBox.Location = new System.Drawing.Point(83, 33);
            this.newTextBox.Name = "newTextBox";
            this.newTextBox.ReadOnly = true;
            this.newTextBox.Size = new System.Drawing.Size(75, 20);
            this.newTextBox.TabIndex = 27;
            // 
            // fullIdGroupBox
            // 
            this.fullIdGroupBox.Controls.Add(this.label2);
            this.fullIdGroupBox.Controls.Add(this.label1);
            this.fullIdGroupBox.Controls.Add(this.displayIdTextBox);
            this.fullIdGroupBox.Controls.Add(this.idTextBox);
            this.fullIdGroupBox.Location = new System.Drawing.Point(277, 81);
            this.fullIdGroupBox.Name = "fullIdGroupBox";
            this.fullIdGroupBox.Size = new System.Drawing.Size(339, 70);
            this.fullIdGroupBox.TabIndex = 28;
            this.fullIdGroupBox.TabStop = false;
            this.fullIdGroupBox.Text = "Grantee - Full ID";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Display Id";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Id";
            // 
            // displayIdTextBox
            // 
            this.displayIdTextBox.Location = new System.Drawing.Point(66, 41);
            this.displayIdTextBox.Name = "displayIdTextBox";
            this.displayIdTextBox.Size = new System.Drawing.Size(231, 20);
            this.displayIdTextBox.TabIndex = 14;
            this.displayIdTextBox.TextChanged += new System.EventHandler(this.displayIdTextBox_TextChanged);
            // 
            // idTextBox
            // 
            this.idTextBox.Location = new System.Drawing.Point(66, 17);
            this.idTextBox.Name = "idTextBox";
            this.idTextBox.Size = new System.Drawing.Size(231, 20);
            this.idTextBox.TabIndex = 13;
            this.idTextBox.TextChanged += new System.EventHandler(this.idTextBox_TextChanged);
            // 
            // uriGroupBox
            // 
            this.uriGroupBox.Controls.Add(this.authenticatedUsersRadioButton);
            this.uriGroupBox.Controls.Add(this.allUsersRadioButton);
            this.uriGroupBox.Location = new System.Drawing.Point(282, 158);
            this.uriGroupBox.Name = "uriGroupBox";
            this.uriGroupBox.Size = new System.Drawing.Size(339, 58);
            this.uriGroupBox.TabIndex = 29;
            this.uriGroupBox.TabStop = false;
            this.uriGroupBox.Text = "Grantee - Group URI";
            // 
            // authenticatedUsersRadioButton
            // 
            this.authenticatedUsersRadioButton.AutoSize = true;
            this.authenticatedUsersRadioButton.Location = new System.Drawing.Point(17, 39);
            this.authenticatedUsersRadioButton.Name = "authenticatedUsersRadioButton";
            this.authenticatedUsersRadioButton.Size = new System.Drawing.Size(121, 17);
            this.authenticatedUsersRadioButton.TabIndex = 1;
            this.authenticatedUsersRadioButton.TabStop = true;
            this.authenticatedUsersRadioButton.Tag = "1";
            this.authenticatedUsersRadioButton.Text = "Authenticated Users";
            this.authenticatedUsersRadioButton.UseVisualStyleBackColor = true;
            this.authenticatedUsersRadioButton.CheckedChanged += new System.EventHandler(this.authenticatedUsersRadioButton_CheckedChanged);
            // 
            // allUsersRadioButton
            // 
            this.allUsersRadioButton.AutoSize = true;
            this.allUsersRadioButton.Location = new System.Drawing.Point(17, 19);
            this.allUsersRadioButton.Name = "allUsersRadioButton";
            this.allUsersRadioButton.Size = new System.Drawing.Size(66, 17);
            this.allUsersRadioButton.TabIndex = 0;
            this.allUsersRadioButton.TabStop = true;
            this.allUsersRadioButton.Tag = "0";
            this.allUsersRadioButton.Text = "All Users";
            this.allUsersRadioButton.UseVisualStyleBackColor = true;
            this.allUsersRadioButton.CheckedChanged += new System.EventHandler(this.allUsersRadioButton_CheckedChanged);
            // 
            // keepBtn
            // 
            this.keepBtn.Location = new System.Drawing.Point(170, 90);
            this.keepBtn.Name = "keepBtn";
            this.keepBtn.Size = new System.Drawing.Size(75, 23);
            this.keepBtn.TabIndex = 31;
            this.keepBtn.Text = "Keep";
            this.keepBtn.UseVisualStyleBackColor = true;
            this.keepBtn.Click += new System.EventHandler(this.keepBtn_Click);
            // 
            // restoreBtn
            // 
            this.restoreBtn.Location = new System.Drawing.Point(170, 59);
            this.restoreBtn.Name = "restoreBtn";
            this.restoreBtn.Size = new System.Drawing.Size(75, 23);
            this.restoreBtn.TabIndex = 32;
            this.restoreBtn.Text = "Restore";
            this.restoreBtn.UseVisualStyleBackColor = true;
            this.restoreBtn.Click += new System.EventHandler(this.restoreBtn_Click);
            // 
            // listBoxGroupBox
            // 
            this.listBoxGroupBox.Controls.Add(this.label3);
            this.listBoxGroupBox.Controls.Add(this.newEntry);
            this.listBoxGroupBox.Controls.Add(this.listBox1);
            this.listBoxGroupBox.Controls.Add(this.remove);
            this.listBoxGroupBox.Controls.Add(this.restoreBtn);
            this.listBoxGroupBox.Controls.Add(this.keepBtn);
            this.listBoxGroupBox.Controls.Add(this.newTextBox);
            this.listBoxGroupBox.Controls.Add(this.setButton);
            this.listBoxGroupBox.Location = new System.Drawing.Point(12, 160);
            this.listBoxGroupBox.Name = "listBoxGroupBox";
            this.listBoxGroupBox.Size = new System.Drawing.Size(259, 128);
            this.listBoxGroupBox.TabIndex = 35;
            this.listBoxGroupBox.TabStop = false;
            this.listBoxGroupBox.Text = "List ACLs";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(84, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 33;
            this.label3.Text = "Current ACL";
            // 
            // instrACL
            // 
            this.instrACL.Location = new System.Drawing.Point(294, 268);
            this.instrACL.Name = "instrACL";
            this.instrACL.Size = new System.Drawing.Size(75, 23);
            this.instrACL.TabIndex = 36;
            this.instrACL.Text = "Instructions";
            this.instrACL.UseVisualStyleBackColor = true;
            this.instrACL.Click += new System.EventHandler(this.instrACL_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(404, 270);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 37;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // emailGroupBox
            // 
            this.emailGroupBox.Controls.Add(this.label4);
            this.emailGroupBox.Controls.Add(this.emailTextBox);
            this.emailGroupBox.Location = new System.Drawing.Point(282, 221);
            this.emailGroupBox.Name = "emailGroupBox";
            this.emailGroupBox.Size = new System.Drawing.Size(339, 40);
            this.emailGroupBox.TabIndex = 38;
            this.emailGroupBox.TabStop = false;
            this.emailGroupBox.Text = "Grantee - EMail";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "EMail";
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new System.Drawing.Point(66, 15);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new System.Drawing.Size(267, 20);
            this.emailTextBox.TabIndex = 0;
            this.emailTextBox.TextChanged += new System.EventHandler(this.emailTextBox_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.emailRdnBtn);
            this.groupBox2.Controls.Add(this.grpRdnBtn);
            this.groupBox2.Controls.Add(this.idRdnBtn);
            this.groupBox2.Location = new System.Drawing.Point(277, 31);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(338, 35);
            this.groupBox2.TabIndex = 39;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Grantee";
            // 
            // emailRdnBtn
            // 
            this.emailRdnBtn.AutoSize = true;
            this.emailRdnBtn.Location = new System.Drawing.Point(232, 13);
            this.emailRdnBtn.Name = "emailRdnBtn";
            this.emailRdnBtn.Size = new System.Drawing.Size(51, 17);
            this.emailRdnBtn.TabIndex = 2;
            this.emailRdnBtn.Text = "EMail";
            this.emailRdnBtn.UseVisualStyleBackColor = true;
            this.emailRdnBtn.CheckedChanged += new System.EventHandler(this.emailRdnBtn_CheckedChanged);
            // 
            // grpRdnBtn
            // 
            this.grpRdnBtn.AutoSize = true;
            this.grpRdnBtn.Location = new System.Drawing.Point(172, 13);
            this.grpRdnBtn.Name = "grpRdnBtn";
            this.grpRdnBtn.Size = new System.Drawing.Size(54, 17);
            this.grpRdnBtn.TabIndex = 1;
            this.grpRdnBtn.Text = "Group";
            this.grpRdnBtn.UseVisualStyleBackColor = true;
            this.grpRdnBtn.CheckedChanged += new System.EventHandler(this.grpRdnBtn_CheckedChanged);
            // 
            // idRdnBtn
            // 
            this.idRdnBtn.AutoSize = true;
            this.idRdnBtn.Checked = true;
            this.idRdnBtn.Location = new System.Drawing.Point(116, 13);
            this.idRdnBtn.Name = "idRdnBtn";
            this.idRdnBtn.Size = new System.Drawing.Size(36, 17);
            this.idRdnBtn.TabIndex = 0;
            this.idRdnBtn.TabStop = true;
            this.idRdnBtn.Text = "ID";
            this.idRdnBtn.UseVisualStyleBackColor = true;
            this.idRdnBtn.CheckedChanged += new System.EventHandler(this.idRdnBtn_CheckedChanged);
            // 
            // ACLDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 501);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.emailGroupBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.instrACL);
            this.Controls.Add(this.listBoxGroupBox);
            this.Controls.Add(this.uriGroupBox);
            this.Controls.Add(this.fullIdGroupBox);
            this.Controls.Add(this.errorTextBox);
            this.Controls.Add(this.keyLabel);
            this.Controls.Add(this.bucketLabel);
            this.Controls.Add(this.keyTextBox);
            this.Controls.Add(this.bucketTextBox);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.permissionsGroupBox);
            this.Name = "ACLDialog";
            this.Text = "Access Control Lists (ACL) Dialog";
            this.Load += new System.EventHandler(this.aclLoad);
            this.permissionsGroupBox.ResumeLayout(false);
            this.permissionsGroupBox.PerformLayout();
            this.fullIdGroupBox.ResumeLayout(false);
            this.fullIdGroupBox.PerformLayout();
            this.uriGroupBox.ResumeLayout(false);
            this.uriGroupBox.PerformLayout();
            this.listBoxGroupBox.ResumeLayout(false);
            this.listBoxGroupBox.PerformLayout();
            this.emailGroupBox.ResumeLayout(false);
            this.emailGroupBox.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


        #region Constructor

		public ACLDialog()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

            // A set kept in an earlier showing stays kept: LoadAnAcl enables Restore for it.
            iuri = 0;

		}

        #endregion

        #region Accesors

		/// <summary>
		/// WriteAcls reads the list through this property, and the CanBtn check and the canned
		/// handlers use it too.
		/// </summary>
		public AccessControlList AccessControlList
		{
			get { return accessControlList; }
			set { accessControlList = value; }
		}

		/// <summary>
		/// Bucket and Key must be set before the form is shown, because aclLoad reads the two text
		/// boxes to fetch the list.
		/// </summary>
		public string Bucket
		{
			set { bucketTextBox.Text = value; }
		}
	
		public string Key
		{
			set { keyTextBox.Text = value; }
		}

        #endregion

        #region Events 
        #region Ok and Cancel Events

		private void Ok_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

        #endregion

        #region ACL Load

		/// <summary>
		/// Empties the message box before reading, so it afterwards holds either the raw reply or
		/// the failure text.
		/// </summary>
		private void aclLoad(object sender, System.EventArgs e)
		{
			errorTextBox.Text = "";
			ReadAcl();
		}

        #endregion Acl Load   

        #region Read ACL

        /// <summary>
        /// Opens a fresh connection on every call and encodes both names before the request. Any
        /// exception from the connection goes up to the caller.
        /// </summary>
        public static AclResponse ReadAcl(string bucketName, string key)
        {
            AWSAuthConnection conn = new AWSAuthConnection();
            conn.Init();
            return conn.getACL(Ut.EncodeBucketName(bucketName), Ut.EncodeName(key), null);
        }

		/// <summary>
		/// Returns false in three cases: the read throws, the status is not OK, or the list has no
		/// entries. Only the first case writes a message. In the other two the list box stays empty
		/// and currACL is never set.
		/// </summary>
		private bool ReadAcl()
		{
            AclResponse response = null;
            try
            {
                response = ReadAcl(bucketTextBox.Text, keyTextBox.Text);
            }
            catch
            {
                DialogResult = DialogResult.None;
                errorTextBox.Text = "Failed to Read ACL";
                return false;
            }

			if (response.Status != HttpStatusCode.OK)
			{
                return false;
			}
			accessControlList = response.AccessControlList;

			if (accessControlList.ACLs.Count == 0)
			{
                return false;
            }

			string key1 = "";

            // The first key in enumeration order becomes the entry shown at start, and every key
            // is added to the list box.
            foreach (string key in accessControlList.ACLs.Keys)
            {
                if (key1 == "")
                {
                    key1 = key;
                }
                listBox1.Items.Add(key);
            }

            // Example: a list read with three entries sets this to 3, so the next "new" creates
            // entry "3".
            lastAclNr = accessControlList.ACLs.Count;

			LoadAnAcl(accessControlList.ACLs[key1]);

			// Shows the raw XML of the reply so the user can compare it with the controls.
			errorTextBox.Text = response.RawBucketXML;

            return true;
        }

        #endregion ReadAcl

        #region Load One ACL

        /// <summary>
        /// All three buttons are cleared first, then the one for tg is checked. Its CheckedChanged
        /// handler therefore runs last and leaves the matching GranteeType, UriXsiType and enabled
        /// group box on currACL.
        /// </summary>
        private void SetRdnBtn(ACL.TypeGrantee tg)
        {
            idRdnBtn.Checked    = false;
            grpRdnBtn.Checked   = false;
            emailRdnBtn.Checked = false;

            switch (tg)
            {
                case ACL.TypeGrantee.FullID:
                    idRdnBtn.Checked = true;
                    break;
                case ACL.TypeGrantee.Group:
                    grpRdnBtn.Checked = true;
                    break;
                case ACL.TypeGrantee.EMail:
                    emailRdnBtn.Checked = true;
                    break;
            }
            return;
        }

        private void LoadAnAcl(ACL acl)
		{
			// currACL must be assigned before any control is changed below. Setting radios and
			// text boxes fires their handlers, and those handlers write into currACL.
			currACL = acl;

            // Restore is usable only when a list has been kept through Keep.
            restoreBtn.Enabled = Options.OptAccessControlList != null;

            SetRdnBtn(acl.GranteeType);

            switch (acl.GranteeType)
            {
                case ACL.TypeGrantee.FullID:

                    if ((acl.Owner != null) && (acl.Id != null))
				    {
					    displayIdTextBox.Text = acl.DisplayName;
					    idTextBox.Text		  = acl.Id;
                        uriGroupBox.Enabled   = false;
				    }

                    break;

                case ACL.TypeGrantee.Group:

					// Checking either group radio fires allUsersRadioButton_CheckedChanged, which
					// writes the matching URI back into currACL.
					allUsersRadioButton.Checked			= false;

					if (acl.Uri == "http://acs.amazonaws.com/groups/global/AllUsers")
					{
						allUsersRadioButton.Checked = true;
					}
					else if (acl.Uri == "http://acs.amazonaws.com/groups/global/AuthenticatedUsers")
					{
						authenticatedUsersRadioButton.Checked = true;
					}
                    uriGroupBox.Enabled = true;
                    break;

                case ACL.TypeGrantee.EMail:

                    // Filling the box fires emailTextBox_TextChanged, which writes the same
                    // address back into the entry.
                    emailTextBox.Text = acl.Email;
                    emailGroupBox.Enabled = true;

                    break;

                default:
                    break;
            }

            // The permission box stays disabled unless Permission is one of the five known names.
            // Example: an entry whose Permission is "" loads with the permission radios locked.
            permissionsGroupBox.Enabled			= false;

			// This text box holds the list-box key of the current entry, and remove_Click uses it
			// to find the entry to delete.
			newTextBox.Text = acl.NameForListBox;

			switch (acl.Permission)
			{
				case "FULL_CONTROL":
					fullRadio.Checked				= true;
                    permissionsGroupBox.Enabled     = true;
					break;
				case "READ":
					readRadio.Checked				= true;
                    permissionsGroupBox.Enabled     = true;
                    break;
				case "READ_ACP":
					readAcpRadio.Checked			= true;
                    permissionsGroupBox.Enabled     = true;
                    break;
				case "WRITE":
					writeRadio.Checked				= true;
                    permissionsGroupBox.Enabled     = true;
                    break;
				case "WRITE_ACP":
					writeAcpRadio.Checked			= true;
                    permissionsGroupBox.Enabled     = true;
                    break;
				default:
					break;
			}
 		}

        #endregion

        #region Write ACL

		private bool WriteAcls()
		{
            // The warning only informs the user. The write still goes ahead.
            if ((AccessControlList.CanBtn) && (AccessControlList.ACLs.Count > 1))
            {
                MessageBox.Show("You have specified a canned ACL with other normal ACLs. Canned ACLs override all other ACLs. Use numerous normal ACLs or one canned ACL. Be patient this may fail!!", "Wrong mix of ACLs", MessageBoxButtons.OK); 
            }

            AutoResetEvent are = new AutoResetEvent(false);

            // For the duration of the order, Options.OptAccessControlList holds the dialog's list.
            // After the wait, the kept set saved in tmpAcl is put back.
            AccessControlList tmpAcl = Options.OptAccessControlList;

            Options.OptAccessControlList = AccessControlList;

            // The target path is "/$/" followed by the bucket and the key. Example: bucket "b"
            // with key "k/x" gives "/$/b/k/x".
            Order o = new OrdWriteAclDlg(Operations.OpDlgWriteAcl, FHOperations.FHDlgWriteAcl, "/$/"+bucketTextBox.Text+"/"+keyTextBox.Text);

            List<Order> l = new List<Order>();
            l.Add(o);
            WorkSheet w = new WorkSheet(Operations.OpDlgWriteAcl, l);
            w.are = are;

            // The worksheet, which carries one order and the wait event, is handed to the central
            // thread's queue as an edited worksheet.
            CentralCommMsg ccm = new CentralCommMsg(CMType.WorkSheetEditted, w);

            ccm.status = true;
            ThreadCentral.QueueMC.Produce(ccm);

            // The UI thread is blocked in 100 ms waits until the worker sets the event.
            do
            {

            } while (!are.WaitOne(100, false));

            l.Clear();
            Options.OptAccessControlList = tmpAcl;

            // Options.Answer is read only after the event is set, so it holds the reply to this
            // write. The method returns true whatever the outcome.
            errorTextBox.Text = Options.Answer;

            return true;
		}

        #endregion Write ACL

        #region Uri and Attribute Uri
        /// <summary>
        /// An index outside the array throws IndexOutOfRangeException.
        /// </summary>
        private string Uri(int index)
		{
			return StandardUris[index];
		}

		private string AttributeUri(int index)
		{
			return AttributeUris[index];
		}

        #endregion Uri and Attribute Uri


        #region ACLs Admin

        /// <summary>
        /// SelectedItem is null when the double-click lands on no item, and nothing is loaded in
        /// that case.
        /// </summary>
        private void ACLs_DoubleClick(object sender, System.EventArgs e)
        {
            string key = (string)listBox1.SelectedItem;
            if (key == null)
            {
                return;
            }
            LoadAnAcl(accessControlList.ACLs[key]);
        }

        /// <summary>
        /// The counter is advanced before the duplicate check, so a clash skips that name. Example:
        /// if "3" already exists, nothing is added, and the next click tries "4". The new entry is
        /// built from currACL, so an entry must already be loaded.
        /// </summary>
        private void newEntry_Click(object sender, System.EventArgs e)
		{

			string s = lastAclNr.ToString();
			lastAclNr++;
			if (listBox1.FindStringExact(s) != -1)
			{
				return;
			}
			ACL acl = new ACL(currACL);
			acl.NameForListBox = s;
			listBox1.Items.Add(s);
			accessControlList.ACLs.Add(s, acl);
			LoadAnAcl(accessControlList.ACLs[s]);
		}

        /// <summary>
        /// Nothing happens when there is no current name, when only one entry is left, or when the
        /// name is not in the list. After a removal, the first remaining key is loaded. Example:
        /// entries "0" and "1", remove "1", and "0" becomes current.
        /// </summary>
        private void remove_Click(object sender, System.EventArgs e)
		{
			if (newTextBox.Text == "")
			{
				return;
			}

			if (listBox1.Items.Count < 2)		// don't allow none anymore
			{
				return;
			}
			if (listBox1.FindStringExact(newTextBox.Text) == -1)
			{
				return;
			}
			listBox1.Items.Remove(newTextBox.Text);
			accessControlList.ACLs.Remove(newTextBox.Text);
			LoadAnAcl(accessControlList.ACLs[accessControlList.ACLs.Keys[0]]);
		}

		private void setButton_Click(object sender, System.EventArgs e)
		{
			// "Trying .." stays visible only until WriteAcls writes the worker's answer to the
			// same box.
			errorTextBox.Text = "Trying ..";
            WriteAcls();
		}

        #endregion

        // Set permission Radio Button
        #region Radio Buttons Permission
        private void setRadio(System.Windows.Forms.RadioButton radio)
		{
			// Each permission radio's Tag holds the permission name that is stored, such as
			// "WRITE_ACP". An unchecked event stores an empty string.
			if (radio.Checked)
			{
				currACL.Permission = (string)radio.Tag;
			}
			else
			{
				currACL.Permission = "";
			}
		}

        private void readCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton radio = (System.Windows.Forms.RadioButton)sender;
            setRadio(radio);
        }

        private void writeCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton radio = (System.Windows.Forms.RadioButton)sender;
            setRadio(radio);
        }

        private void readAcpCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton radio = (System.Windows.Forms.RadioButton)sender;
            setRadio(radio);
        }

        private void writeAcpCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton radio = (System.Windows.Forms.RadioButton)sender;
            setRadio(radio);
        }

        private void fullCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton radio = (System.Windows.Forms.RadioButton)sender;
            setRadio(radio);
        }
        #endregion Radio Buttons


        #region Set Uri Radio Buttons
        private void allUsersRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.RadioButton rb = (System.Windows.Forms.RadioButton)sender;
			if (rb.Checked)
			{
				// Only the checked button acts, so the event from the button being unchecked
				// changes nothing. Example: Authenticated Users has Tag "1", giving
				// StandardUris[1].
				iuri = int.Parse((string)(rb.Tag));
				currACL.Uri = Uri(iuri);
			}
		}

		private void authenticatedUsersRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			allUsersRadioButton_CheckedChanged(sender, e);
		}

        #endregion Uri Test Boxes
		/// <summary>
		/// The Owner is created on the first keystroke when the entry has none. This also runs when
		/// LoadAnAcl fills the box.
		/// </summary>
		private void idTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (currACL.Owner == null)
			{
				currACL.Owner = new Owner();
			}
			currACL.Owner.Id = idTextBox.Text;
		}

		private void displayIdTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if (currACL.Owner == null)
			{
				currACL.Owner = new Owner();
			}
			currACL.Owner.DisplayName = displayIdTextBox.Text;
		}


        #region keep and restore button
        /// <summary>
        /// Returns when the kept set is empty. Otherwise it makes the kept set the dialog's list,
        /// rebuilds the list box, resets the name counter to the entry count and loads the first
        /// key.
        /// </summary>
        private void restoreBtn_Click(object sender, System.EventArgs e)
        {
            if (Options.OptAccessControlList.ACLs.Count == 0)
            {
                return;
            }

            accessControlList = Options.OptAccessControlList;
            listBox1.Items.Clear();
            foreach (string key in accessControlList.ACLs.Keys)
            {
                listBox1.Items.Add(key);
            }

            lastAclNr = accessControlList.ACLs.Count;
            LoadAnAcl(accessControlList.ACLs[accessControlList.ACLs.Keys[0]]);
        }

        /// <summary>
        /// Publishes the dialog's current list as the kept set that other parts of the program read
        /// through Options.
        /// </summary>
        private void keepBtn_Click(object sender, System.EventArgs e)
        {
            Options.OptAccessControlList = accessControlList;
            restoreBtn.Enabled = true;
        }

        #endregion Keep and Resore

        #region Immaterial
        #region Not Applicable

        #region Canned Radio Test Boxes
        private void privateRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            publicWriteRadioButton_CheckedChanged(sender, e);
        }

        private void publicReadRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            publicWriteRadioButton_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Every canned radio handler forwards here. The checked radio's Tag becomes
        /// AccessControlList.Canned, and WriteAcls checks the canned flag against the entry count.
        /// </summary>
        private void publicWriteRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton rb = (System.Windows.Forms.RadioButton)sender;

            if (rb.Checked)
            {
                AccessControlList.Canned = (string)rb.Tag;
            }
        }

        private void authenticatedReadRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            publicWriteRadioButton_CheckedChanged(sender, e);
        }

        private void noneCannedRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            publicWriteRadioButton_CheckedChanged(sender, e);
        }

        private void verboseCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            verbose = !verbose;
        }

        #endregion Canned Radio Test Boxes
        #endregion Not Applicable

        #endregion Immaterial

        #endregion Events

        #region Help Text
        /// <summary>
        /// The help text replaces whatever reply or error the message box held.
        /// </summary>
        private void instrACL_Click(object sender, System.EventArgs e)
        {
            errorTextBox.Text = instrText;
        }
        #endregion


        /// <summary>
        /// Closes with OK but does not keep anything. Only Keep stores the list in Options.
        /// </summary>
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sets the grantee type to a full ID with type name index 0, and leaves only the ID fields
        /// editable.
        /// </summary>
        private void idRdnBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            currACL.GranteeType = ACL.TypeGrantee.FullID;

            fullIdGroupBox.Enabled = true;
            uriGroupBox.Enabled = false;
            emailGroupBox.Enabled = false;
            currACL.UriXsiType = AttributeUri(0);
        }

        /// <summary>
        /// Sets the grantee type to a group with index 1, and leaves only the URI radios editable.
        /// </summary>
        private void grpRdnBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            currACL.GranteeType = ACL.TypeGrantee.Group;
            fullIdGroupBox.Enabled = false;
            uriGroupBox.Enabled = true;
            emailGroupBox.Enabled = false;
            currACL.UriXsiType = AttributeUri(1);
        }

        /// <summary>
        /// Sets the grantee type to e-mail with index 2, and leaves only the address box editable.
        /// </summary>
        private void emailRdnBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            currACL.GranteeType = ACL.TypeGrantee.EMail;
            uriGroupBox.Enabled = false;
            fullIdGroupBox.Enabled = false;
            emailGroupBox.Enabled = true;
            currACL.UriXsiType = AttributeUri(2);

        }

        private void emailTextBox_TextChanged(object sender, System.EventArgs e)
        {
            currACL.Email = emailTextBox.Text;
        }
	}
}
