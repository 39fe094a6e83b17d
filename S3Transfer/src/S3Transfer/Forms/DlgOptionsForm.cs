/*
 * Holds the options dialog that the caller fills through public properties, shows modally and
 * reads back when the result is Yes. Many properties read and write their controls directly, while
 * the access codes, canned value, mode, crypto array and encryption index sit in fields that
 * Options_Load copies into the controls. Options_Load runs when the form is first shown and
 * selects the canned, encryption and key radios from those fields. Radio handlers then update the
 * fields as the user clicks. Every tab's Ok button runs Ok_Click and every Cancel runs
 * Cancel_Click, so one Ok commits all tabs. TestS3_Click tries the typed codes against S3 and then
 * puts back the saved key pair in Options.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;

using OptionsSpace;

namespace S3Transfer.Forms
{
    public class DlgOptionsForm : Form
    {

        #region Properties

        // Access ID key
        private string accessId;

        // Secret key
        private string secretKey;

        // Canned value for permissions new objects.
        private string canned;

        /// <summary>
        /// Set only by the caller or by backupModeRadio_CheckedChanged, which converts a radio's
        /// Tag string with StringToS3Type.
        /// </summary>
        private AmazonFileSystem.S3Type mode;

        /// <summary>
        /// One key-password and IV pair per encryption type, indexed by cryptoStreamEncryptionType.
        /// The radio handlers use indexes 1 to 5, so the caller must supply an array with at least
        /// six entries before the form loads.
        /// </summary>
        private CryptoArrays[] cryptoPassIV;

        /// <summary>
        /// Index into cryptoPassIV for the algorithm whose values the password and IV boxes show.
        /// The radio handlers change it as soon as a radio is checked, before Ok or Cancel.
        /// </summary>
        private int cryptoStreamEncryptionType;




        #endregion

        #region Controls

        /// <summary>
        /// Stays null unless components are added to it; Dispose checks for null before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox AcessKey;
        private TextBox SecretAccessKey;
        private Label label1;
        private Label label2;
        private Button accessCodesOk;
        private Button accessCodesCancel;
        private Button TestS3;
        private TabControl tabControl;
        private TabPage accessCodes;
        private TabPage transferOptions;
        private Label label3;
        private TabPage advanced;
        private Label label4;
        private NumericTextBox zipTextBox;
        private TextBox conTextBox;
        private Label label6;
        private Label label5;
        private TextBox proTextBox;
        private Button TransferOptions_Ok;
        private CheckBox cacheingItems;
        private CheckBox timeInUtc;
        private TabPage synchronisation;
        private Button advanced_Ok;
        private Button advanced_Cancel;
        private Button synch_Ok;
        private Button synch_Cancel;
        private GroupBox synchGroupBox;
        private RadioButton remoteSynchMkr;
        private RadioButton localSynchMkr;
        private GroupBox deletionOptionBox;
        private CheckBox inhibitRemoteDeletionsCheckBox;
        private CheckBox inhibitLocalDeletionsCheckBox;
        private RadioButton trueSynchronization;
        private Label label8;
        private NumericTextBox fileSizeGB;
        private TabPage cannedPolicyTab;
        private GroupBox cannedGroupBox;
        private RadioButton noneCannedRadioButton;
        private RadioButton authenticatedReadRadioButton;
        private RadioButton publicReadWriteRadioButton;
        private RadioButton publicReadRadioButton;
        private RadioButton privateRadioButton;
        private Button canned_Ok;
        private Button cannedCancel;
        private Button transferOptions_Cancel;
        private CheckBox nagleOffCheckBox;
        private CheckBox md5HashForFileCheckBox;
        private Label label11;
        private Label label12;
        private TextBox proSynchTextBox;
        private TextBox conSynchTextBox;
        private TextBox proAdvTextBox;
        private TextBox conAdvTextBox;
        private Label label14;
        private Label label13;
        private Label label17;
        private NumericTextBox uploadBufferSize;
        private Label label16;
        private NumericTextBox downloadBufferSize;
        private Label label18;
        private NumericTextBox splitSizeTextBox;
        private TabPage timeouts;
        private Label label10;
        private Label label9;
        private NumericTextBox repeatTimeoutTextBox;
        private NumericTextBox repeatsTextBox;
        private Label label7;
        private NumericTextBox guiTimeout;
        private Label label19;
        private NumericTextBox downloadNormalTimeout;
        private Label label21;
        private NumericTextBox downloadSplitTimeout;
        private Label label20;
        private NumericTextBox downloadSplitReadWriteTimeout;
        private NumericTextBox guiReadWriteTimeout;
        private NumericTextBox uploadTimeout;
        private Label label22;
        private NumericTextBox uploadReadWriteTimeout;
        private NumericTextBox downloadNormalReadWriteTimeout;
        private Label label15;
        private Label label23;
        private Button timeouts_cancel;
        private Button timeouts_ok;
        private Label label24;
        private Label label28;
        private Label label27;
        private Label label26;
        private Label label25;
        private NumericTextBox numericBalls;
        private Label label29;
        private TabPage security;
        private RadioButton rc2Radio;
        private RadioButton rijndaelRadio;
        private RadioButton des3Radio;
        private RadioButton desRadio;
        private CheckBox rc4EncryptionCheckBox;
        private Button Cancel_Sec;
        private Button Ok_Sec;
        private Label label31;
        private Label label30;
        private TextBox passwordTextBox;
        private TextBox ivTextBox;
        private TextBox rijDescr;
        private TextBox rc2Descr;
        private TextBox des3Descr;
        private TextBox desDescr;
        private TextBox securityDescr;
        private TextBox textBox1;
        private RadioButton rc4Radio;
        private CheckBox foreignCheckBox;
        private CheckBox storePasswordBox;
        private CheckBox DBForDisplayCheckBox;
        private Label label32;
        private TextBox textBoxOldSecret;
        private CheckBox sslCheckBox;
        private Label label33;
        private CheckBox itemsInLowerCaseChkBox;
        private CheckBox emptyFolderOpCheckBox;
        private CheckBox showDirectoryMkrsBox;
        private CheckBox DeleteOldStyleFolderMkrBox;
        private ComboBox locComboBox;
        private Label label34;
        private NumericTextBox responseNumericTextBox;
        private CheckBox InhibitForceOverwriteRemoteOldCheckBox;
        private CheckBox InhibitForceOverwriteLocalOldCheckBox;
        private Label label35;
        private NumericTextBox requestStreamNumericTextBox;
        private Label label36;
        private NumericTextBox chkUpdatesNumericTextBox;

        #endregion

        /// <summary>
        /// Field-backed: Options_Load copies it into the masked box, and only Ok_Click reads the
        /// box back, trimmed. Setting it after the form has loaded does not change the box.
        /// </summary>
        public string SecretKey
        {
            get
            {
                return secretKey;
            }
            set
            {
                secretKey = value;
            }
        }

        public string AccessID
        {
            get
            {
                return accessId;
            }
            set
            {
                accessId = value;
            }

        }

        /// <summary>
        /// Reads the combo box Text rather than the selected item, so it returns whatever string is
        /// typed or set, not only the listed US or EU.
        /// </summary>
        public string LocationS3
        {
            get
            {
                return locComboBox.Text;
            }
            set
            {
               locComboBox.Text = value;
            }
        }

        /// <summary>
        /// Canned ACL string. setupCanned reads it on load, and each canned radio's CheckedChanged
        /// overwrites it with that radio's Tag. It therefore changes as soon as the user clicks,
        /// even if the dialog is later cancelled.
        /// </summary>
        public string Canned
        {
            get
            {
                return canned;
            }
            set
            {
                canned = value;
            }
        }

        /// <summary>
        /// Only written by backupModeRadio_CheckedChanged or the caller; setupMode leaves the
        /// controls untouched.
        /// </summary>
        public AmazonFileSystem.S3Type Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }

        /// <summary>
        /// This and the other check-box properties pass straight through to their controls. A value
        /// set before showing is what the user sees, and after Cancel the getter still returns
        /// whatever the user left checked.
        /// </summary>
        public bool ShowDirectoryMkr
        {
            get
            {
                return showDirectoryMkrsBox.Checked;
            }
            set
            {
                showDirectoryMkrsBox.Checked = value;
            }
        }

        public bool ItemsInLowerCase
        {
            get
            {
                return itemsInLowerCaseChkBox.Checked;
            }
            set
            {
                itemsInLowerCaseChkBox.Checked = value;
            }
        }

        public bool EmptyFolderOp
        {
            get
            {
                return emptyFolderOpCheckBox.Checked;
            }
            set
            {
                emptyFolderOpCheckBox.Checked = value;
            }
        }

        public bool SSL
        {
            get
            {
                return sslCheckBox.Checked;
            }
            set
            {
                sslCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Backed by a masked text box on the Advanced tab; the text is returned as typed, without
        /// trimming.
        /// </summary>
        public string OldSecretPassword
        {
            get
            {
                return textBoxOldSecret.Text;
            }
            set
            {
                textBoxOldSecret.Text = value;
            }
        }

        /// <summary>
        /// Returns the password box, which shows the slot of the current encryption type. A value
        /// set before the form loads is replaced when setupEncryptionType fills the box from
        /// CryptoPassIV.
        /// </summary>
        public String CryptoStreamKeyPassword
        {
            get
            {
                return passwordTextBox.Text;
            }
            set
            {
                passwordTextBox.Text = value;
            }
        }
        public String CryptoStreamInitialiaseVector
        {
            get
            {
                return ivTextBox.Text;
            }
            set
            {
                ivTextBox.Text = value;
            }
        }

        /// <summary>
        /// The same array instance is read and written by Ok_Click and the radio handlers, so edits
        /// to its entries are seen by the caller whether the dialog ends with Yes or No.
        /// </summary>
        public OptionsSpace.CryptoArrays[] CryptoPassIV
        {
            get
            {
                return cryptoPassIV;
            }
            set
            {
                cryptoPassIV = value;
            }
        }

        /// <summary>
        /// Setting this before showing picks the radio that setupEncryptionType checks on load. For
        /// example, 3 checks Rijndael and fills the boxes from CryptoPassIV[3].
        /// </summary>
        public int CryptoStreamEncryptionType
        {
            get
            {
                return cryptoStreamEncryptionType;
            }
            set
            {
                cryptoStreamEncryptionType = value;
            }
        }

        public bool DBForDisplay
        {
            get
            {
                return DBForDisplayCheckBox.Checked;
            }
            set
            {
                DBForDisplayCheckBox.Checked = value;
            }
        }

        public bool StorePassInFile
        {
            get
            {
                return storePasswordBox.Checked;
            }
            set
            {
                storePasswordBox.Checked = value;
            }
        }
        public bool Foreign
        {
            get
            {
                return foreignCheckBox.Checked;
            }
            set
            {
                foreignCheckBox.Checked = value;
            }
        }

        public bool Md5HashFileCheck
        {
            get
            {
                return md5HashForFileCheckBox.Checked;
            }
            set
            {
                md5HashForFileCheckBox.Checked = value;
            }

        }

        public bool InhibitLocalDeletesSynching
        {
            get
            {
                return inhibitLocalDeletionsCheckBox.Checked;
            }
            set
            {
                inhibitLocalDeletionsCheckBox.Checked = value;
            }

        }
        public bool InhibitRemoteDeletesSynching
        {
            get
            {
                return inhibitRemoteDeletionsCheckBox.Checked;
            }
            set
            {
                inhibitRemoteDeletionsCheckBox.Checked = value;
            }

        }
        public bool InhibitForceOverwriteRemoteOld
        {
            get
            {
                return InhibitForceOverwriteRemoteOldCheckBox.Checked;
            }
            set
            {
                InhibitForceOverwriteRemoteOldCheckBox.Checked = value;
            }
        }

        public bool InhibitForceOverwriteLocalOld
        {
            get
            {
                return InhibitForceOverwriteLocalOldCheckBox.Checked;
            }
            set
            {
                InhibitForceOverwriteLocalOldCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Decided from the three radios in order local, true synch, remote. If none is checked it
        /// falls through to RemoteMaster.
        /// </summary>
        public Syncher.SynchTypes SynchType
        {
            get
            {
                Syncher.SynchTypes s;
                if ( localSynchMkr.Checked )
                {
                    s = Syncher.SynchTypes.LocalMaster;
                }
                else if ( trueSynchronization.Checked )
                {
                    s = Syncher.SynchTypes.RealsSynch;
                }
                else
                {
                    s = Syncher.SynchTypes.RemoteMaster;
                }
                return s;
            }
            set
            {
                // The chained assignment clears all three radios first. A value outside the three
                // cases then leaves none checked, and the getter afterwards reports RemoteMaster.
                localSynchMkr.Checked = trueSynchronization.Checked = remoteSynchMkr.Checked = false;
                switch ( value )
                {
                    case Syncher.SynchTypes.LocalMaster:
                        localSynchMkr.Checked = true;
                        break;
                    case Syncher.SynchTypes.RemoteMaster:
                        remoteSynchMkr.Checked = true;
                        break;
                    case Syncher.SynchTypes.RealsSynch:
                        trueSynchronization.Checked = true;
                        break;
                }
            }
        }

        public bool NagleOff
        {
            get
            {
                return nagleOffCheckBox.Checked;
            }
            set
            {
                nagleOffCheckBox.Checked = value;
            }
        }

        public bool UseCacheItems
        {
            get
            {
                return cacheingItems.Checked;
            }
            set
            {
                cacheingItems.Checked = value;
            }

        }

        public bool TimeInUTC
        {
            get
            {
                return timeInUtc.Checked;
            }
            set
            {
                timeInUtc.Checked = value;
            }

        }

        /// <summary>
        /// int.Parse throws FormatException on empty or non-numeric text and OverflowException
        /// beyond the int range; the same holds for every numeric getter below. The nearby label
        /// says 0 means no update check.
        /// </summary>
        public int ChkUpdateDays
        {
            get
            {
                return int.Parse(chkUpdatesNumericTextBox.Text);
            }
            set
            {
                chkUpdatesNumericTextBox.Text = "" + value;
            }

        }

        /// <summary>
        /// Value is in milliseconds per the Timeouts tab heading. The setter writes the number's
        /// default string form, which the getter parses back.
        /// </summary>
        public int ResponseTimeout
        {
            get
            {
                return int.Parse(responseNumericTextBox.Text);
            }
            set
            {
                responseNumericTextBox.Text = "" + value;
            }
        }


        public int RequeststreamTimeout
        {
            get
            {
                return int.Parse( requestStreamNumericTextBox.Text );
            }
            set
            {
                requestStreamNumericTextBox.Text = "" + value;
            }
        }


        public bool DeleteOldStyleFolderMkr
        {
            get
            {
                return DeleteOldStyleFolderMkrBox.Checked;
            }
            set
            {
                DeleteOldStyleFolderMkrBox.Checked = value;
            }
        }

        /// <summary>
        /// Bound to the box labelled No. Threads and Open Connections. Its label notes the program
        /// must be restarted before the count takes effect.
        /// </summary>
        public int Balls
        {
            get
            {
                return int.Parse(numericBalls.Text);
            }
            set
            {
                numericBalls.Text = "" + value;
            }
        }

        public int DownloadBufferSize
        {
            get
            {

                return int.Parse(downloadBufferSize.Text);
            }
            set
            {
                downloadBufferSize.Text = "" + value;
            }

        }

        public int UploadBufferSize
        {
            get
            {
                return int.Parse(uploadBufferSize.Text);
            }
            set
            {
                uploadBufferSize.Text = "" + value;
            }
        }

        /// <summary>
        /// Parsed as Int64, so the split size may exceed int range, unlike the buffer sizes above.
        /// </summary>
        public Int64 SplitSize
        {
            get
            {
                return Int64.Parse(splitSizeTextBox.Text);
            }
            set
            {
                splitSizeTextBox.Text = "" + value;
            }

        }

        public int Repeats
        {
            get
            {

                return int.Parse(repeatsTextBox.Text);
            }
            set
            {
                repeatsTextBox.Text = "" + value;
            }

        }

        public int RepeatTimeout
        {
            get
            {
                return int.Parse(repeatTimeoutTextBox.Text);
            }
            set
            {
                repeatTimeoutTextBox.Text = "" + value;
            }
        }

        public int ZipSmallFilesSize
        {
            get
            {
                return int.Parse(zipTextBox.Text);
            }
            set
            {
                zipTextBox.Text = "" + value;
            }
        }

        /// <summary>
        /// Reflects the check box labelled Enable Encryption. It is independent of which algorithm
        /// radio is selected.
        /// </summary>
        public bool Encryption
        {
            get
            {
                return rc4EncryptionCheckBox.Checked;
            }
            set
            {
                rc4EncryptionCheckBox.Checked = value;
            }
        }

      

        /// <summary>
        /// Int64 like SplitSize. The hover text gives the unit as gigabytes.
        /// </summary>
        public Int64 FileMaxSizeGB
        {
            get
            {
                return Int64.Parse(fileSizeGB.Text);
            }
            set
            {
                fileSizeGB.Text = "" + value;
            }

        }

        /// <summary>
        /// Builds the controls only; the fields-to-controls copy waits for the Load event, so
        /// properties can be set between construction and ShowDialog.
        /// </summary>
        public DlgOptionsForm()
        {

            InitializeComponent();

        }


        /// <summary>
        /// Setting DialogResult on a modal form closes it. Field-backed keys stay unchanged, but
        /// control-backed properties and the radio-updated fields keep the user's edits.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Shared by the Ok button on every tab. It copies the typed codes into the fields and
        /// writes the visible IV and password into the slot of the current encryption type, then
        /// closes with Yes.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {

            AccessID = AcessKey.Text.Trim();
            SecretKey = SecretAccessKey.Text.Trim();
            // Writes to whichever slot is current. For example, with type 4 selected the boxes are
            // stored into CryptoPassIV[4]; other slots were already saved when the user switched
            // away from them.
            CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamInitialVector = ivTextBox.Text;
            CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamKeyPassword = passwordTextBox.Text;
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// Runs when the form is first shown, so the caller's property values must be in place
        /// before ShowDialog. setupEncryptionType needs CryptoPassIV to be non-null.
        /// </summary>
        private void Options_Load(object sender, EventArgs e)
        {
            AcessKey.Text = AccessID;
            SecretAccessKey.Text = SecretKey;
            setupCanned();
            setupMode();
            setupEncryptionType();

        }

        // Check for Access To Amazon S3 Service
        private void TestS3_Click(object sender, EventArgs e)
        {

            // The current key pair is kept so that the finally block can put it back whatever
            // happens in the test.
            string ak = Options.AwsAccessKeyId;
            string sk = Options.AwsSecretAccessKey;

            try
            {

                // When the access box holds this exact reset literal, no connection is tried. The
                // box is refilled with the saved access key and the licensing reset flag is set.
                if ( AcessKey.Text.Trim() == "TRIAL_RESET_CODE_PLACEHOLDER" )
                {
                    AcessKey.Text = ak;

                    Options.LicensingResetTrial = true;
                }
                else
                {

                    // The typed codes are placed temporarily in Options and also in the static
                    // AWSAuthConnection fields, which the client created below uses. Only the
                    // Options pair is put back afterwards.
                    Options.AwsAccessKeyId = AcessKey.Text.Trim();
                    Options.AwsSecretAccessKey = SecretAccessKey.Text.Trim();
                    com.amazon.s3.AWSAuthConnection.AwsAccessKeyId = Options.AwsAccessKeyId;

                    com.amazon.s3.AWSAuthConnection.AwsSecretAccessKey = Options.AwsSecretAccessKey;
                    com.amazon.s3.AWSAuthConnection client = new com.amazon.s3.AWSAuthConnection();
                    client.Init();
                    // Listing the buckets is the trial request. A rejected key or a network
                    // failure throws, so the success box and TestAmazonS3OK are reached only when
                    // the call returns.
                    com.amazon.s3.ListAllMyBucketsResponse response = client.listAllMyBuckets( null );
                    MessageBox.Show( " Ok!\n Working Set Of Codes!\n Continue", "Success in Accessing Amazon S3", MessageBoxButtons.OK );
                    response.RespConnectionClose();

                    // Set only on success; a failed test does not clear a flag set by an earlier
                    // success.
                    Options.TestAmazonS3OK = true;


                }
            }
            catch ( System.Net.WebException wex )
            {
                MessageBox.Show( "Failure: " + wex.Message + ".\nCheck Access Codes. \nNo Sense in proceeding beyond this point until correct codes entered!!", "Failure in Accessing Amazon S3", MessageBoxButtons.OK );

            }
            catch ( Exception ex )
            {
                MessageBox.Show( "Failure: " + ex.Message + ".\nCheck Access Codes. \nNo Sense in proceeding beyond this point until correct codes entered!!", "Failure in Accessing Amazon S3", MessageBoxButtons.OK );

            }
            finally
            {

                // Runs after success, failure or the reset branch, so the Options key pair always
                // returns to its value from before the test.
                Options.AwsAccessKeyId = ak;
                Options.AwsSecretAccessKey = sk;
            }



        }

        /// <summary>
        /// CAnned ACL choices.
        /// </summary>
        private void noneCannedRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            // Every canned radio is routed to publicWriteRadioButton_CheckedChanged, so one method
            // decides the canned value for all five.
            publicWriteRadioButton_CheckedChanged( sender, e );
        }

        private void privateRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            publicWriteRadioButton_CheckedChanged( sender, e );
        }

        private void publicReadRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            publicWriteRadioButton_CheckedChanged( sender, e );
        }

        /// <summary>
        /// Raised for both the button being unchecked and the one being checked; only the checked
        /// one copies its Tag string into canned.
        /// </summary>
        private void publicWriteRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            RadioButton rb = ( RadioButton )sender;
            if ( rb.Checked )
            {
                canned = ( string )rb.Tag;
            }
        }

        private void authenticatedReadRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            publicWriteRadioButton_CheckedChanged( sender, e );
        }

        /// <summary>
        /// Clears all five radios and then checks the one matching canned. Checking it also raises
        /// its CheckedChanged handler, which writes the radio's Tag back into canned.
        /// </summary>
        private void setupCanned()
        {
            privateRadioButton.Checked = false;
            publicReadRadioButton.Checked = false;
            publicReadWriteRadioButton.Checked = false;
            authenticatedReadRadioButton.Checked = false;
            noneCannedRadioButton.Checked = false;
            switch ( canned )
            {
                case "none":
                    noneCannedRadioButton.Checked = true;
                    break;
                case "private":
                    privateRadioButton.Checked = true;
                    break;
                case "public-read":
                    publicReadRadioButton.Checked = true;
                    break;
                // Shares the read-write radio with public-read-write. So canned "public-write"
                // turns into "public-read-write" once the Tag is written back on load.
                case "public-write":
                    publicReadWriteRadioButton.Checked = true;
                    break;
                case "public-read-write":
                    publicReadWriteRadioButton.Checked = true;
                    break;
                case "authenticated-read":
                    authenticatedReadRadioButton.Checked = true;
                    break;
                // A null or unknown canned value checks None, and the handler then sets canned to
                // "none".
                default:
                    noneCannedRadioButton.Checked = true;
                    break;

            }
        }


        /// <summary>
        /// Converts the checked radio's Tag string into an S3Type through StringToS3Type and
        /// ignores the radio being unchecked.
        /// </summary>
        private void backupModeRadio_CheckedChanged( object sender, EventArgs e )
        {
            RadioButton rb = ( RadioButton )sender;
            if ( rb.Checked )
            {
                string str = ( string )rb.Tag;
                mode = AmazonFileSystem.S3TypePersist.StringToS3Type( str );
            }
        }

        private void plainRadio_CheckedChanged( object sender, EventArgs e )
        {
            backupModeRadio_CheckedChanged( sender, e );
        }

        private void setupMode()
        {



        }


        /// <summary>
        /// The hover handlers only put fixed help text into the read-only pro and con boxes of
        /// their tab. The text stays until another hover replaces it.
        /// </summary>
        private void ZipCheckBox_Hover( object sender, EventArgs e )
        {
            proTextBox.Text = "Creates smaller files for transfer";
            conTextBox.Text = "For small files zipping is done in memory. Large files are zipped to a temporary file.";
        }

        private void zipTextBox_Hover( object sender, EventArgs e )
        {
            proTextBox.Text = "Zip files smaller than this (KB) in memory";
            conTextBox.Text = "For small files zipping is done in memory. Large files are zipped to a temporary file.";
        }

        private void nagleOff_Hover( object sender, EventArgs e )
        {
            proTextBox.Text = "Will turn off the Nagle algorithm. IMPORTANT only after program has been restarted.";
            conTextBox.Text = "This is the default behaviour.";
        }

        private void Md5Check_Hover( object sender, EventArgs e )
        {
            proTextBox.Text = "Transfer of files have their MD5 checksums compared to ensure that the transfer is correct";
            conTextBox.Text = "The checksum must be calculated which for large files can take time";
        }

        private void enableCache_Hover( object sender, EventArgs e )
        {
            proAdvTextBox.Text = "Remote directory listings are cached, to make browsing quicker.";
            conAdvTextBox.Text = " ";
        }

        private void TimeUtc_Hover( object sender, EventArgs e )
        {
            proAdvTextBox.Text = "Normal time on remote system is the date uploaded. When this is set the time is relative (in UTC) to the last local modified file time";
            conAdvTextBox.Text = "Directory listings are very slow. ";
        }

        private void Maxfile_Hover( object sender, EventArgs e )
        {
            proAdvTextBox.Text = "Maximum file size in GB that can be sent to S3";
            conAdvTextBox.Text = " ";
        }

        private void ShortTimeout_Hover( object sender, EventArgs e )
        {
            proAdvTextBox.Text = "Timeout in millisecs for short transactions. Delete, Directory listings, ... NOT Upload or download of files";
            conAdvTextBox.Text = "Possibly the transaction may timeout!";
        }

        private void NrRepeats_Hover( object sender, EventArgs e )
        {
            proAdvTextBox.Text = "Number of retries after a failure";
            conAdvTextBox.Text = " ";
        }

        private void repeatTimeoutTextBox_MouseHover( object sender, EventArgs e )
        {
            proAdvTextBox.Text = "A specific timeout after a failure occurrs.";
            conAdvTextBox.Text = " ";
        }

        /// <summary>
        /// Synchronisation tab help, written into proSynchTextBox and conSynchTextBox in the same
        /// way.
        /// </summary>
        private void localSynchMkr_MouseHover( object sender, EventArgs e )
        {
            proSynchTextBox.Text = "The local machine is considered the master side. Typically using S3 as a backup disk";
            conSynchTextBox.Text = "Can delete remote files if they are not on local machine";
        }

        private void remoteSynchMkr_MouseHover( object sender, EventArgs e )
        {
            proSynchTextBox.Text = "The remote machine is considered the master side. Typically using S3 to reload lost files";
            conSynchTextBox.Text = "Can delete remote files if they are not on local machine";
        }

        private void trueSynchronization_MouseHover( object sender, EventArgs e )
        {
            proSynchTextBox.Text = "A true synchronisation process";
            conSynchTextBox.Text = "Can delete files locally and remotely.";
        }

        private void inhibitLocalDeletionsCheckBox_MouseHover( object sender, EventArgs e )
        {
            proSynchTextBox.Text = "Stops any local files from being deleted during any synchronisation process.";
            conSynchTextBox.Text = " ";
        }

        private void inhibitRemoteDeletionsCheckBox_MouseHover( object sender, EventArgs e )
        {
            proSynchTextBox.Text = "Stops any remote files from being deleted during any synchronisation process.";
            conSynchTextBox.Text = " ";
        }



        private void repeatTimeoutTextBox_TextChanged( object sender, EventArgs e )
        {

        }

        private void repeatsTextBox_TextChanged( object sender, EventArgs e )
        {

        }


        /// <summary>
        /// Each timeout property parses or writes its own box, in milliseconds. Per the tab labels,
        /// -1 means infinite for some of them, and int.Parse accepts the minus sign.
        /// </summary>
        public int GuiReadWriteTimeout
        {
            get
            {

                return int.Parse( guiReadWriteTimeout.Text );
            }
            set
            {
                guiReadWriteTimeout.Text = "" + value;
            }
        }


        public int GuiTimeout
        {
            get
            {

                return int.Parse( guiTimeout.Text );
            }
            set
            {
                guiTimeout.Text = "" + value;
            }
        }


        public int DownloadNormalReadWriteTimeout
        {
            get
            {

                return int.Parse( downloadNormalReadWriteTimeout.Text );
            }
            set
            {
                downloadNormalReadWriteTimeout.Text = "" + value;
            }
        }


        public int DownloadNormalTimeout
        {
            get
            {

                return int.Parse( downloadNormalTimeout.Text );
            }
            set
            {
                downloadNormalTimeout.Text = "" + value;
            }
        }

        public int DownloadSplitReadWriteTimeout
        {
            get
            {

                return int.Parse( downloadSplitReadWriteTimeout.Text );
            }
            set
            {
                downloadSplitReadWriteTimeout.Text = "" + value;
            }
        }


        public int DownloadSplitTimeout
        {
            get
            {

                return int.Parse( downloadSplitTimeout.Text );
            }
            set
            {
                downloadSplitTimeout.Text = "" + value;
            }
        }

        public int UploadReadWriteTimeout
        {
            get
            {

                return int.Parse( uploadReadWriteTimeout.Text );
            }
            set
            {
                uploadReadWriteTimeout.Text = "" + value;
            }
        }


        public int UploadTimeout
        {
            get
            {

                return int.Parse( uploadTimeout.Text );
            }
            set
            {
                uploadTimeout.Text = "" + value;
            }
        }







        /// <summary>
        /// Clears four algorithm radios, fills the password and IV boxes from the current index's
        /// slot, then checks the radio for that index. Checking a radio here raises its
        /// CheckedChanged handler too.
        /// </summary>
        private void setupEncryptionType()
        {

            des3Radio.Checked = false;
            rc2Radio.Checked = false;
            desRadio.Checked = false;
            rijndaelRadio.Checked = false;

            // The boxes are filled from the stored slot first: the CheckedChanged handler that
            // runs during the switch below saves the boxes into the current slot.
            passwordTextBox.Text = CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamKeyPassword;
            ivTextBox.Text = CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamInitialVector;

            // Indexes 1 to 5 map to DES, RC2, Rijndael, DES3 and RC4. Any other value checks
            // nothing here and keeps the boxes of that index.
            switch ( cryptoStreamEncryptionType )
            {

                case 1:
                    desRadio.Checked = true;
                    break;
                case 2:
                    rc2Radio.Checked = true;
                    break;
                case 3:
                    rijndaelRadio.Checked = true;
                    break;
                case 4:
                    des3Radio.Checked = true;
                    break;
                case 5:
                    rc4Radio.Checked = true;
                    break;
                default:
                    break;

            }
        }



        private void rijndaelRadio_CheckedChanged( object sender, EventArgs e )
        {
            CryptoRadioButton_CheckedChanged( sender, e, 3 );
        }




        private void desRadio_CheckedChanged( object sender, EventArgs e )
        {
            CryptoRadioButton_CheckedChanged( sender, e, 1 );
        }

        private void des3Radio_CheckedChanged( object sender, EventArgs e )
        {
            CryptoRadioButton_CheckedChanged( sender, e, 4 );
        }

        private void rc2Radio_CheckedChanged( object sender, EventArgs e )
        {
            CryptoRadioButton_CheckedChanged( sender, e, 2 );
        }
        private void rc4Radio_CheckedChanged( object sender, EventArgs e )
        {
            CryptoRadioButton_CheckedChanged( sender, e, 5 );
        }

        /// <summary>
        /// Ignores the radio being unchecked. For the newly checked one it saves the boxes into the
        /// old type's slot and then loads the new type's slot. For example, going from DES (1) to
        /// Rijndael (3) stores the typed values in CryptoPassIV[1] and shows CryptoPassIV[3].
        /// </summary>
        private void CryptoRadioButton_CheckedChanged( object sender, EventArgs e, int val )
        {

            RadioButton rb = ( RadioButton )sender;

            if ( rb.Checked == true )
            {

                // Must happen before the index changes, or the typed values would be written into
                // the new type's slot.
                CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamKeyPassword = passwordTextBox.Text;
                CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamInitialVector = ivTextBox.Text;

                // Updates the field immediately, so CryptoStreamEncryptionType reports the new
                // choice even if the dialog is then cancelled.
                cryptoStreamEncryptionType = val;
                passwordTextBox.Text = CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamKeyPassword;
                ivTextBox.Text = CryptoPassIV[CryptoStreamEncryptionType].CryptoStreamInitialVector;
            }
        }

        /// <summary>
        /// Each algorithm's hover text is built here and shown through security_MouseHover in the
        /// shared description box.
        /// </summary>
        private void rijndaelRadio_MouseHover( object sender, EventArgs e )
        {
            string str = "Rijndael symmetric encryption algorithm." +
                "\r\nProvide IV, Initial vector, and Password of the correct size." +
                "Whatever you do note encryption type, IV, and password." +
                "If you change the above values at any time, you must remember the old values for files already uplooaded and which files they are." +
                "These values are not stored with the file.";
            security_MouseHover( str );

        }



        private void desRadio_MouseHover( object sender, EventArgs e )
        {
            string str = "Data Encryption Standard (DES) algorithm." +
"\\r\\n \r\nProvide IV, Initial vector, and Password of the correct size." +
"\r\nWhatever you do note encryption type, IV, and password." +
"\r\nIf you change the above values at any time, you must remember the old values for files already uplooaded and which files they are." +
"\r\nThese values are not stored with the file.";
            security_MouseHover( str );
        }

        private void des3Radio_MouseHover( object sender, EventArgs e )
        {
            string str = "TripleDES algorithm." +
"\\r\\n\r\nProvide IV, Initial vector, and Password of the correct size." +
"\r\nWhatever you do note encryption type, IV, and password." +
"\r\nIf you change the above values at any time, you must remember the old values for files already uplooaded and which files they are." +
"\r\nThese values are not stored with the file.";
            security_MouseHover( str );
        }

        private void rc2Radio_MouseHover( object sender, EventArgs e )
        {
            string str = "RC2 symmetric encryption algorithm." +
"\\r\\n\r\nProvide IV, Initial vector, and Password of the correct size." +
"\r\nWhatever you do note encryption type, IV, and password." +
"\r\nIf you change the above values at any time, you must remember the old values for files already uplooaded and which files they are." +
"\r\nThese values are not stored with the file.";
            security_MouseHover( str );
        }
        private void rc4Radio_MouseHover( object sender, EventArgs e )
        {
            string str = "RC4 symmetric encryption algorithm." +
"\\r\\n\r\nProvided for backward compatability." +
"\r\nDo not enter any values for this choice, they are produced by the program";
            security_MouseHover( str );
        }

        /// <summary>
        /// All security hovers write through here into the one read-only description box, replacing
        /// its previous text.
        /// </summary>
        private void security_MouseHover( string str )
        {

            securityDescr.Text = str;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the components container when it exists, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the seven tab pages and their controls, suspending layout until all are added.
        /// The desRadio Checked flag is set before its handler is attached, so building the form
        /// does not touch CryptoPassIV before the caller has supplied it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DlgOptionsForm ) );
            AcessKey = new TextBox();
            SecretAccessKey = new TextBox();
            label1 = new Label();
            label2 = new Label();
            accessCodesOk = new Button();
            accessCodesCancel = new Button();
            TestS3 = new Button();
            tabControl = new TabControl();
            accessCodes = new TabPage();
            label3 = new Label();
            transferOptions = new TabPage();
            emptyFolderOpCheckBox = new CheckBox();
            sslCheckBox = new CheckBox();
            DBForDisplayCheckBox = new CheckBox();
            label18 = new Label();
            label17 = new Label();
            label16 = new Label();
            md5HashForFileCheckBox = new CheckBox();
            nagleOffCheckBox = new CheckBox();
            transferOptions_Cancel = new Button();
            TransferOptions_Ok = new Button();
            label6 = new Label();
            label5 = new Label();
            proTextBox = new TextBox();
            conTextBox = new TextBox();
            label4 = new Label();
            splitSizeTextBox = new NumericTextBox();
            uploadBufferSize = new NumericTextBox();
            downloadBufferSize = new NumericTextBox();
            zipTextBox = new NumericTextBox();
            timeouts = new TabPage();
            label35 = new Label();
            requestStreamNumericTextBox = new NumericTextBox();
            label34 = new Label();
            label28 = new Label();
            label27 = new Label();
            label26 = new Label();
            label24 = new Label();
            timeouts_cancel = new Button();
            timeouts_ok = new Button();
            label23 = new Label();
            label22 = new Label();
            label21 = new Label();
            label20 = new Label();
            label19 = new Label();
            label15 = new Label();
            label10 = new Label();
            label9 = new Label();
            label7 = new Label();
            responseNumericTextBox = new NumericTextBox();
            uploadReadWriteTimeout = new NumericTextBox();
            downloadNormalReadWriteTimeout = new NumericTextBox();
            downloadSplitReadWriteTimeout = new NumericTextBox();
            guiReadWriteTimeout = new NumericTextBox();
            uploadTimeout = new NumericTextBox();
            downloadNormalTimeout = new NumericTextBox();
            downloadSplitTimeout = new NumericTextBox();
            guiTimeout = new NumericTextBox();
            repeatTimeoutTextBox = new NumericTextBox();
            repeatsTextBox = new NumericTextBox();
            advanced = new TabPage();
            label36 = new Label();
            chkUpdatesNumericTextBox = new NumericTextBox();
            DeleteOldStyleFolderMkrBox = new CheckBox();
            showDirectoryMkrsBox = new CheckBox();
            itemsInLowerCaseChkBox = new CheckBox();
            textBoxOldSecret = new TextBox();
            label32 = new Label();
            foreignCheckBox = new CheckBox();
            label29 = new Label();
            label25 = new Label();
            label14 = new Label();
            label13 = new Label();
            label8 = new Label();
            advanced_Ok = new Button();
            advanced_Cancel = new Button();
            timeInUtc = new CheckBox();
            cacheingItems = new CheckBox();
            proAdvTextBox = new TextBox();
            conAdvTextBox = new TextBox();
            numericBalls = new NumericTextBox();
            fileSizeGB = new NumericTextBox();
            synchronisation = new TabPage();
            label11 = new Label();
            label12 = new Label();
            proSynchTextBox = new TextBox();
            conSynchTextBox = new TextBox();
            deletionOptionBox = new GroupBox();
            InhibitForceOverwriteRemoteOldCheckBox = new CheckBox();
            InhibitForceOverwriteLocalOldCheckBox = new CheckBox();
            inhibitRemoteDeletionsCheckBox = new CheckBox();
            inhibitLocalDeletionsCheckBox = new CheckBox();
            synchGroupBox = new GroupBox();
            trueSynchronization = new RadioButton();
            remoteSynchMkr = new RadioButton();
            localSynchMkr = new RadioButton();
            synch_Ok = new Button();
            synch_Cancel = new Button();
            cannedPolicyTab = new TabPage();
            locComboBox = new ComboBox();
            label33 = new Label();
            canned_Ok = new Button();
            cannedCancel = new Button();
            cannedGroupBox = new GroupBox();
            noneCannedRadioButton = new RadioButton();
            authenticatedReadRadioButton = new RadioButton();
            publicReadWriteRadioButton = new RadioButton();
            publicReadRadioButton = new RadioButton();
            privateRadioButton = new RadioButton();
            security = new TabPage();
            storePasswordBox = new CheckBox();
            rc4EncryptionCheckBox = new CheckBox();
            textBox1 = new TextBox();
            rc4Radio = new RadioButton();
            securityDescr = new TextBox();
            rc2Descr = new TextBox();
            des3Descr = new TextBox();
            desDescr = new TextBox();
            rijDescr = new TextBox();
            Cancel_Sec = new Button();
            Ok_Sec = new Button();
            label31 = new Label();
            label30 = new Label();
            passwordTextBox = new TextBox();
            ivTextBox = new TextBox();
            rc2Radio = new RadioButton();
            rijndaelRadio = new RadioButton();
            des3Radio = new RadioButton();
            desRadio = new RadioButton();
            tabControl.SuspendLayout();
            accessCodes.SuspendLayout();
            transferOptions.SuspendLayout();
            timeouts.SuspendLayout();
            advanced.SuspendLayout();
            synchronisation.SuspendLayout();
            deletionOptionBox.SuspendLayout();
            synchGroupBox.SuspendLayout();
            cannedPolicyTab.SuspendLayout();
            cannedGroupBox.SuspendLayout();
            security.SuspendLayout();
            this.SuspendLayout();
            // 
            // AcessKey
            // 
            AcessKey.Location = new System.Drawing.Point( 192, 23 );
            AcessKey.Name = "AcessKey";
            AcessKey.Size = new System.Drawing.Size( 300, 20 );
            AcessKey.TabIndex = 0;
            // 
            // SecretAccessKey
            // 
            SecretAccessKey.Location = new System.Drawing.Point( 191, 58 );
            SecretAccessKey.Name = "SecretAccessKey";
            SecretAccessKey.Size = new System.Drawing.Size( 300, 20 );
            SecretAccessKey.TabIndex = 2;
            SecretAccessKey.UseSystemPasswordChar = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point( -126, 30 );
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size( 111, 13 );
            label1.TabIndex = 3;
            label1.Text = "Amazon Access Code";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point( 20, 65 );
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size( 145, 13 );
            label2.TabIndex = 4;
            label2.Text = "Amazon Secret Access Code";
            // 
            // accessCodesOk
            // 
            accessCodesOk.Location = new System.Drawing.Point( 192, 201 );
            accessCodesOk.Name = "accessCodesOk";
            accessCodesOk.Size = new System.Drawing.Size( 75, 23 );
            accessCodesOk.TabIndex = 5;
            accessCodesOk.Text = "Ok";
            accessCodesOk.UseVisualStyleBackColor = true;
            accessCodesOk.Click += new EventHandler( Ok_Click );
            // 
            // accessCodesCancel
            // 
            accessCodesCancel.Location = new System.Drawing.Point( 324, 201 );
            accessCodesCancel.Name = "accessCodesCancel";
            accessCodesCancel.Size = new System.Drawing.Size( 75, 23 );
            accessCodesCancel.TabIndex = 6;
            accessCodesCancel.Text = "Cancel";
            accessCodesCancel.UseVisualStyleBackColor = true;
            accessCodesCancel.Click += new EventHandler( Cancel_Click );
            // 
            // TestS3
            // 
            TestS3.Location = new System.Drawing.Point( 191, 97 );
            TestS3.Name = "TestS3";
            TestS3.Size = new System.Drawing.Size( 300, 23 );
            TestS3.TabIndex = 7;
            TestS3.Text = "Test The Codes With A Trial Connection To Amazon";
            TestS3.UseVisualStyleBackColor = true;
            TestS3.Click += new EventHandler( TestS3_Click );
            // 
            // tabControl
            // 
            tabControl.Controls.Add( accessCodes );
            tabControl.Controls.Add( transferOptions );
            tabControl.Controls.Add( timeouts );
            tabControl.Controls.Add( advanced );
            tabControl.Controls.Add( synchronisation );
            tabControl.Controls.Add( cannedPolicyTab );
            tabControl.Controls.Add( security );
            tabControl.Location = new System.Drawing.Point( -5, 4 );
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size( 546, 261 );
            tabControl.TabIndex = 8;
            // 
            // accessCodes
            // 
            accessCodes.Controls.Add( label3 );
            accessCodes.Controls.Add( accessCodesOk );
            accessCodes.Controls.Add( TestS3 );
            accessCodes.Controls.Add( accessCodesCancel );
            accessCodes.Controls.Add( label2 );
            accessCodes.Controls.Add( AcessKey );
            accessCodes.Controls.Add( label1 );
            accessCodes.Controls.Add( SecretAccessKey );
            accessCodes.Location = new System.Drawing.Point( 4, 22 );
            accessCodes.Name = "accessCodes";
            accessCodes.Padding = new Padding( 3 );
            accessCodes.Size = new System.Drawing.Size( 538, 235 );
            accessCodes.TabIndex = 0;
            accessCodes.Text = "Access Codes";
            accessCodes.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point( 23, 23 );
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size( 136, 13 );
            label3.TabIndex = 8;
            label3.Text = "Amazon S3 Access Identity";
            // 
            // transferOptions
            // 
            transferOptions.Controls.Add( emptyFolderOpCheckBox );
            transferOptions.Controls.Add( sslCheckBox );
            transferOptions.Controls.Add( DBForDisplayCheckBox );
            transferOptions.Controls.Add( label18 );
            transferOptions.Controls.Add( label17 );
            transferOptions.Controls.Add( label16 );
            transferOptions.Controls.Add( md5HashForFileCheckBox );
            transferOptions.Controls.Add( nagleOffCheckBox );
            transferOptions.Controls.Add( transferOptions_Cancel );
            transferOptions.Controls.Add( TransferOptions_Ok );
            transferOptions.Controls.Add( label6 );
            transferOptions.Controls.Add( label5 );
            transferOptions.Controls.Add( proTextBox );
            transferOptions.Controls.Add( conTextBox );
            transferOptions.Controls.Add( label4 );
            transferOptions.Controls.Add( splitSizeTextBox );
            transferOptions.Controls.Add( uploadBufferSize );
            transferOptions.Controls.Add( downloadBufferSize );
            transferOptions.Controls.Add( zipTextBox );
            transferOptions.Location = new System.Drawing.Point( 4, 22 );
            transferOptions.Name = "transferOptions";
            transferOptions.Padding = new Padding( 3 );
            transferOptions.Size = new System.Drawing.Size( 538, 235 );
            transferOptions.TabIndex = 1;
            transferOptions.Text = "Transfer Options";
            transferOptions.UseVisualStyleBackColor = true;
            // 
            // emptyFolderOpCheckBox
            // 
            emptyFolderOpCheckBox.AutoSize = true;
            emptyFolderOpCheckBox.Location = new System.Drawing.Point( 6, 92 );
            emptyFolderOpCheckBox.Name = "emptyFolderOpCheckBox";
            emptyFolderOpCheckBox.Size = new System.Drawing.Size( 144, 17 );
            emptyFolderOpCheckBox.TabIndex = 24;
            emptyFolderOpCheckBox.Text = "No Op. on Empty Folders";
            emptyFolderOpCheckBox.UseVisualStyleBackColor = true;
            // 
            // sslCheckBox
            // 
            sslCheckBox.AutoSize = true;
            sslCheckBox.Location = new System.Drawing.Point( 6, 70 );
            sslCheckBox.Name = "sslCheckBox";
            sslCheckBox.Size = new System.Drawing.Size( 128, 17 );
            sslCheckBox.TabIndex = 23;
            sslCheckBox.Text = "Use Secure Link SSL";
            sslCheckBox.UseVisualStyleBackColor = true;
            // 
            // DBForDisplayCheckBox
            // 
            DBForDisplayCheckBox.AutoSize = true;
            DBForDisplayCheckBox.Enabled = false;
            DBForDisplayCheckBox.Location = new System.Drawing.Point( 6, 48 );
            DBForDisplayCheckBox.Name = "DBForDisplayCheckBox";
            DBForDisplayCheckBox.Size = new System.Drawing.Size( 96, 17 );
            DBForDisplayCheckBox.TabIndex = 22;
            DBForDisplayCheckBox.Text = "DB For Display";
            DBForDisplayCheckBox.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point( 225, 85 );
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size( 116, 13 );
            label18.TabIndex = 19;
            label18.Text = "Range  Download Size";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point( 225, 61 );
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size( 95, 13 );
            label17.TabIndex = 17;
            label17.Text = "Upload Buffer Size";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point( 226, 37 );
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size( 109, 13 );
            label16.TabIndex = 15;
            label16.Text = "Download Buffer Size";
            // 
            // md5HashForFileCheckBox
            // 
            md5HashForFileCheckBox.AutoSize = true;
            md5HashForFileCheckBox.Location = new System.Drawing.Point( 6, 26 );
            md5HashForFileCheckBox.Name = "md5HashForFileCheckBox";
            md5HashForFileCheckBox.Size = new System.Drawing.Size( 128, 17 );
            md5HashForFileCheckBox.TabIndex = 13;
            md5HashForFileCheckBox.Text = "Md5 Hash File Check";
            md5HashForFileCheckBox.UseVisualStyleBackColor = true;
            md5HashForFileCheckBox.MouseHover += new EventHandler( Md5Check_Hover );
            // 
            // nagleOffCheckBox
            // 
            nagleOffCheckBox.AutoSize = true;
            nagleOffCheckBox.Location = new System.Drawing.Point( 6, 4 );
            nagleOffCheckBox.Name = "nagleOffCheckBox";
            nagleOffCheckBox.Size = new System.Drawing.Size( 180, 17 );
            nagleOffCheckBox.TabIndex = 12;
            nagleOffCheckBox.Text = "Nagel Alg. Off - Restart Program.";
            nagleOffCheckBox.UseVisualStyleBackColor = true;
            nagleOffCheckBox.MouseHover += new EventHandler( nagleOff_Hover );
            // 
            // transferOptions_Cancel
            // 
            transferOptions_Cancel.Location = new System.Drawing.Point( 288, 201 );
            transferOptions_Cancel.Name = "transferOptions_Cancel";
            transferOptions_Cancel.Size = new System.Drawing.Size( 75, 23 );
            transferOptions_Cancel.TabIndex = 11;
            transferOptions_Cancel.Text = "Cancel";
            transferOptions_Cancel.UseVisualStyleBackColor = true;
            transferOptions_Cancel.Click += new EventHandler( Cancel_Click );
            // 
            // TransferOptions_Ok
            // 
            TransferOptions_Ok.Location = new System.Drawing.Point( 167, 201 );
            TransferOptions_Ok.Name = "TransferOptions_Ok";
            TransferOptions_Ok.Size = new System.Drawing.Size( 75, 23 );
            TransferOptions_Ok.TabIndex = 8;
            TransferOptions_Ok.Text = "Ok";
            TransferOptions_Ok.UseVisualStyleBackColor = true;
            TransferOptions_Ok.Click += new EventHandler( Ok_Click );
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point( 6, 138 );
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size( 26, 13 );
            label6.TabIndex = 7;
            label6.Text = "Con";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point( 509, 138 );
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size( 23, 13 );
            label5.TabIndex = 6;
            label5.Text = "Pro";
            // 
            // proTextBox
            // 
            proTextBox.Location = new System.Drawing.Point( 274, 154 );
            proTextBox.Multiline = true;
            proTextBox.Name = "proTextBox";
            proTextBox.ReadOnly = true;
            proTextBox.Size = new System.Drawing.Size( 260, 40 );
            proTextBox.TabIndex = 5;
            // 
            // conTextBox
            // 
            conTextBox.Location = new System.Drawing.Point( 6, 154 );
            conTextBox.Multiline = true;
            conTextBox.Name = "conTextBox";
            conTextBox.ReadOnly = true;
            conTextBox.Size = new System.Drawing.Size( 260, 40 );
            conTextBox.TabIndex = 4;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point( 226, 13 );
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size( 172, 13 );
            label4.TabIndex = 3;
            label4.Text = "Zip/encode in memory, Files < (KB)";
            // 
            // splitSizeTextBox
            // 
            splitSizeTextBox.AllowSpace = false;
            splitSizeTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            splitSizeTextBox.Location = new System.Drawing.Point( 408, 78 );
            splitSizeTextBox.Name = "splitSizeTextBox";
            splitSizeTextBox.Size = new System.Drawing.Size( 118, 20 );
            splitSizeTextBox.TabIndex = 18;
            // 
            // uploadBufferSize
            // 
            uploadBufferSize.AllowSpace = false;
            uploadBufferSize.AutoCompleteMode = AutoCompleteMode.Suggest;
            uploadBufferSize.Location = new System.Drawing.Point( 408, 54 );
            uploadBufferSize.Name = "uploadBufferSize";
            uploadBufferSize.Size = new System.Drawing.Size( 118, 20 );
            uploadBufferSize.TabIndex = 16;
            // 
            // downloadBufferSize
            // 
            downloadBufferSize.AllowSpace = false;
            downloadBufferSize.Location = new System.Drawing.Point( 408, 30 );
            downloadBufferSize.Name = "downloadBufferSize";
            downloadBufferSize.Size = new System.Drawing.Size( 118, 20 );
            downloadBufferSize.TabIndex = 14;
            // 
            // zipTextBox
            // 
            zipTextBox.AllowSpace = false;
            zipTextBox.Location = new System.Drawing.Point( 408, 6 );
            zipTextBox.Name = "zipTextBox";
            zipTextBox.Size = new System.Drawing.Size( 118, 20 );
            zipTextBox.TabIndex = 2;
            zipTextBox.MouseHover += new EventHandler( zipTextBox_Hover );
            // 
            // timeouts
            // 
            timeouts.Controls.Add( label35 );
            timeouts.Controls.Add( requestStreamNumericTextBox );
            timeouts.Controls.Add( label34 );
            timeouts.Controls.Add( label28 );
            timeouts.Controls.Add( label27 );
            timeouts.Controls.Add( label26 );
            timeouts.Controls.Add( label24 );
            timeouts.Controls.Add( timeouts_cancel );
            timeouts.Controls.Add( timeouts_ok );
            timeouts.Controls.Add( label23 );
            timeouts.Controls.Add( label22 );
            timeouts.Controls.Add( label21 );
            timeouts.Controls.Add( label20 );
            timeouts.Controls.Add( label19 );
            timeouts.Controls.Add( label15 );
            timeouts.Controls.Add( label10 );
            timeouts.Controls.Add( label9 );
            timeouts.Controls.Add( label7 );
            timeouts.Controls.Add( responseNumericTextBox );
            timeouts.Controls.Add( uploadReadWriteTimeout );
            timeouts.Controls.Add( downloadNormalReadWriteTimeout );
            timeouts.Controls.Add( downloadSplitReadWriteTimeout );
            timeouts.Controls.Add( guiReadWriteTimeout );
            timeouts.Controls.Add( uploadTimeout );
            timeouts.Controls.Add( downloadNormalTimeout );
            timeouts.Controls.Add( downloadSplitTimeout );
            timeouts.Controls.Add( guiTimeout );
            timeouts.Controls.Add( repeatTimeoutTextBox );
            timeouts.Controls.Add( repeatsTextBox );
            timeouts.Location = new System.Drawing.Point( 4, 22 );
            timeouts.Name = "timeouts";
            timeouts.Size = new System.Drawing.Size( 538, 235 );
            timeouts.TabIndex = 5;
            timeouts.Text = "Timeouts";
            timeouts.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Location = new System.Drawing.Point( 239, 174 );
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size( 96, 13 );
            label35.TabIndex = 59;
            label35.Text = "Request Stream T.";
            // 
            // requestStreamNumericTextBox
            // 
            requestStreamNumericTextBox.AllowSpace = false;
            requestStreamNumericTextBox.Location = new System.Drawing.Point( 338, 171 );
            requestStreamNumericTextBox.Name = "requestStreamNumericTextBox";
            requestStreamNumericTextBox.Size = new System.Drawing.Size( 100, 20 );
            requestStreamNumericTextBox.TabIndex = 58;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Location = new System.Drawing.Point( 26, 171 );
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size( 93, 13 );
            label34.TabIndex = 57;
            label34.Text = "ResponseTimeout";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new System.Drawing.Point( 105, 122 );
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size( 106, 13 );
            label28.TabIndex = 53;
            label28.Text = "* -1 = infinite (default)";
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new System.Drawing.Point( 105, 100 );
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size( 11, 13 );
            label27.TabIndex = 52;
            label27.Text = "*";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point( 294, 102 );
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size( 15, 13 );
            label26.TabIndex = 51;
            label26.Text = "**";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point( 294, 122 );
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size( 239, 13 );
            label24.TabIndex = 49;
            label24.Text = "** file size > 10MB then  file size(MB) * 10 * value ";
            // 
            // timeouts_cancel
            // 
            timeouts_cancel.Location = new System.Drawing.Point( 287, 200 );
            timeouts_cancel.Name = "timeouts_cancel";
            timeouts_cancel.Size = new System.Drawing.Size( 75, 23 );
            timeouts_cancel.TabIndex = 48;
            timeouts_cancel.Text = "Cancel";
            timeouts_cancel.UseVisualStyleBackColor = true;
            timeouts_cancel.Click += new EventHandler( Cancel_Click );
            // 
            // timeouts_ok
            // 
            timeouts_ok.Location = new System.Drawing.Point( 156, 201 );
            timeouts_ok.Name = "timeouts_ok";
            timeouts_ok.Size = new System.Drawing.Size( 75, 23 );
            timeouts_ok.TabIndex = 47;
            timeouts_ok.Text = "Ok";
            timeouts_ok.UseVisualStyleBackColor = true;
            timeouts_ok.Click += new EventHandler( Ok_Click );
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point( 200, 3 );
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size( 117, 13 );
            label23.TabIndex = 46;
            label23.Text = "All Timeouts in Millisecs";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new System.Drawing.Point( 12, 101 );
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size( 41, 13 );
            label22.TabIndex = 36;
            label22.Text = "Upload";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new System.Drawing.Point( 12, 75 );
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size( 91, 13 );
            label21.TabIndex = 34;
            label21.Text = "Download Normal";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point( 12, 49 );
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size( 78, 13 );
            label20.TabIndex = 32;
            label20.Text = "Download Split";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point( 12, 23 );
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size( 26, 13 );
            label19.TabIndex = 30;
            label19.Text = "GUI";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point( 335, 3 );
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size( 102, 13 );
            label15.TabIndex = 29;
            label15.Text = "Read Write Timeout";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point( 249, 145 );
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size( 83, 13 );
            label10.TabIndex = 27;
            label10.Text = "Repeat Timeout";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point( 26, 146 );
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size( 70, 13 );
            label9.TabIndex = 26;
            label9.Text = "No. Repeats ";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point( 122, 3 );
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size( 48, 13 );
            label7.TabIndex = 22;
            label7.Text = "Timeout ";
            // 
            // responseNumericTextBox
            // 
            responseNumericTextBox.AllowSpace = false;
            responseNumericTextBox.Location = new System.Drawing.Point( 125, 168 );
            responseNumericTextBox.Name = "responseNumericTextBox";
            responseNumericTextBox.Size = new System.Drawing.Size( 100, 20 );
            responseNumericTextBox.TabIndex = 55;
            // 
            // uploadReadWriteTimeout
            // 
            uploadReadWriteTimeout.AllowSpace = false;
            uploadReadWriteTimeout.Location = new System.Drawing.Point( 338, 99 );
            uploadReadWriteTimeout.Name = "uploadReadWriteTimeout";
            uploadReadWriteTimeout.Size = new System.Drawing.Size( 100, 20 );
            uploadReadWriteTimeout.TabIndex = 45;
            // 
            // downloadNormalReadWriteTimeout
            // 
            downloadNormalReadWriteTimeout.AllowSpace = false;
            downloadNormalReadWriteTimeout.Location = new System.Drawing.Point( 338, 73 );
            downloadNormalReadWriteTimeout.Name = "downloadNormalReadWriteTimeout";
            downloadNormalReadWriteTimeout.Size = new System.Drawing.Size( 100, 20 );
            downloadNormalReadWriteTimeout.TabIndex = 43;
            // 
            // downloadSplitReadWriteTimeout
            // 
            downloadSplitReadWriteTimeout.AllowSpace = false;
            downloadSplitReadWriteTimeout.Location = new System.Drawing.Point( 338, 47 );
            downloadSplitReadWriteTimeout.Name = "downloadSplitReadWriteTimeout";
            downloadSplitReadWriteTimeout.Size = new System.Drawing.Size( 100, 20 );
            downloadSplitReadWriteTimeout.TabIndex = 41;
            // 
            // guiReadWriteTimeout
            // 
            guiReadWriteTimeout.AllowSpace = false;
            guiReadWriteTimeout.Location = new System.Drawing.Point( 338, 21 );
            guiReadWriteTimeout.Name = "guiReadWriteTimeout";
            guiReadWriteTimeout.Size = new System.Drawing.Size( 100, 20 );
            guiReadWriteTimeout.TabIndex = 39;
            // 
            // uploadTimeout
            // 
            uploadTimeout.AllowSpace = false;
            uploadTimeout.Location = new System.Drawing.Point( 125, 97 );
            uploadTimeout.Name = "uploadTimeout";
            uploadTimeout.Size = new System.Drawing.Size( 100, 20 );
            uploadTimeout.TabIndex = 37;
            // 
            // downloadNormalTimeout
            // 
            downloadNormalTimeout.AllowSpace = false;
            downloadNormalTimeout.Location = new System.Drawing.Point( 125, 71 );
            downloadNormalTimeout.Name = "downloadNormalTimeout";
            downloadNormalTimeout.Size = new System.Drawing.Size( 100, 20 );
            downloadNormalTimeout.TabIndex = 35;
            // 
            // downloadSplitTimeout
            // 
            downloadSplitTimeout.AllowSpace = false;
            downloadSplitTimeout.Location = new System.Drawing.Point( 125, 45 );
            downloadSplitTimeout.Name = "downloadSplitTimeout";
            downloadSplitTimeout.Size = new System.Drawing.Size( 100, 20 );
            downloadSplitTimeout.TabIndex = 33;
            // 
            // guiTimeout
            // 
            guiTimeout.AllowSpace = false;
            guiTimeout.Location = new System.Drawing.Point( 125, 19 );
            guiTimeout.Name = "guiTimeout";
            guiTimeout.Size = new System.Drawing.Size( 100, 20 );
            guiTimeout.TabIndex = 31;
            // 
            // repeatTimeoutTextBox
            // 
            repeatTimeoutTextBox.AllowSpace = false;
            repeatTimeoutTextBox.Location = new System.Drawing.Point( 338, 142 );
            repeatTimeoutTextBox.Name = "repeatTimeoutTextBox";
            repeatTimeoutTextBox.Size = new System.Drawing.Size( 100, 20 );
            repeatTimeoutTextBox.TabIndex = 25;
            repeatTimeoutTextBox.TextChanged += new EventHandler( repeatTimeoutTextBox_TextChanged );
            // 
            // repeatsTextBox
            // 
            repeatsTextBox.AllowSpace = false;
            repeatsTextBox.Location = new System.Drawing.Point( 126, 142 );
            repeatsTextBox.Name = "repeatsTextBox";
            repeatsTextBox.Size = new System.Drawing.Size( 100, 20 );
            repeatsTextBox.TabIndex = 24;
            repeatsTextBox.TextChanged += new EventHandler( repeatsTextBox_TextChanged );
            // 
            // advanced
            // 
            advanced.Controls.Add( label36 );
            advanced.Controls.Add( chkUpdatesNumericTextBox );
            advanced.Controls.Add( DeleteOldStyleFolderMkrBox );
            advanced.Controls.Add( showDirectoryMkrsBox );
            advanced.Controls.Add( itemsInLowerCaseChkBox );
            advanced.Controls.Add( textBoxOldSecret );
            advanced.Controls.Add( label32 );
            advanced.Controls.Add( foreignCheckBox );
            advanced.Controls.Add( label29 );
            advanced.Controls.Add( label25 );
            advanced.Controls.Add( label14 );
            advanced.Controls.Add( label13 );
            advanced.Controls.Add( label8 );
            advanced.Controls.Add( advanced_Ok );
            advanced.Controls.Add( advanced_Cancel );
            advanced.Controls.Add( timeInUtc );
            advanced.Controls.Add( cacheingItems );
            advanced.Controls.Add( proAdvTextBox );
            advanced.Controls.Add( conAdvTextBox );
            advanced.Controls.Add( numericBalls );
            advanced.Controls.Add( fileSizeGB );
            advanced.Location = new System.Drawing.Point( 4, 22 );
            advanced.Name = "advanced";
            advanced.Size = new System.Drawing.Size( 538, 235 );
            advanced.TabIndex = 2;
            advanced.Text = "Advanced";
            advanced.UseVisualStyleBackColor = true;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Location = new System.Drawing.Point( 222, 122 );
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size( 204, 13 );
            label36.TabIndex = 37;
            label36.Text = "Check for Updates in days (0 = no check)";
            // 
            // chkUpdatesNumericTextBox
            // 
            chkUpdatesNumericTextBox.AllowSpace = false;
            chkUpdatesNumericTextBox.Location = new System.Drawing.Point( 430, 120 );
            chkUpdatesNumericTextBox.Name = "chkUpdatesNumericTextBox";
            chkUpdatesNumericTextBox.Size = new System.Drawing.Size( 100, 20 );
            chkUpdatesNumericTextBox.TabIndex = 36;
            // 
            // DeleteOldStyleFolderMkrBox
            // 
            DeleteOldStyleFolderMkrBox.AutoSize = true;
            DeleteOldStyleFolderMkrBox.Location = new System.Drawing.Point( 7, 100 );
            DeleteOldStyleFolderMkrBox.Name = "DeleteOldStyleFolderMkrBox";
            DeleteOldStyleFolderMkrBox.Size = new System.Drawing.Size( 311, 17 );
            DeleteOldStyleFolderMkrBox.TabIndex = 35;
            DeleteOldStyleFolderMkrBox.Text = "Delete Old Style Folder Mkr (Better to Convert To New Style)";
            DeleteOldStyleFolderMkrBox.UseVisualStyleBackColor = true;
            // 
            // showDirectoryMkrsBox
            // 
            showDirectoryMkrsBox.AutoSize = true;
            showDirectoryMkrsBox.Location = new System.Drawing.Point( 7, 80 );
            showDirectoryMkrsBox.Name = "showDirectoryMkrsBox";
            showDirectoryMkrsBox.Size = new System.Drawing.Size( 312, 17 );
            showDirectoryMkrsBox.TabIndex = 34;
            showDirectoryMkrsBox.Text = "Show Directory Markers (This may be difficult to understand!)";
            showDirectoryMkrsBox.UseVisualStyleBackColor = true;
            // 
            // itemsInLowerCaseChkBox
            // 
            itemsInLowerCaseChkBox.AutoSize = true;
            itemsInLowerCaseChkBox.Location = new System.Drawing.Point( 7, 62 );
            itemsInLowerCaseChkBox.Name = "itemsInLowerCaseChkBox";
            itemsInLowerCaseChkBox.Size = new System.Drawing.Size( 188, 17 );
            itemsInLowerCaseChkBox.TabIndex = 33;
            itemsInLowerCaseChkBox.Text = "Convert All Names To Lower Case";
            itemsInLowerCaseChkBox.UseVisualStyleBackColor = true;
            // 
            // textBoxOldSecret
            // 
            textBoxOldSecret.Location = new System.Drawing.Point( 430, 24 );
            textBoxOldSecret.Name = "textBoxOldSecret";
            textBoxOldSecret.Size = new System.Drawing.Size( 100, 20 );
            textBoxOldSecret.TabIndex = 32;
            textBoxOldSecret.UseSystemPasswordChar = true;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Location = new System.Drawing.Point( 242, 27 );
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size( 186, 13 );
            label32.TabIndex = 31;
            label32.Text = "Old Secret Access Number. See Doc.";
            // 
            // foreignCheckBox
            // 
            foreignCheckBox.AutoSize = true;
            foreignCheckBox.Location = new System.Drawing.Point( 7, 44 );
            foreignCheckBox.Name = "foreignCheckBox";
            foreignCheckBox.Size = new System.Drawing.Size( 218, 17 );
            foreignCheckBox.TabIndex = 27;
            foreignCheckBox.Text = "Try Decoding  Foreign Directory Systems";
            foreignCheckBox.UseVisualStyleBackColor = true;
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Location = new System.Drawing.Point( 267, 65 );
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size( 260, 13 );
            label29.TabIndex = 25;
            label29.Text = "** Sissle must be restarted before threads are created.";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new System.Drawing.Point( 242, 48 );
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size( 178, 13 );
            label25.TabIndex = 24;
            label25.Text = "No. Threads and Open Connections";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point( 492, 144 );
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size( 26, 13 );
            label14.TabIndex = 19;
            label14.Text = "Con";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point( 222, 144 );
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size( 23, 13 );
            label13.TabIndex = 18;
            label13.Text = "Pro";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point( 242, 5 );
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size( 177, 13 );
            label8.TabIndex = 11;
            label8.Text = "Maximum Size Handled By S3 in GB";
            // 
            // advanced_Ok
            // 
            advanced_Ok.Location = new System.Drawing.Point( 170, 206 );
            advanced_Ok.Name = "advanced_Ok";
            advanced_Ok.Size = new System.Drawing.Size( 75, 23 );
            advanced_Ok.TabIndex = 7;
            advanced_Ok.Text = "Ok";
            advanced_Ok.UseVisualStyleBackColor = true;
            advanced_Ok.Click += new EventHandler( Ok_Click );
            // 
            // advanced_Cancel
            // 
            advanced_Cancel.Location = new System.Drawing.Point( 314, 206 );
            advanced_Cancel.Name = "advanced_Cancel";
            advanced_Cancel.Size = new System.Drawing.Size( 75, 23 );
            advanced_Cancel.TabIndex = 8;
            advanced_Cancel.Text = "Cancel";
            advanced_Cancel.UseVisualStyleBackColor = true;
            advanced_Cancel.Click += new EventHandler( Cancel_Click );
            // 
            // timeInUtc
            // 
            timeInUtc.AutoSize = true;
            timeInUtc.Location = new System.Drawing.Point( 7, 25 );
            timeInUtc.Name = "timeInUtc";
            timeInUtc.Size = new System.Drawing.Size( 150, 17 );
            timeInUtc.TabIndex = 2;
            timeInUtc.Text = "File Time in UTC wrt Local";
            timeInUtc.UseVisualStyleBackColor = true;
            timeInUtc.MouseHover += new EventHandler( TimeUtc_Hover );
            // 
            // cacheingItems
            // 
            cacheingItems.AutoSize = true;
            cacheingItems.Location = new System.Drawing.Point( 7, 7 );
            cacheingItems.Name = "cacheingItems";
            cacheingItems.Size = new System.Drawing.Size( 189, 17 );
            cacheingItems.TabIndex = 0;
            cacheingItems.Text = "Remote Directory Listing Cacheing";
            cacheingItems.UseVisualStyleBackColor = true;
            cacheingItems.MouseHover += new EventHandler( enableCache_Hover );
            // 
            // proAdvTextBox
            // 
            proAdvTextBox.Location = new System.Drawing.Point( 274, 161 );
            proAdvTextBox.Multiline = true;
            proAdvTextBox.Name = "proAdvTextBox";
            proAdvTextBox.ReadOnly = true;
            proAdvTextBox.Size = new System.Drawing.Size( 260, 40 );
            proAdvTextBox.TabIndex = 14;
            // 
            // conAdvTextBox
            // 
            conAdvTextBox.Location = new System.Drawing.Point( 6, 161 );
            conAdvTextBox.Multiline = true;
            conAdvTextBox.Name = "conAdvTextBox";
            conAdvTextBox.ReadOnly = true;
            conAdvTextBox.Size = new System.Drawing.Size( 260, 40 );
            conAdvTextBox.TabIndex = 13;
            // 
            // numericBalls
            // 
            numericBalls.AllowSpace = false;
            numericBalls.Location = new System.Drawing.Point( 430, 45 );
            numericBalls.Name = "numericBalls";
            numericBalls.Size = new System.Drawing.Size( 100, 20 );
            numericBalls.TabIndex = 23;
            // 
            // fileSizeGB
            // 
            fileSizeGB.AllowSpace = false;
            fileSizeGB.Location = new System.Drawing.Point( 430, 2 );
            fileSizeGB.Name = "fileSizeGB";
            fileSizeGB.Size = new System.Drawing.Size( 100, 20 );
            fileSizeGB.TabIndex = 10;
            fileSizeGB.MouseHover += new EventHandler( Maxfile_Hover );
            // 
            // synchronisation
            // 
            synchronisation.Controls.Add( label11 );
            synchronisation.Controls.Add( label12 );
            synchronisation.Controls.Add( proSynchTextBox );
            synchronisation.Controls.Add( conSynchTextBox );
            synchronisation.Controls.Add( deletionOptionBox );
            synchronisation.Controls.Add( synchGroupBox );
            synchronisation.Controls.Add( synch_Ok );
            synchronisation.Controls.Add( synch_Cancel );
            synchronisation.Location = new System.Drawing.Point( 4, 22 );
            synchronisation.Name = "synchronisation";
            synchronisation.Padding = new Padding( 3 );
            synchronisation.Size = new System.Drawing.Size( 538, 235 );
            synchronisation.TabIndex = 3;
            synchronisation.Text = "Synchronisation";
            synchronisation.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point( 6, 147 );
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size( 26, 13 );
            label11.TabIndex = 16;
            label11.Text = "Con";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point( 509, 147 );
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size( 23, 13 );
            label12.TabIndex = 15;
            label12.Text = "Pro";
            // 
            // proSynchTextBox
            // 
            proSynchTextBox.Location = new System.Drawing.Point( 274, 163 );
            proSynchTextBox.Multiline = true;
            proSynchTextBox.Name = "proSynchTextBox";
            proSynchTextBox.ReadOnly = true;
            proSynchTextBox.Size = new System.Drawing.Size( 260, 40 );
            proSynchTextBox.TabIndex = 14;
            // 
            // conSynchTextBox
            // 
            conSynchTextBox.Location = new System.Drawing.Point( 6, 163 );
            conSynchTextBox.Multiline = true;
            conSynchTextBox.Name = "conSynchTextBox";
            conSynchTextBox.ReadOnly = true;
            conSynchTextBox.Size = new System.Drawing.Size( 260, 40 );
            conSynchTextBox.TabIndex = 13;
            // 
            // deletionOptionBox
            // 
            deletionOptionBox.Controls.Add( InhibitForceOverwriteRemoteOldCheckBox );
            deletionOptionBox.Controls.Add( InhibitForceOverwriteLocalOldCheckBox );
            deletionOptionBox.Controls.Add( inhibitRemoteDeletionsCheckBox );
            deletionOptionBox.Controls.Add( inhibitLocalDeletionsCheckBox );
            deletionOptionBox.Location = new System.Drawing.Point( 304, 17 );
            deletionOptionBox.Name = "deletionOptionBox";
            deletionOptionBox.Size = new System.Drawing.Size( 222, 100 );
            deletionOptionBox.TabIndex = 12;
            deletionOptionBox.TabStop = false;
            deletionOptionBox.Text = "Deletion Options";
            // 
            // InhibitForceOverwriteRemoteOldCheckBox
            // 
            InhibitForceOverwriteRemoteOldCheckBox.AutoSize = true;
            InhibitForceOverwriteRemoteOldCheckBox.Location = new System.Drawing.Point( 16, 79 );
            InhibitForceOverwriteRemoteOldCheckBox.Name = "InhibitForceOverwriteRemoteOldCheckBox";
            InhibitForceOverwriteRemoteOldCheckBox.Size = new System.Drawing.Size( 191, 17 );
            InhibitForceOverwriteRemoteOldCheckBox.TabIndex = 3;
            InhibitForceOverwriteRemoteOldCheckBox.Text = "Inhibit Force Overwrite Remote Old";
            InhibitForceOverwriteRemoteOldCheckBox.UseVisualStyleBackColor = true;
            // 
            // InhibitForceOverwriteLocalOldCheckBox
            // 
            InhibitForceOverwriteLocalOldCheckBox.AutoSize = true;
            InhibitForceOverwriteLocalOldCheckBox.Location = new System.Drawing.Point( 16, 59 );
            InhibitForceOverwriteLocalOldCheckBox.Name = "InhibitForceOverwriteLocalOldCheckBox";
            InhibitForceOverwriteLocalOldCheckBox.Size = new System.Drawing.Size( 180, 17 );
            InhibitForceOverwriteLocalOldCheckBox.TabIndex = 2;
            InhibitForceOverwriteLocalOldCheckBox.Text = "Inhibit Force Overwrite Local Old";
            InhibitForceOverwriteLocalOldCheckBox.UseVisualStyleBackColor = true;
            // 
            // inhibitRemoteDeletionsCheckBox
            // 
            inhibitRemoteDeletionsCheckBox.AutoSize = true;
            inhibitRemoteDeletionsCheckBox.Location = new System.Drawing.Point( 16, 40 );
            inhibitRemoteDeletionsCheckBox.Name = "inhibitRemoteDeletionsCheckBox";
            inhibitRemoteDeletionsCheckBox.Size = new System.Drawing.Size( 141, 17 );
            inhibitRemoteDeletionsCheckBox.TabIndex = 1;
            inhibitRemoteDeletionsCheckBox.Text = "Inhibit Remote Deletions";
            inhibitRemoteDeletionsCheckBox.UseVisualStyleBackColor = true;
            inhibitRemoteDeletionsCheckBox.MouseHover += new EventHandler( inhibitRemoteDeletionsCheckBox_MouseHover );
            // 
            // inhibitLocalDeletionsCheckBox
            // 
            inhibitLocalDeletionsCheckBox.AutoSize = true;
            inhibitLocalDeletionsCheckBox.Location = new System.Drawing.Point( 16, 21 );
            inhibitLocalDeletionsCheckBox.Name = "inhibitLocalDeletionsCheckBox";
            inhibitLocalDeletionsCheckBox.Size = new System.Drawing.Size( 130, 17 );
            inhibitLocalDeletionsCheckBox.TabIndex = 0;
            inhibitLocalDeletionsCheckBox.Text = "Inhibit Local Deletions";
            inhibitLocalDeletionsCheckBox.UseVisualStyleBackColor = true;
            inhibitLocalDeletionsCheckBox.MouseHover += new EventHandler( inhibitLocalDeletionsCheckBox_MouseHover );
            // 
            // synchGroupBox
            // 
            synchGroupBox.Controls.Add( trueSynchronization );
            synchGroupBox.Controls.Add( remoteSynchMkr );
            synchGroupBox.Controls.Add( localSynchMkr );
            synchGroupBox.Location = new System.Drawing.Point( 14, 17 );
            synchGroupBox.Name = "synchGroupBox";
            synchGroupBox.Size = new System.Drawing.Size( 242, 100 );
            synchGroupBox.TabIndex = 11;
            synchGroupBox.TabStop = false;
            synchGroupBox.Text = "Type of Synchronization";
            // 
            // trueSynchronization
            // 
            trueSynchronization.AutoSize = true;
            trueSynchronization.Location = new System.Drawing.Point( 22, 68 );
            trueSynchronization.Name = "trueSynchronization";
            trueSynchronization.Size = new System.Drawing.Size( 125, 17 );
            trueSynchronization.TabIndex = 2;
            trueSynchronization.TabStop = true;
            trueSynchronization.Text = "True Synchronization";
            trueSynchronization.UseVisualStyleBackColor = true;
            trueSynchronization.MouseHover += new EventHandler( trueSynchronization_MouseHover );
            // 
            // remoteSynchMkr
            // 
            remoteSynchMkr.AutoSize = true;
            remoteSynchMkr.Location = new System.Drawing.Point( 22, 44 );
            remoteSynchMkr.Name = "remoteSynchMkr";
            remoteSynchMkr.Size = new System.Drawing.Size( 207, 17 );
            remoteSynchMkr.TabIndex = 1;
            remoteSynchMkr.TabStop = true;
            remoteSynchMkr.Text = "Remote (S3) is Synchronization Master";
            remoteSynchMkr.UseVisualStyleBackColor = true;
            remoteSynchMkr.MouseHover += new EventHandler( remoteSynchMkr_MouseHover );
            // 
            // localSynchMkr
            // 
            localSynchMkr.AutoSize = true;
            localSynchMkr.Location = new System.Drawing.Point( 22, 20 );
            localSynchMkr.Name = "localSynchMkr";
            localSynchMkr.Size = new System.Drawing.Size( 203, 17 );
            localSynchMkr.TabIndex = 0;
            localSynchMkr.TabStop = true;
            localSynchMkr.Text = "Local  (PC)  is Synchronization Master";
            localSynchMkr.UseVisualStyleBackColor = true;
            localSynchMkr.MouseHover += new EventHandler( localSynchMkr_MouseHover );
            // 
            // synch_Ok
            // 
            synch_Ok.Location = new System.Drawing.Point( 180, 206 );
            synch_Ok.Name = "synch_Ok";
            synch_Ok.Size = new System.Drawing.Size( 76, 23 );
            synch_Ok.TabIndex = 9;
            synch_Ok.Text = "Ok";
            synch_Ok.UseVisualStyleBackColor = true;
            synch_Ok.Click += new EventHandler( Ok_Click );
            // 
            // synch_Cancel
            // 
            synch_Cancel.Location = new System.Drawing.Point( 304, 206 );
            synch_Cancel.Name = "synch_Cancel";
            synch_Cancel.Size = new System.Drawing.Size( 76, 23 );
            synch_Cancel.TabIndex = 10;
            synch_Cancel.Text = "Cancel";
            synch_Cancel.UseVisualStyleBackColor = true;
            synch_Cancel.Click += new EventHandler( Cancel_Click );
            // 
            // cannedPolicyTab
            // 
            cannedPolicyTab.Controls.Add( locComboBox );
            cannedPolicyTab.Controls.Add( label33 );
            cannedPolicyTab.Controls.Add( canned_Ok );
            cannedPolicyTab.Controls.Add( cannedCancel );
            cannedPolicyTab.Controls.Add( cannedGroupBox );
            cannedPolicyTab.Location = new System.Drawing.Point( 4, 22 );
            cannedPolicyTab.Name = "cannedPolicyTab";
            cannedPolicyTab.Size = new System.Drawing.Size( 538, 235 );
            cannedPolicyTab.TabIndex = 4;
            cannedPolicyTab.Text = "Canned Policies";
            cannedPolicyTab.UseVisualStyleBackColor = true;
            // 
            // locComboBox
            // 
            locComboBox.FormattingEnabled = true;
            locComboBox.Items.AddRange( new object[] {
            "US",
            "EU"} );
            locComboBox.Location = new System.Drawing.Point( 347, 87 );
            locComboBox.Name = "locComboBox";
            locComboBox.Size = new System.Drawing.Size( 51, 21 );
            locComboBox.TabIndex = 18;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Location = new System.Drawing.Point( 301, 67 );
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size( 144, 13 );
            label33.TabIndex = 13;
            label33.Text = "US United States EU Europe";
            // 
            // canned_Ok
            // 
            canned_Ok.Location = new System.Drawing.Point( 162, 186 );
            canned_Ok.Name = "canned_Ok";
            canned_Ok.Size = new System.Drawing.Size( 75, 23 );
            canned_Ok.TabIndex = 8;
            canned_Ok.Text = "Ok";
            canned_Ok.UseVisualStyleBackColor = true;
            canned_Ok.Click += new EventHandler( Ok_Click );
            // 
            // cannedCancel
            // 
            cannedCancel.AutoEllipsis = true;
            cannedCancel.Location = new System.Drawing.Point( 304, 186 );
            cannedCancel.Name = "cannedCancel";
            cannedCancel.Size = new System.Drawing.Size( 75, 23 );
            cannedCancel.TabIndex = 7;
            cannedCancel.Text = "Cancel";
            cannedCancel.UseVisualStyleBackColor = true;
            cannedCancel.Click += new EventHandler( Cancel_Click );
            // 
            // cannedGroupBox
            // 
            cannedGroupBox.Controls.Add( noneCannedRadioButton );
            cannedGroupBox.Controls.Add( authenticatedReadRadioButton );
            cannedGroupBox.Controls.Add( publicReadWriteRadioButton );
            cannedGroupBox.Controls.Add( publicReadRadioButton );
            cannedGroupBox.Controls.Add( privateRadioButton );
            cannedGroupBox.Location = new System.Drawing.Point( 26, 19 );
            cannedGroupBox.Name = "cannedGroupBox";
            cannedGroupBox.Size = new System.Drawing.Size( 211, 146 );
            cannedGroupBox.TabIndex = 6;
            cannedGroupBox.TabStop = false;
            cannedGroupBox.Text = "Canned Permissions";
            // 
            // noneCannedRadioButton
            // 
            noneCannedRadioButton.AutoSize = true;
            noneCannedRadioButton.Location = new System.Drawing.Point( 34, 115 );
            noneCannedRadioButton.Name = "noneCannedRadioButton";
            noneCannedRadioButton.Size = new System.Drawing.Size( 51, 17 );
            noneCannedRadioButton.TabIndex = 4;
            noneCannedRadioButton.TabStop = true;
            noneCannedRadioButton.Tag = "none";
            noneCannedRadioButton.Text = "None";
            noneCannedRadioButton.UseVisualStyleBackColor = true;
            noneCannedRadioButton.CheckedChanged += new EventHandler( noneCannedRadioButton_CheckedChanged );
            // 
            // authenticatedReadRadioButton
            // 
            authenticatedReadRadioButton.AutoSize = true;
            authenticatedReadRadioButton.Location = new System.Drawing.Point( 34, 92 );
            authenticatedReadRadioButton.Name = "authenticatedReadRadioButton";
            authenticatedReadRadioButton.Size = new System.Drawing.Size( 126, 17 );
            authenticatedReadRadioButton.TabIndex = 3;
            authenticatedReadRadioButton.TabStop = true;
            authenticatedReadRadioButton.Tag = "authenticated-read";
            authenticatedReadRadioButton.Text = "Authenticated - Read";
            authenticatedReadRadioButton.UseVisualStyleBackColor = true;
            authenticatedReadRadioButton.CheckedChanged += new EventHandler( authenticatedReadRadioButton_CheckedChanged );
            // 
            // publicReadWriteRadioButton
            // 
            publicReadWriteRadioButton.AutoSize = true;
            publicReadWriteRadioButton.Location = new System.Drawing.Point( 34, 68 );
            publicReadWriteRadioButton.Name = "publicReadWriteRadioButton";
            publicReadWriteRadioButton.Size = new System.Drawing.Size( 117, 17 );
            publicReadWriteRadioButton.TabIndex = 2;
            publicReadWriteRadioButton.TabStop = true;
            publicReadWriteRadioButton.Tag = "public-read-write";
            publicReadWriteRadioButton.Text = "Public - Read Write";
            publicReadWriteRadioButton.UseVisualStyleBackColor = true;
            publicReadWriteRadioButton.CheckedChanged += new EventHandler( publicWriteRadioButton_CheckedChanged );
            // 
            // publicReadRadioButton
            // 
            publicReadRadioButton.AutoSize = true;
            publicReadRadioButton.Location = new System.Drawing.Point( 34, 44 );
            publicReadRadioButton.Name = "publicReadRadioButton";
            publicReadRadioButton.Size = new System.Drawing.Size( 89, 17 );
            publicReadRadioButton.TabIndex = 1;
            publicReadRadioButton.TabStop = true;
            publicReadRadioButton.Tag = "public-read";
            publicReadRadioButton.Text = "Public - Read";
            publicReadRadioButton.UseVisualStyleBackColor = true;
            publicReadRadioButton.CheckedChanged += new EventHandler( publicReadRadioButton_CheckedChanged );
            // 
            // privateRadioButton
            // 
            privateRadioButton.AutoSize = true;
            privateRadioButton.Location = new System.Drawing.Point( 34, 20 );
            privateRadioButton.Name = "privateRadioButton";
            privateRadioButton.Size = new System.Drawing.Size( 58, 17 );
            privateRadioButton.TabIndex = 0;
            privateRadioButton.TabStop = true;
            privateRadioButton.Tag = "private";
            privateRadioButton.Text = "Private";
            privateRadioButton.UseVisualStyleBackColor = true;
            privateRadioButton.CheckedChanged += new EventHandler( privateRadioButton_CheckedChanged );
            // 
            // security
            // 
            security.Controls.Add( storePasswordBox );
            security.Controls.Add( rc4EncryptionCheckBox );
            security.Controls.Add( textBox1 );
            security.Controls.Add( rc4Radio );
            security.Controls.Add( securityDescr );
            security.Controls.Add( rc2Descr );
            security.Controls.Add( des3Descr );
            security.Controls.Add( desDescr );
            security.Controls.Add( rijDescr );
            security.Controls.Add( Cancel_Sec );
            security.Controls.Add( Ok_Sec );
            security.Controls.Add( label31 );
            security.Controls.Add( label30 );
            security.Controls.Add( passwordTextBox );
            security.Controls.Add( ivTextBox );
            security.Controls.Add( rc2Radio );
            security.Controls.Add( rijndaelRadio );
            security.Controls.Add( des3Radio );
            security.Controls.Add( desRadio );
            security.Location = new System.Drawing.Point( 4, 22 );
            security.Name = "security";
            security.Size = new System.Drawing.Size( 538, 235 );
            security.TabIndex = 6;
            security.Text = "Security";
            security.UseVisualStyleBackColor = true;
            // 
            // storePasswordBox
            // 
            storePasswordBox.AutoSize = true;
            storePasswordBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            storePasswordBox.Location = new System.Drawing.Point( 323, 3 );
            storePasswordBox.Name = "storePasswordBox";
            storePasswordBox.Size = new System.Drawing.Size( 212, 17 );
            storePasswordBox.TabIndex = 18;
            storePasswordBox.Text = "Store EncryptedPassword and IV in File";
            storePasswordBox.UseVisualStyleBackColor = true;
            // 
            // rc4EncryptionCheckBox
            // 
            rc4EncryptionCheckBox.AutoSize = true;
            rc4EncryptionCheckBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            rc4EncryptionCheckBox.Location = new System.Drawing.Point( 194, 7 );
            rc4EncryptionCheckBox.Name = "rc4EncryptionCheckBox";
            rc4EncryptionCheckBox.Size = new System.Drawing.Size( 112, 17 );
            rc4EncryptionCheckBox.TabIndex = 15;
            rc4EncryptionCheckBox.Text = "Enable Encryption";
            rc4EncryptionCheckBox.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            textBox1.Location = new System.Drawing.Point( 437, 48 );
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new System.Drawing.Size( 98, 20 );
            textBox1.TabIndex = 17;
            textBox1.Text = "IV 0   PW 0 - Old";
            textBox1.MouseHover += new EventHandler( rc4Radio_MouseHover );
            // 
            // rc4Radio
            // 
            rc4Radio.AutoSize = true;
            rc4Radio.Location = new System.Drawing.Point( 437, 25 );
            rc4Radio.Name = "rc4Radio";
            rc4Radio.Size = new System.Drawing.Size( 46, 17 );
            rc4Radio.TabIndex = 16;
            rc4Radio.Text = "RC4";
            rc4Radio.UseVisualStyleBackColor = true;
            rc4Radio.CheckedChanged += new EventHandler( rc4Radio_CheckedChanged );
            rc4Radio.MouseHover += new EventHandler( rc4Radio_MouseHover );
            // 
            // securityDescr
            // 
            securityDescr.Location = new System.Drawing.Point( 0, 123 );
            securityDescr.Multiline = true;
            securityDescr.Name = "securityDescr";
            securityDescr.ReadOnly = true;
            securityDescr.Size = new System.Drawing.Size( 535, 82 );
            securityDescr.TabIndex = 14;
            securityDescr.Text = "Info Box";
            // 
            // rc2Descr
            // 
            rc2Descr.Location = new System.Drawing.Point( 330, 48 );
            rc2Descr.Multiline = true;
            rc2Descr.Name = "rc2Descr";
            rc2Descr.ReadOnly = true;
            rc2Descr.Size = new System.Drawing.Size( 77, 20 );
            rc2Descr.TabIndex = 13;
            rc2Descr.Text = "IV 8   PW 16 ";
            rc2Descr.MouseHover += new EventHandler( rc2Radio_MouseHover );
            // 
            // des3Descr
            // 
            des3Descr.Location = new System.Drawing.Point( 227, 48 );
            des3Descr.Multiline = true;
            des3Descr.Name = "des3Descr";
            des3Descr.ReadOnly = true;
            des3Descr.Size = new System.Drawing.Size( 77, 20 );
            des3Descr.TabIndex = 12;
            des3Descr.Text = "IV 8   PW 16 ";
            des3Descr.MouseHover += new EventHandler( des3Radio_MouseHover );
            // 
            // desDescr
            // 
            desDescr.Location = new System.Drawing.Point( 122, 48 );
            desDescr.Multiline = true;
            desDescr.Name = "desDescr";
            desDescr.ReadOnly = true;
            desDescr.Size = new System.Drawing.Size( 77, 20 );
            desDescr.TabIndex = 11;
            desDescr.Text = "IV 8   PW 8 ";
            desDescr.MouseHover += new EventHandler( desRadio_MouseHover );
            // 
            // rijDescr
            // 
            rijDescr.Location = new System.Drawing.Point( 20, 48 );
            rijDescr.Multiline = true;
            rijDescr.Name = "rijDescr";
            rijDescr.ReadOnly = true;
            rijDescr.Size = new System.Drawing.Size( 77, 20 );
            rijDescr.TabIndex = 10;
            rijDescr.Text = "IV 16   PW 16 ";
            rijDescr.MouseHover += new EventHandler( rijndaelRadio_MouseHover );
            // 
            // Cancel_Sec
            // 
            Cancel_Sec.Location = new System.Drawing.Point( 331, 211 );
            Cancel_Sec.Name = "Cancel_Sec";
            Cancel_Sec.Size = new System.Drawing.Size( 75, 23 );
            Cancel_Sec.TabIndex = 9;
            Cancel_Sec.Text = "Cancel";
            Cancel_Sec.UseVisualStyleBackColor = true;
            Cancel_Sec.Click += new EventHandler( Cancel_Click );
            // 
            // Ok_Sec
            // 
            Ok_Sec.Location = new System.Drawing.Point( 168, 211 );
            Ok_Sec.Name = "Ok_Sec";
            Ok_Sec.Size = new System.Drawing.Size( 75, 23 );
            Ok_Sec.TabIndex = 8;
            Ok_Sec.Text = "Ok";
            Ok_Sec.UseVisualStyleBackColor = true;
            Ok_Sec.Click += new EventHandler( Ok_Click );
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Location = new System.Drawing.Point( 17, 98 );
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size( 74, 13 );
            label31.TabIndex = 7;
            label31.Text = "PW Password";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Location = new System.Drawing.Point( 14, 74 );
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size( 87, 13 );
            label30.TabIndex = 6;
            label30.Text = "IV Initiliase String";
            // 
            // passwordTextBox
            // 
            passwordTextBox.Location = new System.Drawing.Point( 112, 98 );
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.Size = new System.Drawing.Size( 221, 20 );
            passwordTextBox.TabIndex = 5;
            passwordTextBox.UseSystemPasswordChar = true;
            // 
            // ivTextBox
            // 
            ivTextBox.Location = new System.Drawing.Point( 112, 74 );
            ivTextBox.Name = "ivTextBox";
            ivTextBox.Size = new System.Drawing.Size( 221, 20 );
            ivTextBox.TabIndex = 4;
            // 
            // rc2Radio
            // 
            rc2Radio.AutoSize = true;
            rc2Radio.Location = new System.Drawing.Point( 330, 25 );
            rc2Radio.Name = "rc2Radio";
            rc2Radio.Size = new System.Drawing.Size( 46, 17 );
            rc2Radio.TabIndex = 3;
            rc2Radio.Text = "RC2";
            rc2Radio.UseVisualStyleBackColor = true;
            rc2Radio.CheckedChanged += new EventHandler( rc2Radio_CheckedChanged );
            rc2Radio.MouseHover += new EventHandler( rc2Radio_MouseHover );
            // 
            // rijndaelRadio
            // 
            rijndaelRadio.AutoSize = true;
            rijndaelRadio.Location = new System.Drawing.Point( 34, 25 );
            rijndaelRadio.Name = "rijndaelRadio";
            rijndaelRadio.Size = new System.Drawing.Size( 63, 17 );
            rijndaelRadio.TabIndex = 2;
            rijndaelRadio.Text = "Rijndael";
            rijndaelRadio.UseVisualStyleBackColor = true;
            rijndaelRadio.CheckedChanged += new EventHandler( rijndaelRadio_CheckedChanged );
            rijndaelRadio.MouseHover += new EventHandler( rijndaelRadio_MouseHover );
            // 
            // des3Radio
            // 
            des3Radio.AutoSize = true;
            des3Radio.Location = new System.Drawing.Point( 227, 25 );
            des3Radio.Name = "des3Radio";
            des3Radio.Size = new System.Drawing.Size( 53, 17 );
            des3Radio.TabIndex = 1;
            des3Radio.Text = "DES3";
            des3Radio.UseVisualStyleBackColor = true;
            des3Radio.CheckedChanged += new EventHandler( des3Radio_CheckedChanged );
            des3Radio.MouseHover += new EventHandler( des3Radio_MouseHover );
            // 
            // desRadio
            // 
            desRadio.AutoSize = true;
            desRadio.Checked = true;
            desRadio.Location = new System.Drawing.Point( 122, 25 );
            desRadio.Name = "desRadio";
            desRadio.Size = new System.Drawing.Size( 47, 17 );
            desRadio.TabIndex = 0;
            desRadio.TabStop = true;
            desRadio.Text = "DES";
            desRadio.UseVisualStyleBackColor = true;
            desRadio.CheckedChanged += new EventHandler( desRadio_CheckedChanged );
            desRadio.MouseHover += new EventHandler( desRadio_MouseHover );
            // 
            // DlgOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.Disable;
            this.ClientSize = new System.Drawing.Size( 537, 262 );
            this.ControlBox = false;
            this.Controls.Add( tabControl );
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ( System.Drawing.Icon )resources.GetObject( "$this.Icon" );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgOptionsForm";
            this.Text = "Options";
            this.Load += new EventHandler( Options_Load );
            tabControl.ResumeLayout( false );
            accessCodes.ResumeLayout( false );
            accessCodes.PerformLayout();
            transferOptions.ResumeLayout( false );
            transferOptions.PerformLayout();
            timeouts.ResumeLayout( false );
            timeouts.PerformLayout();
            advanced.ResumeLayout( false );
            advanced.PerformLayout();
            synchronisation.ResumeLayout( false );
            synchronisation.PerformLayout();
            deletionOptionBox.ResumeLayout( false );
            deletionOptionBox.PerformLayout();
            synchGroupBox.ResumeLayout( false );
            synchGroupBox.PerformLayout();
            cannedPolicyTab.ResumeLayout( false );
            cannedPolicyTab.PerformLayout();
            cannedGroupBox.ResumeLayout( false );
            cannedGroupBox.PerformLayout();
            security.ResumeLayout( false );
            security.PerformLayout();
            this.ResumeLayout( false );
        }

        #endregion

}

}
