namespace ExecuteWorkScheduleSpace
{
    using System;

    public static class TransferStatusInfo
    {
        #region Private data members

        /// <summary>
        /// operationDescription is a string to do with the current
        /// operation, perhaps put there by a delegate.
        /// 
        /// shown_OperationDescription： 显示状态条用的描述
        /// </summary>
        static string operationDescription;

        /// <summary>
        /// Local folder the transfer is occurring to/from.
        /// 
        /// shown_LocalFolder
        /// </summary>
        static string localFolder;

        /// <summary>
        /// Remote folder the transfer is occurring to/from.
        /// 
        /// shown_RemoteFolder
        /// </summary>
        static string remoteFolder;

        /// <summary>
        /// Remote file the transfer is occurring to/from.
        /// 
        /// shown_RemoteFile
        /// </summary>
        static string remoteFile;

        /// <summary>
        /// File is the name, with no folder path, of the local file being transferred.
        /// 
        /// shown_Path
        /// 
        /// </summary>
        static string file;

        /// <summary>
        /// Number of file being transferred
        /// 
        /// real_CurrentNumber
        /// </summary>
        static long numberFiles;

        /// <summary>
        /// Number of bytes transferred this transfer.
        /// 
        /// real_CurrentFileBytes
        /// </summary>
        static long currentFileBytes;

        /// <summary>
        /// Speed in Kilo bytes per second over the
        /// last ten blocks.
        /// 
        /// real_TransferSpeed
        /// </summary>
        static long transferSpeedKB;

        /// <summary>
        /// Total bytes to be transferred over the course of
        /// the entire pool.
        /// 
        /// shown_Total
        /// </summary>
        static long totalFileBytes;

        /// <summary>
        /// The current number of total bytes transferred this file
        /// over the course of the entire pool.
        /// 
        /// shown_TodayMove
        /// </summary>
        static long currentTotalBytes;

        /// <summary>
        /// The total flow today
        /// 
        /// shown_TodayMove
        /// </summary>
        static long totalSumBytes;
        #endregion



        #region Public functions
        public static string OperationDescription
        {
            get
            {
                return operationDescription;
            }

            set
            {
                operationDescription = value;
            }
        }

        public static string LocalFolder
        {
            get
            {
                return localFolder;
            }

            set
            {
                localFolder = value;
            }
        }

        public static string RemoteFolder
        {
            get
            {
                return remoteFolder;
            }

            set
            {
                remoteFolder = value;
            }
        }

        public static string RemoteFile
        {
            get
            {
                return remoteFile;
            }

            set
            {
                remoteFile = value;
            }
        }

        public static string File
        {
            get
            {
                return file;
            }

            set
            {
                file = value;
            }
        }

        public static long NumberFiles
        {
            get
            {
                return numberFiles;
            }

            set
            {
                numberFiles = value;
            }
        }

        public static long CurrentFileBytes
        {
            get
            {
                return currentFileBytes;
            }

            set
            {
                currentFileBytes = value;
            }
        }

        public static long TransferSpeedKB
        {
            get
            {
                return transferSpeedKB;
            }

            set
            {
                transferSpeedKB = value;
            }
        }

        public static long TotalFileBytes
        {
            get
            {
                return totalFileBytes;
            }

            set
            {
                totalFileBytes = value;
            }
        }

        public static long CurrentTotalBytes
        {
            get
            {
                return currentTotalBytes;
            }

            set
            {
                currentTotalBytes = value;
            }
        }

        public static long TotalSumBytes
        {
            get
            {
                return totalSumBytes;
            }

            set
            {
                totalSumBytes = value;
            }
        }
        public static void UpdateTotalAndFiles(long totalChange, int fileChange)
        {
            TotalSumBytes += totalChange;
            NumberFiles += fileChange;
        }
        public static void ClearAll()
        {
            LocalFolder = "";
            RemoteFolder = "";
            RemoteFile = "";
            CurrentFileBytes = 0;
            TransferSpeedKB = 0;
            TotalSumBytes = 0;
            CurrentTotalBytes = 0;
            totalFileBytes = 0;

        }

        #endregion

        #region Lock Objects
        public static readonly object transferStatusLock = new Object();
        #endregion
    }
}
