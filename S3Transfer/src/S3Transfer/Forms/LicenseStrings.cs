/*
 * Holds one process-wide set of license and trial values: sixteen strings and one boolean. Each
 * value is exposed both as a public static field and as a property that reads and writes that same
 * field, so a value set through either route is seen by every reader. Nothing is checked or
 * converted, and each value stays exactly as the caller stored it.
 */
namespace S3Transfer.Forms
{
    public static class LicenseStrings
    {
        /// <summary>
        /// Starts as an empty string, as do maxCount, licFileType, licenseType, usedLockType and
        /// license. The other string fields start as null until something assigns them, so readers
        /// of those values must handle null.
        /// </summary>
        public static string remainingTrialRuns = "";
        public static string InstallationCode { get { return installationCode; } set { installationCode = value; } }
        public static string Expiry { get { return expiry; } set { expiry = value; } }
        public static string RemainingTriaDays { get { return remainingTriaDays; } set { remainingTriaDays = value; } }
        public static string RemainingTrialRuns { get { return remainingTrialRuns; } set { remainingTrialRuns = value; } }
        public static string UsedDays { get { return usedDays; } set { usedDays = value; } }
        public static string Level { get { return level; } set { level = value; } }
        public static string TrialLength { get { return trialLength; } set { trialLength = value; } }
        public static string MaxCount { get { return maxCount; } set { maxCount = value; } }
        public static string RegisteredUser { get { return registeredUser; } set { registeredUser = value; } }
        public static string RegisteredDate { get { return registeredDate; } set { registeredDate = value; } }
        public static string VersionNr { get { return versionNr; } set { versionNr = value; } }
        public static string LicFileType { get { return licFileType; } set { licFileType = value; } }
        public static string LicenseType { get { return licenseType; } set { licenseType = value; } }
        public static string UsedLockType { get { return usedLockType; } set { usedLockType = value; } }
        /// <summary>
        /// This is the only non-string value, and it reads false until it is set.
        /// </summary>
        public static bool RegStatus { get { return regStatus; } set { regStatus = value; } }
        public static string LicenseStatus { get { return licenseStatus; } set { licenseStatus = value; } }
        public static string License { get { return license; } set { license = value; } }

        /// <summary>
        /// The backing fields are public, so code can bypass the properties; both routes read and
        /// write the same storage.
        /// </summary>
        public static string maxCount = "";
        public static string licFileType = "";
        public static string licenseType = "";
        public static string usedLockType = "";
        public static string license = "";
        public static string installationCode;
        public static string expiry;
        public static string remainingTriaDays;
        public static string usedDays;
        public static string level;
        public static string trialLength;
        public static string registeredUser;
        public static string registeredDate;
        public static string versionNr;
        public static bool regStatus;
        public static string licenseStatus;
    }
}
