/*
 * The program's user-scoped settings (Settings.Default): LoadOptions copies them into OptionsSpace.Options at the
 * start, SaveOptions copies them back and Save() writes them to the user's user.config. The defaults are those of
 * the OptionsSpace.Options field initialisers; the string keys the code reads with .Length default to "".
 * S3Host/S3Port and CloudFrontHost/CloudFrontPort name the S3 and CloudFront endpoints (port 0: the scheme's own
 * port); VersionBucket/VersionKey name the object the update check reads.
 */
namespace S3Transfer.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        public Settings() {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }
        
        // Mono's LocalFileSettingsProvider writes a setting that still holds its default as an empty value, which
        // reads back as "" at the next start (S3Host, CloudFrontHost...). Setting each value again before the save
        // makes every one of them be written as it is.
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                this[property.Name] = this[property.Name];
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AccessID {
            get {
                return ((string)(this["AccessID"]));
            }
            set {
                this["AccessID"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SecretKey {
            get {
                return ((string)(this["SecretKey"]));
            }
            set {
                this["SecretKey"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoInitialVectorDes {
            get {
                return ((string)(this["CryptoInitialVectorDes"]));
            }
            set {
                this["CryptoInitialVectorDes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoKeyPasswordDes {
            get {
                return ((string)(this["CryptoKeyPasswordDes"]));
            }
            set {
                this["CryptoKeyPasswordDes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoInitialVectorRc2 {
            get {
                return ((string)(this["CryptoInitialVectorRc2"]));
            }
            set {
                this["CryptoInitialVectorRc2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoKeyPasswordRc2 {
            get {
                return ((string)(this["CryptoKeyPasswordRc2"]));
            }
            set {
                this["CryptoKeyPasswordRc2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoInitialVectorRij {
            get {
                return ((string)(this["CryptoInitialVectorRij"]));
            }
            set {
                this["CryptoInitialVectorRij"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoKeyPasswordRij {
            get {
                return ((string)(this["CryptoKeyPasswordRij"]));
            }
            set {
                this["CryptoKeyPasswordRij"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoInitialVectorDes3 {
            get {
                return ((string)(this["CryptoInitialVectorDes3"]));
            }
            set {
                this["CryptoInitialVectorDes3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CryptoKeyPasswordDes3 {
            get {
                return ((string)(this["CryptoKeyPasswordDes3"]));
            }
            set {
                this["CryptoKeyPasswordDes3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CryptoStreamEncryptionType {
            get {
                return ((int)(this["CryptoStreamEncryptionType"]));
            }
            set {
                this["CryptoStreamEncryptionType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AllowCompression {
            get {
                return ((bool)(this["AllowCompression"]));
            }
            set {
                this["AllowCompression"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Plain {
            get {
                return ((bool)(this["Plain"]));
            }
            set {
                this["Plain"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowDirectoryMkr {
            get {
                return ((bool)(this["ShowDirectoryMkr"]));
            }
            set {
                this["ShowDirectoryMkr"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool TimeInUTC {
            get {
                return ((bool)(this["TimeInUTC"]));
            }
            set {
                this["TimeInUTC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseCacheItems {
            get {
                return ((bool)(this["UseCacheItems"]));
            }
            set {
                this["UseCacheItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000000")]
        public int ZipSmallFilesSize {
            get {
                return ((int)(this["ZipSmallFilesSize"]));
            }
            set {
                this["ZipSmallFilesSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int SynchType {
            get {
                return ((int)(this["SynchType"]));
            }
            set {
                this["SynchType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InhibitLocalDeletesSynching {
            get {
                return ((bool)(this["InhibitLocalDeletesSynching"]));
            }
            set {
                this["InhibitLocalDeletesSynching"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InhibitRemoteDeletesSynching {
            get {
                return ((bool)(this["InhibitRemoteDeletesSynching"]));
            }
            set {
                this["InhibitRemoteDeletesSynching"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InhibitForceOverwriteLocalOld {
            get {
                return ((bool)(this["InhibitForceOverwriteLocalOld"]));
            }
            set {
                this["InhibitForceOverwriteLocalOld"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InhibitForceOverwriteRemoteOld {
            get {
                return ((bool)(this["InhibitForceOverwriteRemoteOld"]));
            }
            set {
                this["InhibitForceOverwriteRemoteOld"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Encryption {
            get {
                return ((bool)(this["Encryption"]));
            }
            set {
                this["Encryption"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public long FileMaxSizeGB {
            get {
                return ((long)(this["FileMaxSizeGB"]));
            }
            set {
                this["FileMaxSizeGB"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Canned {
            get {
                return ((string)(this["Canned"]));
            }
            set {
                this["Canned"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Mode {
            get {
                return ((int)(this["Mode"]));
            }
            set {
                this["Mode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Location {
            get {
                return ((string)(this["Location"]));
            }
            set {
                this["Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Md5HashCheckFile {
            get {
                return ((bool)(this["Md5HashCheckFile"]));
            }
            set {
                this["Md5HashCheckFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Repeats {
            get {
                return ((int)(this["Repeats"]));
            }
            set {
                this["Repeats"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4096")]
        public int DownloadBufferSize {
            get {
                return ((int)(this["DownloadBufferSize"]));
            }
            set {
                this["DownloadBufferSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4096")]
        public int UploadBufferSize {
            get {
                return ((int)(this["UploadBufferSize"]));
            }
            set {
                this["UploadBufferSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long SplitSize {
            get {
                return ((long)(this["SplitSize"]));
            }
            set {
                this["SplitSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SplitDownload {
            get {
                return ((bool)(this["SplitDownload"]));
            }
            set {
                this["SplitDownload"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300000")]
        public int ResponseTimeout {
            get {
                return ((int)(this["ResponseTimeout"]));
            }
            set {
                this["ResponseTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public int RequeststreamTimeout {
            get {
                return ((int)(this["RequeststreamTimeout"]));
            }
            set {
                this["RequeststreamTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int GUITimeout {
            get {
                return ((int)(this["GUITimeout"]));
            }
            set {
                this["GUITimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int GUIReadWriteTimeout {
            get {
                return ((int)(this["GUIReadWriteTimeout"]));
            }
            set {
                this["GUIReadWriteTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int downloadSplitTimeout {
            get {
                return ((int)(this["downloadSplitTimeout"]));
            }
            set {
                this["downloadSplitTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int downloadSplitReadWriteTimeout {
            get {
                return ((int)(this["downloadSplitReadWriteTimeout"]));
            }
            set {
                this["downloadSplitReadWriteTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int downloadNormalTimeout {
            get {
                return ((int)(this["downloadNormalTimeout"]));
            }
            set {
                this["downloadNormalTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int downloadNormalReadWriteTimeout {
            get {
                return ((int)(this["downloadNormalReadWriteTimeout"]));
            }
            set {
                this["downloadNormalReadWriteTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int uploadTimeout {
            get {
                return ((int)(this["uploadTimeout"]));
            }
            set {
                this["uploadTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int uploadReadWriteTimeout {
            get {
                return ((int)(this["uploadReadWriteTimeout"]));
            }
            set {
                this["uploadReadWriteTimeout"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Balls {
            get {
                return ((int)(this["Balls"]));
            }
            set {
                this["Balls"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DeleteOldStyleFolderMkr {
            get {
                return ((bool)(this["DeleteOldStyleFolderMkr"]));
            }
            set {
                this["DeleteOldStyleFolderMkr"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Foreign {
            get {
                return ((bool)(this["Foreign"]));
            }
            set {
                this["Foreign"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool StorePassInFile {
            get {
                return ((bool)(this["StorePassInFile"]));
            }
            set {
                this["StorePassInFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NagleOff {
            get {
                return ((bool)(this["NagleOff"]));
            }
            set {
                this["NagleOff"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogOperations {
            get {
                return ((bool)(this["LogOperations"]));
            }
            set {
                this["LogOperations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AwsSecretRC4Key {
            get {
                return ((string)(this["AwsSecretRC4Key"]));
            }
            set {
                this["AwsSecretRC4Key"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string CacheControl {
            get {
                return ((string)(this["CacheControl"]));
            }
            set {
                this["CacheControl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ContentDisposition {
            get {
                return ((string)(this["ContentDisposition"]));
            }
            set {
                this["ContentDisposition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ContentEncoding {
            get {
                return ((string)(this["ContentEncoding"]));
            }
            set {
                this["ContentEncoding"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ContentLanguage {
            get {
                return ((string)(this["ContentLanguage"]));
            }
            set {
                this["ContentLanguage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Expires {
            get {
                return ((string)(this["Expires"]));
            }
            set {
                this["Expires"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SSL {
            get {
                return ((bool)(this["SSL"]));
            }
            set {
                this["SSL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ItemsInLowerCase {
            get {
                return ((bool)(this["ItemsInLowerCase"]));
            }
            set {
                this["ItemsInLowerCase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EmptyFolderOp {
            get {
                return ((bool)(this["EmptyFolderOp"]));
            }
            set {
                this["EmptyFolderOp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime LastUpdateDate {
            get {
                return ((global::System.DateTime)(this["LastUpdateDate"]));
            }
            set {
                this["LastUpdateDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ChkUpdateDays {
            get {
                return ((int)(this["ChkUpdateDays"]));
            }
            set {
                this["ChkUpdateDays"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OneOfRemoveMe {
            get {
                return ((bool)(this["OneOfRemoveMe"]));
            }
            set {
                this["OneOfRemoveMe"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OneOfRemoveMe2 {
            get {
                return ((bool)(this["OneOfRemoveMe2"]));
            }
            set {
                this["OneOfRemoveMe2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("40000")]
        public long DeleteBatchSize {
            get {
                return ((long)(this["DeleteBatchSize"]));
            }
            set {
                this["DeleteBatchSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("s3.amazonaws.com")]
        public string S3Host {
            get {
                return ((string)(this["S3Host"]));
            }
            set {
                this["S3Host"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int S3Port {
            get {
                return ((int)(this["S3Port"]));
            }
            set {
                this["S3Port"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("cloudfront.amazonaws.com")]
        public string CloudFrontHost {
            get {
                return ((string)(this["CloudFrontHost"]));
            }
            set {
                this["CloudFrontHost"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CloudFrontPort {
            get {
                return ((int)(this["CloudFrontPort"]));
            }
            set {
                this["CloudFrontPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VersionBucket {
            get {
                return ((string)(this["VersionBucket"]));
            }
            set {
                this["VersionBucket"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VersionKey {
            get {
                return ((string)(this["VersionKey"]));
            }
            set {
                this["VersionKey"] = value;
            }
        }
    }
}
