/*
 * Moves application settings between the persisted Settings.Default store and the static
 * OptionsSpace.Options object, and lets the user edit them in a modal dialog. LoadOptions and
 * SaveOptions are mirror images: the AWS credentials and the four crypto-stream IV/password pairs
 * pass through RijndaelSimple with one shared set of derivation parameters, and every other field
 * is copied across directly. OptionDialogLoad reads whatever Options holds, so LoadOptions must
 * run first for the dialog to show stored values. On accept it copies the dialog back into
 * Options, then saves, reloads and calls SpreadSecrets to push the AWS keys to the connection
 * class. The rest of this part of the form opens and closes the transfer-status window, enables or
 * disables controls around operations, saves on closing and shows the licensing about box.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using ActiveLock3_5NET;
using AmazonFileSystem;
using Syncher;

using DBSqlSpace;
using Encrypter;
using ExecuteWorkScheduleSpace;
using OptionsSpace;
using S3Transfer.Properties;
using ThreadMessagesSpace;
using Util;
using Timer=System.Threading.Timer;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using WindowForms;
using System.Drawing.Design;

namespace S3Transfer.Forms
{
    public partial class AmazonS3Transfer : Form
    {
        /// <summary>
        /// Fills Options from Settings.Default. An encrypted field is decrypted only when its
        /// stored text is non-empty; otherwise it becomes "". The whole body sits in one try with
        /// an empty catch. An exception stops the copying at the failing line, so every later field
        /// keeps the value it already had in Options.
        /// </summary>
        void LoadOptions()
        {
            try
            {
                Settings s;
                s = Settings.Default;

                // These seven parameters must match the ones in SaveOptions exactly. A value
                // encrypted with one set of parameters can only be decrypted with the same set, so
                // a change here alone leaves the stored secrets unreadable.
                string PassPhrase = "<PASS_PHRASE>"; // can be any string
                string SaltValue = "<SALT_VALUE>"; // can be any string
                string HashAlgorithm = "SHA1"; // can be "MD5"

                int PasswordIterations = 2; // can be any number
                string InitialVector = "<IV-PLACEHOLDER>"; // must be 16 bytes

                int KeySize = 256; // can be 192 or 128

                // The empty check covers settings that were never written. An empty AccessID
                // yields "" and Decrypt is not called on it.
                OptionsSpace.Options.AwsAccessKeyId = (s.AccessID.Length != 0) ? 
                    RijndaelSimple.Decrypt(s.AccessID,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";

                OptionsSpace.Options.AwsSecretAccessKey = (s.SecretKey.Length != 0) ?
                    RijndaelSimple.Decrypt(s.SecretKey,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";

                // CryptoPassIV holds one IV/key-password pair per cipher slot (intDes, intRc2,
                // intRij, intDes3). Each slot is loaded on its own, so the pairs for ciphers not
                // currently selected are kept as well.
                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes].CryptoStreamInitialVector =
                    (s.CryptoInitialVectorDes.Length != 0) ?
                    RijndaelSimple.Decrypt(s.CryptoInitialVectorDes,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";

                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes].CryptoStreamKeyPassword =
                   (s.CryptoKeyPasswordDes.Length != 0) ?
                    RijndaelSimple.Decrypt(s.CryptoKeyPasswordDes,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";



                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRc2].CryptoStreamInitialVector =
                    (s.CryptoInitialVectorRc2.Length != 0) ?
                   RijndaelSimple.Decrypt(s.CryptoInitialVectorRc2,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";

                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRc2].CryptoStreamKeyPassword =
                    (s.CryptoKeyPasswordRc2.Length != 0) ?
                    RijndaelSimple.Decrypt(s.CryptoKeyPasswordRc2,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";


                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRij].CryptoStreamInitialVector =
                    (s.CryptoInitialVectorRij.Length != 0) ?
                    RijndaelSimple.Decrypt(s.CryptoInitialVectorRij,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";

                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRij].CryptoStreamKeyPassword =
                    (s.CryptoKeyPasswordRij.Length != 0) ?
                    RijndaelSimple.Decrypt(s.CryptoKeyPasswordRij,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";


                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes3].CryptoStreamInitialVector =
                (s.CryptoInitialVectorDes3.Length != 0) ?
                RijndaelSimple.Decrypt(s.CryptoInitialVectorDes3,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                ) : "";

                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes3].CryptoStreamKeyPassword =
                    (s.CryptoKeyPasswordDes3.Length != 0) ?
                    RijndaelSimple.Decrypt(s.CryptoKeyPasswordDes3,
                        PassPhrase,
                        SaltValue,
                        HashAlgorithm,
                        PasswordIterations,
                        InitialVector,
                        KeySize
                    ) : "";


                // This value is later used directly as an index into CryptoPassIV, so it has to
                // equal one of the four slot constants.
                OptionsSpace.Options.CryptoStreamEncryptionType = s.CryptoStreamEncryptionType;

                // Forced to false on every load whatever is stored. SaveOptions also writes false.
                OptionsSpace.Options.AllowCompression = false;
                OptionsSpace.Options.Plain = s.Plain;
                OptionsSpace.Options.ShowDirectoryMkr = s.ShowDirectoryMkr;
                OptionsSpace.Options.TimeInUTC = s.TimeInUTC;
                OptionsSpace.Options.UseCacheItems = s.UseCacheItems;
                OptionsSpace.Options.ZipSmallFilesSize = s.ZipSmallFilesSize;

                // IntToSynchtype turns the stored integer back into the enum. SaveOptions writes
                // it with an (int) cast, so the two conversions have to agree.
                OptionsSpace.Options.SynchType = SynchCell.IntToSynchtype(s.SynchType);
                OptionsSpace.Options.InhibitLocalDeletesSynching = s.InhibitLocalDeletesSynching;
                OptionsSpace.Options.InhibitRemoteDeletesSynching = s.InhibitRemoteDeletesSynching;

                OptionsSpace.Options.InhibitForceOverwriteLocalOld = s.InhibitForceOverwriteLocalOld;
                OptionsSpace.Options.InhibitForceOverwriteRemoteOld = s.InhibitForceOverwriteRemoteOld;


                int syncType = s.SynchType;
                OptionsSpace.Options.SynchType = SynchCell.IntToSynchtype(syncType);


                OptionsSpace.Options.Encryption = s.Encryption;
                OptionsSpace.Options.FileMaxSizeGB = s.FileMaxSizeGB;

                OptionsSpace.Options.S3PropertiesGlobal.Canned = s.Canned;
                // Only the integer equal to (int)S3Type.FlatHierarchyMode maps to
                // FlatHierarchyMode. Any other stored value, for example an unknown 7, falls back
                // to PlainMode.
                OptionsSpace.Options.S3PropertiesGlobal.Mode = ((s.Mode == (int) S3Type.FlatHierarchyMode) ?
                    S3Type.FlatHierarchyMode : S3Type.PlainMode);

                // A null or empty stored Location becomes "US". SaveOptions writes back whatever
                // Options holds, so after the next save "US" is the stored value.
                OptionsSpace.Options.S3PropertiesGlobal.Location = (string.IsNullOrEmpty(s.Location)) ? "US" : s.Location;


                OptionsSpace.Options.Md5HashFileCheck = s.Md5HashCheckFile;

                OptionsSpace.Options.Repeats = s.Repeats;

                OptionsSpace.Options.DownloadBufferSize = s.DownloadBufferSize;
                OptionsSpace.Options.UploadBufferSize = s.UploadBufferSize;
                OptionsSpace.Options.SplitSize = s.SplitSize;

                OptionsSpace.Options.SplitDownload = s.SplitDownload;


                // The timeout settings come in pairs and are copied into four groups: GUI, split
                // download, normal download and upload. TheTimeouts holds the response and
                // request-stream values.
                OptionsSpace.Options.TheTimeouts.ResponseTimeout = s.ResponseTimeout;
                OptionsSpace.Options.TheTimeouts.RequeststreamTimeout = s.RequeststreamTimeout;
                OptionsSpace.Options.GuiTimeouts.TimeOut = s.GUITimeout;
                OptionsSpace.Options.GuiTimeouts.ReadWriteTimeout = s.GUIReadWriteTimeout;
                OptionsSpace.Options.DownloadSplitTimeouts.TimeOut = s.downloadSplitTimeout;
                OptionsSpace.Options.DownloadSplitTimeouts.ReadWriteTimeout = s.downloadSplitReadWriteTimeout;
                OptionsSpace.Options.DownloadNormalTimeouts.TimeOut = s.downloadNormalTimeout;
                OptionsSpace.Options.DownloadNormalTimeouts.ReadWriteTimeout = s.downloadNormalReadWriteTimeout;
                OptionsSpace.Options.UploadTimeouts.TimeOut = s.uploadTimeout;
                OptionsSpace.Options.UploadTimeouts.ReadWriteTimeout = s.uploadReadWriteTimeout;
                OptionsSpace.Options.Balls = s.Balls;
                OptionsSpace.Options.DeleteOldStyleFolderMkr = s.DeleteOldStyleFolderMkr;

                OptionsSpace.Options.Foreign = s.Foreign;
                OptionsSpace.Options.StorePassInFile = s.StorePassInFile;

                OptionsSpace.Options.NagleOff = s.NagleOff;
                // Not read from Settings, so every load resets it to false. SaveOptions does not
                // persist it either.
                OptionsSpace.Options.DBForDisplay = false;

                OptionsSpace.Options.LogOperation = s.LogOperations;

                // Unlike the AWS keys above, this value is copied as stored, without
                // RijndaelSimple.
                OptionsSpace.Options.AwsSecretRC4Key = s.AwsSecretRC4Key;
                OptionsSpace.Options.CacheControl = s.CacheControl;
                OptionsSpace.Options.ContentDisposition = s.ContentDisposition;
                OptionsSpace.Options.ContentEncoding = s.ContentEncoding;
                OptionsSpace.Options.ContentLanguage = s.ContentLanguage;
                OptionsSpace.Options.Expires = s.Expires;
                OptionsSpace.Options.SSL = s.SSL;

                OptionsSpace.Options.ItemsInLowerCase = s.ItemsInLowerCase;

                OptionsSpace.Options.EmptyFolderOp = s.EmptyFolderOp;

                OptionsSpace.Options.LastUpdateDate = s.LastUpdateDate;
                OptionsSpace.Options.ChkUpdateDays = s.ChkUpdateDays;

                OptionsSpace.Options.OneOfRemoveMe = s.OneOfRemoveMe;
                OptionsSpace.Options.OneOfRemoveMe2 = s.OneOfRemoveMe2;

                OptionsSpace.Options.DeleteBatchSize = s.DeleteBatchSize;


            }
            catch
            {
            }
        }

        /// <summary>
        /// Reverse of LoadOptions. It encrypts the secrets with the same parameters, copies the
        /// plain fields into Settings.Default and writes them with s.Save(). If an exception occurs
        /// before Save, the assignments already made stay in Settings.Default in memory and can
        /// still be written by a later Save call.
        /// </summary>
        void SaveOptions()
        {
            try
            {
                Settings s;
                s = Settings.Default;
                string PassPhrase = "<PASS_PHRASE>"; // can be any string
                string SaltValue = "<SALT_VALUE>"; // can be any string
                string HashAlgorithm = "SHA1"; // can be "MD5"
                int PasswordIterations = 2; // can be any number
                string InitialVector = "<IV-PLACEHOLDER>"; // must be 16 bytes
                int KeySize = 256; // can be 192 or 128

                // Encrypt runs for every secret, including empty ones. On load, the only test
                // deciding whether Decrypt is called is that the stored text is non-empty.
                s.AccessID = RijndaelSimple.Encrypt(OptionsSpace.Options.AwsAccessKeyId,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.SecretKey = RijndaelSimple.Encrypt(OptionsSpace.Options.AwsSecretAccessKey,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoInitialVectorDes = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes].CryptoStreamInitialVector,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoKeyPasswordDes = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes].CryptoStreamKeyPassword,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoInitialVectorRc2 = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRc2].CryptoStreamInitialVector,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoKeyPasswordRc2 = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRc2].CryptoStreamKeyPassword,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoInitialVectorRij = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRij].CryptoStreamInitialVector,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoKeyPasswordRij = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intRij].CryptoStreamKeyPassword,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoInitialVectorDes3 = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes3].CryptoStreamInitialVector,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                s.CryptoKeyPasswordDes3 = RijndaelSimple.Encrypt(OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.intDes3].CryptoStreamKeyPassword,
                    PassPhrase,
                    SaltValue,
                    HashAlgorithm,
                    PasswordIterations,
                    InitialVector,
                    KeySize
                );

                // Stored as the same integer used to index CryptoPassIV, so the selected cipher
                // and its pair stay aligned across restarts.
                s.CryptoStreamEncryptionType = OptionsSpace.Options.CryptoStreamEncryptionType;

                s.AllowCompression = false;
                s.Plain = OptionsSpace.Options.Plain;
                s.ShowDirectoryMkr = OptionsSpace.Options.ShowDirectoryMkr;
                s.TimeInUTC = OptionsSpace.Options.TimeInUTC;
                s.UseCacheItems = OptionsSpace.Options.UseCacheItems;
                s.ZipSmallFilesSize = OptionsSpace.Options.ZipSmallFilesSize;

                // The enum is stored as its integer value; LoadOptions converts it back with
                // SynchCell.IntToSynchtype.
                s.SynchType = (int) OptionsSpace.Options.SynchType;
                s.InhibitLocalDeletesSynching = OptionsSpace.Options.InhibitLocalDeletesSynching;
                s.InhibitRemoteDeletesSynching = OptionsSpace.Options.InhibitRemoteDeletesSynching;

                s.InhibitForceOverwriteLocalOld = OptionsSpace.Options.InhibitForceOverwriteLocalOld;
                s.InhibitForceOverwriteRemoteOld = OptionsSpace.Options.InhibitForceOverwriteRemoteOld;

                s.SynchType = (int) OptionsSpace.Options.SynchType;

                s.Encryption = OptionsSpace.Options.Encryption;
                s.FileMaxSizeGB = OptionsSpace.Options.FileMaxSizeGB;

                s.Canned = OptionsSpace.Options.S3PropertiesGlobal.Canned;
                // Stored as an int. On load only FlatHierarchyMode is recognised, and every other
                // value becomes PlainMode.
                s.Mode = (int) OptionsSpace.Options.S3PropertiesGlobal.Mode;
                s.Location = OptionsSpace.Options.S3PropertiesGlobal.Location;

                s.Md5HashCheckFile = OptionsSpace.Options.Md5HashFileCheck;

                s.Repeats = OptionsSpace.Options.Repeats;

                s.DownloadBufferSize = OptionsSpace.Options.DownloadBufferSize;
                s.UploadBufferSize = OptionsSpace.Options.UploadBufferSize;
                s.SplitSize = OptionsSpace.Options.SplitSize;

                s.SplitDownload = OptionsSpace.Options.SplitDownload;


                s.ResponseTimeout = OptionsSpace.Options.TheTimeouts.ResponseTimeout;
                s.RequeststreamTimeout = OptionsSpace.Options.TheTimeouts.RequeststreamTimeout;
                s.GUITimeout = OptionsSpace.Options.GuiTimeouts.TimeOut;
                s.GUIReadWriteTimeout = OptionsSpace.Options.GuiTimeouts.ReadWriteTimeout;
                s.downloadSplitTimeout = OptionsSpace.Options.DownloadSplitTimeouts.TimeOut;
                s.downloadSplitReadWriteTimeout = OptionsSpace.Options.DownloadSplitTimeouts.ReadWriteTimeout;
                s.downloadNormalTimeout = OptionsSpace.Options.DownloadNormalTimeouts.TimeOut;
                s.downloadNormalReadWriteTimeout = OptionsSpace.Options.DownloadNormalTimeouts.ReadWriteTimeout;
                s.uploadTimeout = OptionsSpace.Options.UploadTimeouts.TimeOut;
                s.uploadReadWriteTimeout = OptionsSpace.Options.UploadTimeouts.ReadWriteTimeout;
                s.Balls = OptionsSpace.Options.Balls;
                s.DeleteOldStyleFolderMkr = OptionsSpace.Options.DeleteOldStyleFolderMkr;

                s.Foreign = OptionsSpace.Options.Foreign;
                s.StorePassInFile = OptionsSpace.Options.StorePassInFile;
                s.NagleOff = OptionsSpace.Options.NagleOff;

                s.LogOperations = OptionsSpace.Options.LogOperation;
                s.AwsSecretRC4Key = OptionsSpace.Options.AwsSecretRC4Key;

                s.CacheControl = OptionsSpace.Options.CacheControl;
                s.ContentDisposition = OptionsSpace.Options.ContentDisposition;
                s.ContentEncoding = OptionsSpace.Options.ContentEncoding;
                s.ContentLanguage = OptionsSpace.Options.ContentLanguage;
                s.Expires = OptionsSpace.Options.Expires;
                s.SSL = OptionsSpace.Options.SSL;

                s.ItemsInLowerCase = OptionsSpace.Options.ItemsInLowerCase;

                s.EmptyFolderOp = OptionsSpace.Options.EmptyFolderOp;

                s.LastUpdateDate = OptionsSpace.Options.LastUpdateDate;
                s.ChkUpdateDays = OptionsSpace.Options.ChkUpdateDays;

                s.OneOfRemoveMe = OptionsSpace.Options.OneOfRemoveMe;
                s.OneOfRemoveMe2 = OptionsSpace.Options.OneOfRemoveMe2;

                s.DeleteBatchSize = OptionsSpace.Options.DeleteBatchSize;

                // Persists the user-scoped settings. Everything assigned above is written in this
                // one call.
                s.Save();

            }
            catch (Exception ex)
            {
                // The failure is reported but not rethrown, so callers such as FormNowClosing and
                // OptionDialogLoad carry on after the message box.
                MessageBox.Show(ex.Message, "Saving Options Failed", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Form event handler. It refreshes the remote side only when OptionDialogLoad returns
        /// true: it re-initialises s3RemoteFileSystem and resets the remote folder box to "/$/".
        /// </summary>
        private void OptionDialog_Load(object sender, EventArgs e)
        {
            if (OptionDialogLoad())
            {
                s3RemoteFileSystem.Initialize();
                remoteFolderTextBox.Text = "/$/";
            }
        }


        /// <summary>
        /// Shows the options dialog and applies it. Returns true after the user accepts and every
        /// value has been applied, saved and reloaded. Returns false if the dialog ends with
        /// anything other than Yes, or if applying the input throws.
        /// </summary>
        bool OptionDialogLoad()
        {
            Info("");
            DlgOptionsForm dlg = new DlgOptionsForm();

            dlg.AccessID = OptionsSpace.Options.AwsAccessKeyId;
            dlg.SecretKey = OptionsSpace.Options.AwsSecretAccessKey;
            dlg.TimeInUTC = OptionsSpace.Options.TimeInUTC;
            dlg.UseCacheItems = OptionsSpace.Options.UseCacheItems;
            dlg.ZipSmallFilesSize = OptionsSpace.Options.ZipSmallFilesSize;

            dlg.InhibitLocalDeletesSynching = OptionsSpace.Options.InhibitLocalDeletesSynching;
            dlg.InhibitRemoteDeletesSynching = OptionsSpace.Options.InhibitRemoteDeletesSynching;

            dlg.InhibitForceOverwriteLocalOld = OptionsSpace.Options.InhibitForceOverwriteLocalOld;
            dlg.InhibitForceOverwriteRemoteOld = OptionsSpace.Options.InhibitForceOverwriteRemoteOld;

            dlg.SynchType = OptionsSpace.Options.SynchType;


            dlg.Encryption = OptionsSpace.Options.Encryption;
            dlg.FileMaxSizeGB = OptionsSpace.Options.FileMaxSizeGB;

            dlg.Canned = OptionsSpace.Options.S3PropertiesGlobal.Canned;
            dlg.Mode = OptionsSpace.Options.S3PropertiesGlobal.Mode;
            dlg.LocationS3 = OptionsSpace.Options.S3PropertiesGlobal.Location;

            dlg.Repeats = OptionsSpace.Options.Repeats;
            // RepeatTimeout is shown and applied here, but LoadOptions and SaveOptions do not
            // carry it, so its value lasts only for the current session.
            dlg.RepeatTimeout = OptionsSpace.Options.RepeatTimeout;

            dlg.DownloadBufferSize = OptionsSpace.Options.DownloadBufferSize;
            dlg.UploadBufferSize = OptionsSpace.Options.UploadBufferSize;
            dlg.SplitSize = OptionsSpace.Options.SplitSize;

            dlg.Md5HashFileCheck = OptionsSpace.Options.Md5HashFileCheck;

            dlg.GuiReadWriteTimeout = OptionsSpace.Options.GuiTimeouts.ReadWriteTimeout;
            dlg.GuiTimeout = OptionsSpace.Options.GuiTimeouts.TimeOut;

            dlg.DownloadNormalReadWriteTimeout = OptionsSpace.Options.DownloadNormalTimeouts.ReadWriteTimeout;
            dlg.DownloadNormalTimeout = OptionsSpace.Options.DownloadNormalTimeouts.TimeOut;

            dlg.DownloadSplitReadWriteTimeout = OptionsSpace.Options.DownloadSplitTimeouts.ReadWriteTimeout;
            dlg.DownloadSplitTimeout = OptionsSpace.Options.DownloadSplitTimeouts.TimeOut;

            dlg.UploadReadWriteTimeout = OptionsSpace.Options.UploadTimeouts.ReadWriteTimeout;
            dlg.UploadTimeout = OptionsSpace.Options.UploadTimeouts.TimeOut;

            dlg.Balls = OptionsSpace.Options.Balls;
            dlg.DeleteOldStyleFolderMkr = OptionsSpace.Options.DeleteOldStyleFolderMkr;

            // The dialog's single key/IV fields are seeded from the slot of the currently selected
            // cipher. The full CryptoPassIV array is handed over as well, and the validation below
            // reads from it.
            dlg.CryptoStreamKeyPassword =
                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.CryptoStreamEncryptionType].CryptoStreamKeyPassword;
            dlg.CryptoStreamInitialiaseVector =
                OptionsSpace.Options.CryptoPassIV[OptionsSpace.Options.CryptoStreamEncryptionType].CryptoStreamInitialVector;
            dlg.CryptoStreamEncryptionType = OptionsSpace.Options.CryptoStreamEncryptionType;
            dlg.CryptoPassIV = OptionsSpace.Options.CryptoPassIV;

            dlg.Foreign = OptionsSpace.Options.Foreign;
            dlg.StorePassInFile = OptionsSpace.Options.StorePassInFile;
            dlg.NagleOff = OptionsSpace.Options.NagleOff;

            dlg.OldSecretPassword = OptionsSpace.Options.AwsSecretRC4Key;


            dlg.SSL = OptionsSpace.Options.SSL;


            dlg.ItemsInLowerCase = OptionsSpace.Options.ItemsInLowerCase;

            dlg.EmptyFolderOp = OptionsSpace.Options.EmptyFolderOp;

            dlg.ShowDirectoryMkr = OptionsSpace.Options.ShowDirectoryMkr;

            dlg.ResponseTimeout = OptionsSpace.Options.TheTimeouts.ResponseTimeout;
            dlg.RequeststreamTimeout = OptionsSpace.Options.TheTimeouts.RequeststreamTimeout;

            dlg.ChkUpdateDays = OptionsSpace.Options.ChkUpdateDays;

            // The loop repeats only when the crypto check fails. Cancel and an exception both
            // return false, and a fully applied dialog reaches the break.
            while (true)
            {
                // Any result other than Yes counts as cancel: Options is left untouched and the
                // dialog is disposed.
                if (dlg.ShowDialog() != DialogResult.Yes)
                {
                    dlg.Dispose();
                    return false;
                }
                try
                {
                    // Crypto parameters are checked only when encryption is switched on. With it
                    // off, whatever IV and password are in the slots are accepted and stored.
                    if(dlg.Encryption)
                    {
                        // Checks the IV and key password in the slot of the chosen cipher. On
                        // failure, continue reshows the same dlg instance with the user's entries
                        // still in it, so they can be corrected.
                        bool ok = Ut.CheckOutCrypto(dlg.CryptoStreamEncryptionType, dlg.CryptoPassIV[dlg.CryptoStreamEncryptionType].CryptoStreamInitialVector,
                            dlg.CryptoPassIV[dlg.CryptoStreamEncryptionType].CryptoStreamKeyPassword);
                        if (!ok)
                        {
                            MessageBox.Show("Faulty Crypto Parameters. Please correct", "Crypto Fault", MessageBoxButtons.OK);
                            continue;
                        }
                    }
                    // From here on Options is changed field by field. An exception part-way
                    // through leaves earlier fields already overwritten, which is why the catch
                    // block reloads everything from Settings.
                    OptionsSpace.Options.CryptoStreamEncryptionType = dlg.CryptoStreamEncryptionType;
                    OptionsSpace.Options.CryptoPassIV = dlg.CryptoPassIV;
                    OptionsSpace.Options.AwsAccessKeyId = dlg.AccessID;
                    OptionsSpace.Options.AwsSecretAccessKey = dlg.SecretKey;
                    OptionsSpace.Options.TimeInUTC = dlg.TimeInUTC;
                    OptionsSpace.Options.UseCacheItems = dlg.UseCacheItems;

                    OptionsSpace.Options.ZipSmallFilesSize = dlg.ZipSmallFilesSize;

                    OptionsSpace.Options.InhibitLocalDeletesSynching = dlg.InhibitLocalDeletesSynching;
                    OptionsSpace.Options.InhibitRemoteDeletesSynching = dlg.InhibitRemoteDeletesSynching;

                    OptionsSpace.Options.InhibitForceOverwriteLocalOld = dlg.InhibitForceOverwriteLocalOld;
                    OptionsSpace.Options.InhibitForceOverwriteRemoteOld = dlg.InhibitForceOverwriteRemoteOld;

                    OptionsSpace.Options.SynchType = dlg.SynchType;


                    OptionsSpace.Options.Encryption = dlg.Encryption;
                    OptionsSpace.Options.FileMaxSizeGB = dlg.FileMaxSizeGB;

                    OptionsSpace.Options.S3PropertiesGlobal.Canned = dlg.Canned;
                    // Mode is always set to PlainMode and Plain to true below, whatever the dialog
                    // shows.
                    OptionsSpace.Options.S3PropertiesGlobal.Mode = S3Type.PlainMode;
                    OptionsSpace.Options.S3PropertiesGlobal.Location = dlg.LocationS3;

                    OptionsSpace.Options.Repeats = dlg.Repeats;
                    OptionsSpace.Options.RepeatTimeout = dlg.RepeatTimeout;

                    OptionsSpace.Options.Md5HashFileCheck = dlg.Md5HashFileCheck;

                    OptionsSpace.Options.Plain = true;

                    OptionsSpace.Options.DownloadBufferSize = dlg.DownloadBufferSize;
                    OptionsSpace.Options.UploadBufferSize = dlg.UploadBufferSize;
                    OptionsSpace.Options.SplitSize = dlg.SplitSize;

                    OptionsSpace.Options.GuiTimeouts.ReadWriteTimeout = dlg.GuiReadWriteTimeout;
                    OptionsSpace.Options.GuiTimeouts.TimeOut = dlg.GuiTimeout;

                    OptionsSpace.Options.DownloadNormalTimeouts.ReadWriteTimeout = dlg.DownloadNormalReadWriteTimeout;
                    OptionsSpace.Options.DownloadNormalTimeouts.TimeOut = dlg.DownloadNormalTimeout;

                    OptionsSpace.Options.DownloadSplitTimeouts.ReadWriteTimeout = dlg.DownloadSplitReadWriteTimeout;
                    OptionsSpace.Options.DownloadSplitTimeouts.TimeOut = dlg.DownloadSplitTimeout;

                    OptionsSpace.Options.UploadTimeouts.ReadWriteTimeout = dlg.UploadReadWriteTimeout;
                    OptionsSpace.Options.UploadTimeouts.TimeOut = dlg.UploadTimeout;

                    OptionsSpace.Options.Balls = dlg.Balls;
                    // Clamps the backing field balls in place to 1..1000; for example 0 becomes 1
                    // and 5000 becomes 1000. The field is passed rather than the Balls property
                    // because ref needs a variable.
                    RangeCheck(ref OptionsSpace.Options.balls,1,1000);


                    OptionsSpace.Options.DeleteOldStyleFolderMkr = dlg.DeleteOldStyleFolderMkr;

                    OptionsSpace.Options.Foreign = dlg.Foreign;

                    OptionsSpace.Options.StorePassInFile = dlg.StorePassInFile;


                    OptionsSpace.Options.NagleOff = dlg.NagleOff;


                    OptionsSpace.Options.AwsSecretRC4Key = dlg.OldSecretPassword;


                    OptionsSpace.Options.SSL = dlg.SSL;


                    OptionsSpace.Options.ItemsInLowerCase = dlg.ItemsInLowerCase;


                    OptionsSpace.Options.EmptyFolderOp = dlg.EmptyFolderOp;


                    OptionsSpace.Options.ShowDirectoryMkr = dlg.ShowDirectoryMkr;


                    OptionsSpace.Options.TheTimeouts.ResponseTimeout = dlg.ResponseTimeout;
                    OptionsSpace.Options.TheTimeouts.RequeststreamTimeout = dlg.RequeststreamTimeout;


                    // A pending trial reset triggers ActiveLockAccess once. The flag is cleared
                    // right after, so the next accepted dialog does not repeat it.
                    if(OptionsSpace.Options.LicensingResetTrial)
                    {
                        ActiveLockAccess();
                    }

                    OptionsSpace.Options.LicensingResetTrial = false;

                    OptionsSpace.Options.ChkUpdateDays = dlg.ChkUpdateDays;
                }
                catch (Exception)
                {
                    // Meaning: when I type in something weird I should not die.
                    // various stupid DB related Get may fail, let me reuse old options so there is an option to exist.
                    MessageBox.Show("You entered some nasty input text. I am reverting to stored options. Try again ! Carefully !!", "Illegal Input", MessageBoxButtons.OK);
                    dlg.Dispose();

                    // Restores a consistent state: LoadOptions overwrites the partly applied
                    // dialog values with the stored ones, and SaveOptions plus Save write them
                    // back. The second LoadOptions makes Options match exactly what was stored,
                    // and SpreadSecrets pushes the restored keys.
                    LoadOptions();
                    SaveOptions();
                    Settings.Default.Save();
                    LoadOptions();
                    SpreadSecrets();
                    return false;
                }
                // Reached only when every assignment succeeded and, with encryption on, the crypto
                // check passed.
                break;
            }
            dlg.Dispose();
            // Save-then-load sends Options through the same encrypt/decrypt round trip as a
            // restart. It also re-applies the load-time rules, such as AllowCompression and
            // DBForDisplay being false and the Mode mapping.
            SaveOptions();
            Settings.Default.Save();
            LoadOptions();

            // Must follow the reload so the S3 connection class uses the keys just entered.
            SpreadSecrets();
            return true;
        }


        /// <summary>
        /// Clamps val in place to [low, high], testing low first. If low &gt; high the result is
        /// always high: with low=5, high=3 and val=1, val becomes 5 and then 3.
        /// </summary>
        private void RangeCheck(ref int val, int low, int high)
        {
            if(val < low)
                val = low;
            if(val > high)
                val = high;
        }
        /// <summary>
        /// Prepares for a transfer: clears TransferStatusInfo and disables the controls (false
        /// means disabled). Unless JustDoIt is set, it creates and shows a new TransferStatus
        /// window in tranny; in JustDoIt mode tranny is left as it was.
        /// </summary>
        public void TransferStatus_Load(Operations op)
        {
            TransferStatusInfo.ClearAll();
            LockControls(false);
            if (!OptionsSpace.Options.JustDoIt)
            {
                tranny = new TransferStatus(this, op);
                tranny.Show();
            }
        }

        /// <summary>
        /// Closes and releases the status window, if any. It sets bFinishedCleanly first. Invoke is
        /// attempted only when the window handle exists, because Invoke needs one. Dispose runs
        /// even if that close fails. Setting tranny to null makes a repeat call do nothing, and any
        /// exception is swallowed.
        /// </summary>
        public void TransferStatus_Close()
        {
            try
            {
                if (tranny != null)
                {
                    tranny.bFinishedCleanly = true;

                    try
                    {
                        if (tranny.IsHandleCreated)
                        {
                            TransferClose d = tranny.TransferClose;
                            // Invoke runs the TransferClose delegate synchronously on the thread
                            // that owns the window's handle, so this method can be called from a
                            // worker thread.
                            tranny.Invoke(d); // Close it nicely
                            d = null;
                        }
                    }
                    catch
                    {
                        // Graceful close failed.
                    }

                    tranny.Dispose(); // protective. 
                    tranny = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Registers this form as Ut.AST and copies the AWS key pair from Options into the static
        /// fields of AWSAuthConnection. It has to be called again whenever the keys in Options
        /// change.
        /// </summary>
        public void SpreadSecrets()
        {
            Util.Ut.AST = this;
            com.amazon.s3.AWSAuthConnection.AwsAccessKeyId = OptionsSpace.Options.AwsAccessKeyId;
            com.amazon.s3.AWSAuthConnection.AwsSecretAccessKey = OptionsSpace.Options.AwsSecretAccessKey;

        }

        /// <summary>
        /// The argument means "enabled": true enables the controls and false disables them, as
        /// TransferStatus_Load does with LockControls(false).
        /// </summary>
        public void LockControls(bool locks)
        {
            LockControlsExceptFileListView(locks);
        }

        public void LockControlsExceptFileListView(bool locks)
        {
            // These three values take the opposite of locks. With locks=false, DisableControl and
            // controlsLocked become true.
            LocalFileSystem.DisableControl = !locks;
            s3RemoteFileSystem.DisableControl = !locks;
            controlsLocked = !locks;

            localFolderPanel.Enabled = locks;
            remoteFolderPanel.Enabled = locks;
            DBS3Btn.Enabled = locks;

            foreach (ToolStripItem t in optionsToolStripMenuItem.DropDownItems)
            {
                // The item whose text is "Re&set" is never changed here, so it keeps its current
                // state while the other options items are disabled.
                if (t.Text != @"Re&set")
                {
                    t.Enabled = locks;
                }
            }

            foreach (ToolStripItem t in viewToolStripMenuItem.DropDownItems)
            {
                t.Enabled = locks;
            }

            foreach (ToolStripItem t in aCLToolStripMenuItem.DropDownItems)
            {
                t.Enabled = locks;
            }

            LocalPanel.Enabled = locks;
            S3RemotePanel.Enabled = locks;
            TransferCommandPanel.Enabled = locks;

            // Receives !locks, so the wait cursor goes on when the controls are disabled and off
            // when they are enabled again.
            Ut.WaitCurse(!locks);
        }

        /// <summary>
        /// Reports the failure and closes the status window. It clears DisableControl on the remote
        /// file system only; the other controls are not re-enabled here.
        /// </summary>
        public void RemoteOperationFailed()
        {
            MyMessageBox.Show("Operation Stopped", "Remote Operation failed", MessageBoxButtons.OK);
            TransferStatus_Close();
            s3RemoteFileSystem.DisableControl = false;
        }

        /// <summary>
        /// Runs on form closing: it saves options, closes DBMessageReciever and closes the status
        /// window. SaveOptions handles its own errors, so a failed save still lets the later steps
        /// run. Any other exception is ignored, so it does not block the close.
        /// </summary>
        private void FormNowClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                SaveOptions();
                DBMessageReciever.Close();
                TransferStatus_Close();
            }
            catch { }
        }

        /// <summary>
        /// Calls TestAdd before showing the same about box as the other about menu item.
        /// </summary>
        private void aboutToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            TestAdd();
            aboutToolStripMenuItem_Click(sender, e);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About();
        }

        /// <summary>
        /// Fills the licensing about dialog with activeLock and the LicenseStrings values and shows
        /// it modally. The instance is not reused.
        /// </summary>
        void About()
        {
            Info("");
            AboutWithLicensing dlg = new AboutWithLicensing(activeLock);
            dlg.InstallationCode = LicenseStrings.InstallationCode;
            dlg.UserInput = LicenseStrings.RegisteredUser;
            dlg.RegisteredDate = LicenseStrings.RegisteredDate;
            dlg.Status = LicenseStrings.LicenseStatus;
            dlg.ExpiryDate = LicenseStrings.Expiry;
            dlg.TrialRemainingDays = LicenseStrings.RemainingTriaDays;
            dlg.TrialTotalDays = LicenseStrings.TrialLength;
            dlg.ShowDialog();
        }
    }
}
