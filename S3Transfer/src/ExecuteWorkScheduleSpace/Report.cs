/*
 * Holds the outcome of one unit of work in public fields: a success flag, error type and number, a
 * description, and the key it concerns.
 */
using AmazonFileSystem;
using BaseFileSystem;
using ThreadMessagesSpace;

namespace ExecuteWorkScheduleSpace {
    public class Report {
        #region "Manage error counters"
        public bool ok;
        public string key;
        public int errroType;
        public int errorNo;
        public string description;

        /// <summary>
        /// Defaults to success, with both error codes zero and empty description and key.
        /// </summary>
        public Report() : this(true, 0, 0, "", "") { }
        public Report(bool ok, int errroType, int errorNo, string description, string key) {
            this.ok = ok;
            this.errorNo = errorNo;
            this.errroType = errroType;
            this.description = description;
            this.key = key;
        }
        #endregion
    }
}
