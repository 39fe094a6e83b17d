// Stand-in for ActiveLock 3.5 (namespace ActiveLock3_5NET), a licensing library whose server cannot be had
// here. It always refuses: Acquire throws an exception saying there is no licence. See Refusal.cs.
using ActiveLockStandIn;

namespace ActiveLock3_5NET
{
    public class Globals
    {
        public IActiveLock NewInstance()
        {
            return new RefusingLock();
        }
    }

    public interface IActiveLock
    {
        string SoftwareName { get; set; }
        string SoftwareVersion { get; set; }
        string SoftwareCode { get; set; }
        string SoftwarePassword { get; set; }
        ALLockTypes LockType { get; set; }
        LicStoreType KeyStoreType { get; set; }
        string KeyStorePath { get; set; }
        string AutoRegisterKeyPath { get; set; }
        string UniqueID { get; set; }
        ALTrialTypes TrialType { get; set; }
        ALTrialHideTypes TrialHideType { get; set; }
        int TrialLength { get; set; }
        string RegisteredDate { get; }
        string RegisteredUser { get; }
        string ExpirationDate { get; }

        void Init(string appPath, ref string message);
        void ResetTrial();
        void Acquire(ref string message);
        string get_InstallationCode(string user, object license);

        // The caller only casts numbers to this type; the names say no more than the numbers.
        enum ALLockTypes { Lock16 = 16, Lock512 = 512 }
        enum LicStoreType { StoreFile }
        enum ALTrialTypes { CalendarType }
        enum ALTrialHideTypes { StoreFile }
    }

    internal class RefusingLock : IActiveLock
    {
        public string SoftwareName { get; set; } = "";
        public string SoftwareVersion { get; set; } = "";
        public string SoftwareCode { get; set; } = "";
        public string SoftwarePassword { get; set; } = "";
        public IActiveLock.ALLockTypes LockType { get; set; }
        public IActiveLock.LicStoreType KeyStoreType { get; set; }
        public string KeyStorePath { get; set; } = "";
        public string AutoRegisterKeyPath { get; set; } = "";
        public string UniqueID { get; set; } = "";
        public IActiveLock.ALTrialTypes TrialType { get; set; }
        public IActiveLock.ALTrialHideTypes TrialHideType { get; set; }
        public int TrialLength { get; set; }
        private string appPath = "";

        // Nothing is registered, so there is no date, user or expiry to tell.
        public string RegisteredDate { get { return ""; } }
        public string RegisteredUser { get { return ""; } }
        public string ExpirationDate { get { return ""; } }

        public void Init(string appPath, ref string message)
        {
            this.appPath = appPath;
        }

        // There is no trial here, so there is nothing to reset; the lock keeps refusing.
        public void ResetTrial()
        {
        }

        public void Acquire(ref string message)
        {
            throw Refusal.NoLicence(SoftwareName, SoftwareVersion);
        }

        public string get_InstallationCode(string user, object license)
        {
            return Refusal.InstallationCode(SoftwareName, SoftwareVersion, user);
        }
    }
}
