/*
 * Holds the program's settings as process-wide static state. Private fields carry the defaults,
 * and the properties read and write them directly, with no validation or persistence. Every caller
 * shares this one copy, so a value set by any form or thread is what all the others read next.
 * Most fields are volatile, so other threads see the latest value or reference. Compound updates,
 * and objects reached through a field (timeouts, report and filter lists, crypto arrays), get no
 * locking here. Only a few getters compute anything: the secret-key fallback, the header check and
 * the fixed version strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using com.amazon.s3;
using AmazonFileSystem;

namespace OptionsSpace
{
   /// <summary>
   /// Being static, the class has no instances, and its field initializers run once before the
   /// first access. Nothing resets them afterwards, so a changed option stays changed for the rest
   /// of the process unless it is set back.
   /// </summary>
   public static class Options
   {
      // maximum number of files allowed on a license key
      public static int maxFilesLimiteLicense = 50;

      /// <summary>
      /// The public field and the Balls property share this one storage slot, so a write through
      /// either one is seen through both.
      /// </summary>
      public static Int32 balls;

      //General condition related data
      private static bool emptyFolderOp = true;
      private static bool itemsInLowerCase = true;
      private static bool sSL = false; // S3 using Https
      private static bool storePassInFile = true;
      private static bool batchMode = false;
      private static bool dBForDisplay = false;
      private static bool foreign = false;
      private static bool flatOperation = false;
      /// <summary>
      /// C# does not allow volatile on Int64 or DateTime, so this field and the other Int64 and
      /// DateTime fields below are plain statics. In a 32-bit process a 64-bit write is not
      /// guaranteed to be atomic.
      /// </summary>
      private static Int64 deleteBatchSize = 40000;

      private static bool deleteOldStyleFolderMkr = false;

      // Reports for Scheduler executes
      private static volatile bool nagleOff = false;
      /// <summary>
      /// A public field, so callers use the list directly. Adding a key that is already present
      /// throws ArgumentException. Enumeration follows the string comparer's key order, and
      /// SortedList is not thread-safe, so concurrent writers need their own locking.
      /// </summary>
      public static SortedList<string, ExecuteWorkScheduleSpace.Report> reports = new SortedList<string, ExecuteWorkScheduleSpace.Report>();

      // Configurable timeout for this Sissle session internet connection
      private static volatile Timeouts theTimeouts = new Timeouts();

      // Configurable timeout for this Sissle GUI interface internet connection
      private static volatile Timeouts guiTimeouts = new Timeouts();

      // Configurable timeout for file download split download internet connection
      private static volatile Timeouts downloadSplitTimeouts = new Timeouts();
      /// <summary>
      /// Like the other Timeouts fields, only the reference is volatile. Replacing the whole object
      /// through the setter is seen by other threads at once, but changing members of the shared
      /// object in place carries no such guarantee.
      /// </summary>
      private static volatile Timeouts downloadNormalTimeouts = new Timeouts();
      private static volatile Timeouts uploadTimeouts = new Timeouts();

      private static volatile int repeats = 1;
      private static volatile int repeatTimeout = 10000;
      /// <summary>
      /// Starts as null, so any code reading OptAccessControlList must handle the case where no
      /// list has been set.
      /// </summary>
      private static volatile AccessControlList optAccessControlList = null;
      /// <summary>
      /// All six slots are filled at start-up, so reading indexes 0 to 5 gives an object rather
      /// than null. Index 6 or above throws IndexOutOfRangeException, and the setter can replace
      /// the array with one of any length, or with null.
      /// </summary>
      private static volatile CryptoArrays[] cryptoPassIV = new CryptoArrays[6]
         { new CryptoArrays(), new CryptoArrays(), new CryptoArrays(),
           new CryptoArrays(), new CryptoArrays(), new CryptoArrays()};

      //Stream only Constants
      public static int intDes = 1;
      public static int intRc2 = 2;
      public static int intRij = 3;
      public static int intDes3 = 4;
      /// <summary>
      /// The default 0 matches none of the four stream constants above (1 to 4), so it needs its
      /// own handling wherever the type is compared against them.
      /// </summary>
      private static volatile int cryptoStreamEncryptionType = 0;

      //Headers
      private static volatile string cacheControl = null;
      /// <summary>
      /// These header fields, like cacheControl, start as null. AnySpecialHeaderSet treats null and
      /// "" alike as "not set".
      /// </summary>
      private static volatile string contentDisposition = null;
      private static volatile string contentEncoding = null;
      private static volatile string contentLanguage = null;
      private static volatile string expires = null;
      private static volatile string hdrName1 = null;
      private static volatile string hdrName2 = null;
      private static volatile string hdrValue1 = null;
      private static volatile string hdrValue2 = null;

      /// <summary>
      /// Null until assigned, the same as the header strings.
      /// </summary>
      private static volatile string canned = null;

      // Data related
      private static volatile bool md5HashFileCheck = false;
      private static volatile bool plain = true;
      /// <summary>
      /// 1,000,000 bytes is slightly less than MegaByte (1,048,576), so the limit is decimal, not
      /// binary.
      /// </summary>
      private static volatile int zipSmallFilesSize = 1000000; // ~ 1 mb limit for zip-ing
      /// <summary>
      /// Buffer sizes start at 4096. The setters accept any value, zero and negatives included.
      /// </summary>
      private static volatile int uploadBufferSize = 4096;
      private static volatile int downloadBufferSize = 4096;
      private static volatile bool splitDownload = false;
      private static volatile bool encryption = false;
      private static volatile bool allowCompression = true;
      private static volatile bool showDirectoryMkr = false;

      // syncher related
      private static volatile Syncher.SynchTypes synchType = Syncher.SynchTypes.LocalMaster;
      /// <summary>
      /// Stored on its own: setting SynchType does not update this integer, and setting this
      /// integer does not update SynchType.
      /// </summary>
      private static volatile Int32 intSynchTypeStore;
      private static volatile bool onlyInUS = false;
      private static volatile bool inhibitLocalDeletesSynching = true;
      private static volatile bool inhibitRemoteDeletesSynching = true;
      private static volatile bool inhibitForceOverwriteLocalOld = true;
      private static volatile bool inhibitForceOverwriteRemoteOld = true;

      // Generally, timeInUTC is set true
      private static volatile bool timeInUTC = true;
      private static volatile bool useCacheItems = true; 

      // Authentification required for S3 connection
      private static volatile string awsAccessKeyId = null;

      /// <summary>
      /// Starts as "" rather than null, which makes the AwsSecretRC4Key getter fall back to
      /// awsSecretAccessKey until a key is set.
      /// </summary>
      private static volatile string awsSecretRC4Key = "";

      private static volatile string awsSecretAccessKey = null;

      // Sissle revision number
      private static volatile string sissleRevisionNumber = null;
      /// <summary>
      /// Until it is assigned, this holds DateTime.MinValue, the default for DateTime.
      /// </summary>
      private static DateTime lastUpdateDate;
      /// <summary>
      /// Defaults to 0 until set.
      /// </summary>
      private static volatile int chkUpdateDays;

      public static string SissleRevisionNumber
      {
         get { return sissleRevisionNumber; }
         set { sissleRevisionNumber = value; }
      }

      public static DateTime LastUpdateDate
      {
         get { return lastUpdateDate; }
         set { lastUpdateDate = value; }
      }

      public static int ChkUpdateDays
      {
         get { return chkUpdateDays; }
         set { chkUpdateDays = value; }
      }

      public static string AwsAccessKeyId
      {
         get { return awsAccessKeyId; }
         set { awsAccessKeyId = value; }
      }

      public static string AwsSecretRC4Key
      {
         get
         {
            // Null and "" both select the fallback. With nothing set, the getter returns
            // awsSecretAccessKey, which is null by default. After setting "k1", it returns "k1"
            // whatever the access key holds. Setting "" again restores the fallback.
            if (string.IsNullOrEmpty(awsSecretRC4Key))
               return awsSecretAccessKey;
            else
               return awsSecretRC4Key;
         }
         set { awsSecretRC4Key = value; }
      }

      public static string AwsSecretAccessKey
      {
         get { return awsSecretAccessKey; }
         set { awsSecretAccessKey = value; }
      }

      /// <summary>
      /// The version strings are fixed and have no setters. SissleVersionMinorAndBuild "40" equals
      /// SissleVersionMinor "4" followed by SissleVersionBuild "0", so a change to one of these
      /// needs the matching change to the others.
      /// </summary>
      public static string SissleVersionMajor { get { return "1"; } }
      public static string SissleVersionMinorAndBuild { get { return "40"; } }
      public static string SissleVersionMinor { get { return "4"; } }
      public static string SissleVersionBuild { get { return "0"; } }

      /// <summary>
      /// Shares storage with the public field maxFilesLimiteLicense, so direct writes to the field
      /// are seen through this property.
      /// </summary>
      public static int MaxFilesLimiteLicense
      {
         get { return maxFilesLimiteLicense; }
         set { maxFilesLimiteLicense = value; }
      }

      public static int Balls
      {
         get { return balls; }
         set { balls = value; }
      }

      public static bool EmptyFolderOp
      {
         get { return emptyFolderOp; }
         set { emptyFolderOp = value; }
      }


      public static bool ItemsInLowerCase
      {
         get { return itemsInLowerCase; }
         set { itemsInLowerCase = value; }
      }


      public static bool SSL
      {
         get { return sSL; }
         set { sSL = value; }
      }

      public static bool StorePassInFile
      {
         get { return storePassInFile; }
         set { storePassInFile = value; }
      }

      public static bool BatchMode
      {
         get { return batchMode; }
         set { batchMode = value; }
      }

      public static bool DBForDisplay
      {
         get { return dBForDisplay; }
         set { dBForDisplay = value; }
      }

      public static bool Foreign
      {
         get { return foreign; }
         set { foreign = value; }
      }

      public static bool FlatOperation
      {
         get { return flatOperation; }
         set { flatOperation = value; }
      }


      /// <summary>
      /// Any Int64 is accepted. Defaults to 40000.
      /// </summary>
      public static Int64 DeleteBatchSize
      {
         get { return deleteBatchSize; }
         set { deleteBatchSize = value; }
      }



      public static bool DeleteOldStyleFolderMkr
      {
         get { return deleteOldStyleFolderMkr; }
         set { deleteOldStyleFolderMkr = value; }
      }


      public static bool NagleOff
      {
         get { return nagleOff; }
         set { nagleOff = value; }
      }


      public static Timeouts TheTimeouts
      {
         get { return theTimeouts; }
         set { theTimeouts = value; }
      }

      public static Timeouts GuiTimeouts
      {
         get { return guiTimeouts; }
         set { guiTimeouts = value; }
      }

      public static Timeouts DownloadSplitTimeouts
      {
         get { return downloadSplitTimeouts; }
         set { downloadSplitTimeouts = value; }
      }

      public static Timeouts DownloadNormalTimeouts
      {
         get { return downloadNormalTimeouts; }
         set { downloadNormalTimeouts = value; }
      }

      public static Timeouts UploadTimeouts
      {
         get { return uploadTimeouts; }
         set { uploadTimeouts = value; }
      }

      public static int Repeats
      {
         get { return repeats; }
         set { repeats = value; }
      }

      public static int RepeatTimeout
      {
         get { return repeatTimeout; }
         set { repeatTimeout = value; }
      }

      public static AccessControlList OptAccessControlList
      {
         get { return optAccessControlList; }
         set { optAccessControlList = value; }
      }

      /// <summary>
      /// Returns the shared array itself, not a copy, so a caller writing an element changes the
      /// global value for everyone.
      /// </summary>
      public static CryptoArrays[] CryptoPassIV
      {
         get { return cryptoPassIV; }
         set { cryptoPassIV = value; }
      }

      public static int CryptoStreamEncryptionType
      {
         get { return cryptoStreamEncryptionType; }
         set { cryptoStreamEncryptionType = value; }
      }

      /// <summary>
      /// True when any of the five standard headers is non-empty, or when either custom pair has
      /// both its name and its value non-empty. For example, hdrName1 "X-A" with hdrValue1 "" and
      /// every other field empty gives false. Adding hdrValue1 "1" makes it true.
      /// </summary>
      public static Boolean AnySpecialHeaderSet
      {
         get
         {
            // Because && binds tighter than ||, the custom-header terms group as (name1 && value1)
            // || (name2 && value2). A name or value alone therefore never counts.
            return !(cacheControl == null || cacheControl == "") ||
                 !(contentDisposition == null || contentDisposition == "") ||
                 !(contentEncoding == null || contentEncoding == "") ||
                 !(contentLanguage == null || contentLanguage == "") ||
                 !(expires == null || expires == "") ||
                 ((!(hdrName1 == null || hdrName1 == "")) && 
                  (!(hdrValue1 == null || hdrValue1 == "")) ||
                 ((!(hdrName2 == null || hdrName2 == "")) && 
                  (!(hdrValue2 == null || hdrValue2 == ""))));
         }
      }

      public static string CacheControl
      {
         get { return cacheControl; }
         set { cacheControl = value; }
      }

      public static string ContentDisposition
      {
         get { return contentDisposition; }
         set { contentDisposition = value; }
      }

      public static string ContentEncoding
      {
         get { return contentEncoding; }
         set { contentEncoding = value; }
      }

      public static string ContentLanguage
      {
         get { return contentLanguage; }
         set { contentLanguage = value; }
      }

      public static string Expires
      {
         get { return expires; }
         set { expires = value; }
      }

      public static string HdrName1
      {
         get { return hdrName1; }
         set { hdrName1 = value; }
      }

      public static string HdrName2
      {
         get { return hdrName2; }
         set { hdrName2 = value; }
      }

      public static string HdrValue1
      {
         get { return hdrValue1; }
         set { hdrValue1 = value; }
      }

      public static string HdrValue2
      {
         get { return hdrValue2; }
         set { hdrValue2 = value; }
      }

      public static string Canned
      {
         get { return canned; }
         set { canned = value; }
      }

      public static Boolean Md5HashFileCheck
      {
         get { return md5HashFileCheck; }
         set { md5HashFileCheck = value; }
      }

      public static Boolean Plain
      {
         get { return plain; }
         set { plain = value; }
      }

      /// <summary>
      /// Defaults to 1,000,000. The setter stores any Int32 unchanged.
      /// </summary>
      public static Int32 ZipSmallFilesSize
      {
         get { return zipSmallFilesSize; }
         set { zipSmallFilesSize = value; }
      }

      public static Int32 UploadBufferSize
      {
         get { return uploadBufferSize; }
         set { uploadBufferSize = value; }
      }

      public static Int32 DownloadBufferSize
      {
         get { return downloadBufferSize; }
         set { downloadBufferSize = value; }
      }

      public static Boolean SplitDownload
      {
         get { return splitDownload; }
         set { splitDownload = value; }
      }

      public static Boolean Encryption
      {
         get { return encryption; }
         set { encryption = value; }
      }

      public static Boolean AllowCompression
      {
         get { return allowCompression; }
         set { allowCompression = value; }
      }

      public static Boolean ShowDirectoryMkr
      {
         get { return showDirectoryMkr; }
         set { showDirectoryMkr = value; }
      }


      /// <summary>
      /// Starts as LocalMaster. It is not kept in step with IntSynchTypeStore.
      /// </summary>
      public static Syncher.SynchTypes SynchType
      {
         get { return synchType; }
         set { synchType = value; }
      }
      
      public static Int32 IntSynchTypeStore
      {
         get { return intSynchTypeStore; }
         set { intSynchTypeStore = value; }
      }


      public static Boolean OnlyInUS
      {
         get { return onlyInUS; }
         set { onlyInUS = value; }
      }

      /// <summary>
      /// The four inhibit flags all default to true.
      /// </summary>
      public static Boolean InhibitLocalDeletesSynching
      {
         get { return inhibitLocalDeletesSynching; }
         set { inhibitLocalDeletesSynching = value; }
      }

      public static Boolean InhibitRemoteDeletesSynching
      {
         get { return inhibitRemoteDeletesSynching; }
         set { inhibitRemoteDeletesSynching = value; }
      }

      public static Boolean InhibitForceOverwriteLocalOld
      {
         get { return inhibitForceOverwriteLocalOld; }
         set { inhibitForceOverwriteLocalOld = value; }
      }

      public static Boolean InhibitForceOverwriteRemoteOld
      {
         get { return inhibitForceOverwriteRemoteOld; }
         set { inhibitForceOverwriteRemoteOld = value; }
      }

      public static Boolean TimeInUTC
      {
         get { return timeInUTC; }
         set { timeInUTC = value; }
      }

      public static Boolean UseCacheItems
      {
         get { return useCacheItems; }
         set { useCacheItems = value; }
      }


      /// <summary>
      /// A single S3Properties object, created at start-up and shared by every caller. Only the
      /// reference is volatile; its members are not.
      /// </summary>
      static volatile S3Properties s3PropertiesGlobal = new S3Properties();

      private static volatile Boolean justDoIt = false;
      private static volatile Boolean logErrors = false;
      private static volatile Boolean logOperation = false;

      public static S3Properties S3PropertiesGlobal
      {
         get { return s3PropertiesGlobal; }
         set { s3PropertiesGlobal = value; }
      }

      public static Boolean JustDoIt
      {
         get { return justDoIt; }
         set { justDoIt = value; }
      }

      public static Boolean LogErrors
      {
         get { return logErrors; }
         set { logErrors = value; }
      }
      public static Boolean LogOperation
      {
         get { return logOperation; }
         set { logOperation = value; }
      }

      #region With assistance for testing purposes
      /// <summary>
      /// These flags default as follows: licensing on, trial reset off, minID 10, and the two test
      /// flags off.
      /// </summary>
      private static volatile Boolean licensing = true;
      private static volatile Boolean licensingResetTrial = false;
      private static volatile Int32 minID = 10;
      private static volatile Boolean testAmazonS3OK = false;
      private static volatile Boolean testBool = false;

      public static Boolean Licensing
      {
         get { return licensing; }
         set { licensing = value; }
      }

      public static Boolean LicensingResetTrial
      {
         get { return licensingResetTrial; }
         set { licensingResetTrial = value; }
      }

      public static Int32 MinID
      {
         get { return minID; }
         set { minID = value; }
      }

      public static Boolean TestAmazonS3OK
      {
         get { return testAmazonS3OK; }
         set { testAmazonS3OK = value; }
      }

      public static Boolean TestBool
      {
         get { return testBool; }
         set { testBool = value; }
      }
      #endregion // With assistance for testing purposes

      /// <summary>
      /// Null until a folder is assigned, so readers must handle the unset case.
      /// </summary>
      static volatile String splitsFolder = null;
      public static string SplitsFolder
      {
         get { return splitsFolder; }
         set { splitsFolder = value; }
      }

      /// <summary>
      /// Counter storage kept separately from Repeats, which defaults to 1. Neither property
      /// updates the other.
      /// </summary>
      private static volatile int repeatCount = 0;
      public static int RepeatCount
      {
         get { return repeatCount; }
         set { repeatCount = value; }
      }

      /// <summary>
      /// Starts false, so it reads as false until someone assigns it.
      /// </summary>
      private static volatile Boolean transferResult = false;
      public static Boolean TransferResult
      {
         get { return transferResult; }
         set { transferResult = value; }
      }

      // Wild card filters
      private static volatile Boolean incOrExc = true;
      private static volatile String filterString = "";
      /// <summary>
      /// FilterString and Filters are stored independently, so setting one does not rebuild the
      /// other. The getter returns the shared ArrayList, so any entries a caller adds or removes
      /// change the global filter set.
      /// </summary>
      private static volatile ArrayList filters = new ArrayList();

      public static Boolean IncOrExc
      {
         get { return incOrExc; }
         set { incOrExc = value; }
      }

      public static string FilterString
      {
         get { return filterString; }
         set { filterString = value; }
      }

      public static ArrayList Filters
      {
         get { return filters; }
         set { filters = value; }
      }

      // For file size display
      private static Int64 megaByte = 1024 * 1024;
      /// <summary>
      /// The product is computed in Int32 as 1,073,741,824, which still fits below Int32.MaxValue,
      /// and is then widened. Doubling it in Int32 would overflow. Once stored as Int64, 5 *
      /// GigaByte gives 5,368,709,120 without trouble.
      /// </summary>
      private static Int64 gigaByte = 1024 * 1024 * 1024;
      private static Int64 fileMaxSizeGB = 5;
      /// <summary>
      /// Defaults to 0 until SplitSize is assigned.
      /// </summary>
      private static Int64 splitSize;

      public static Int64 MegaByte
      {
         get { return megaByte; }
         set { megaByte = value; }
      }

      public static Int64 GigaByte
      {
         get { return gigaByte; }
         set { gigaByte = value; }
      }

      public static Int64 FileMaxSizeGB
      {
         get { return fileMaxSizeGB; }
         set { fileMaxSizeGB = value; }
      }

      public static Int64 SplitSize
      {
         get { return splitSize; }
         set { splitSize = value; }
      }

      /// <summary>
      /// A plain static string, not volatile, starting as "".
      /// </summary>
      static String answer = "";

      /// <summary>
      /// Defaults to true, unlike encryption above, which defaults to false. The two fields are
      /// separate and independent.
      /// </summary>
      static volatile Boolean useEncryption = true;

      /// <summary>
      /// Both flags default to false.
      /// </summary>
      private static volatile Boolean oneOfRemoveMe = false;
      private static volatile Boolean oneOfRemoveMe2 = false;

      #region With assistance for encryption
      public static string Answer
      {
         get { return answer; }
         set { answer = value; }
      }

      public static Boolean UseEncryption
      {
         get { return useEncryption; }
         set { useEncryption = value; }
      }

      public static Boolean OneOfRemoveMe
      {
         get { return oneOfRemoveMe; }
         set { oneOfRemoveMe = value; }
      }

      public static Boolean OneOfRemoveMe2
      {
         get { return oneOfRemoveMe2; }
         set { oneOfRemoveMe2 = value; }
      }
      #endregion // With assistance for encryption
   }
} // OptionsSpace
