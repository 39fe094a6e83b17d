/*
 * Holds named batch jobs that group several transfer jobs under sorted string keys. Each Batch
 * describes one operation between a source folder and file and a destination folder and file.
 * Batch's string constants are the spellings that StringToOperation maps to the Operations values
 * used by the thread message layer.
 */
using System.Collections.Generic;
using ThreadMessagesSpace;

namespace BatchSpace
{
    public class Batches
    {
        /// <summary>
        /// Keys stay in sorted order, and each key can hold several batches.
        /// </summary>
        private SortedList<string, List<Batch>> batchArr;

        public SortedList<string, List<Batch>> BatchArr
        {
            get { return batchArr; }
            set { batchArr = value; }
        }

        public Batches()
        {
            batchArr = new SortedList<string, List<Batch>>();
        }
    }

    // Must be a class, for some 'reference' reason
    public class Batch
    {
        public const string Synch = "Synch";
        public const string RemoteToLocal = "RemoteToLocal";
        public const string LocalToRemote = "LocalToRemote";
        public const string Copy = "Copy";
        public const string Move = "Move";
        public const string S3Synch = "S3Synch";
        
        public string name;
        public string operation;
        public string srcFolder;
        public string srcFile;
        public string dstFolder;
        public string dstFile;
        public string id;

        /// <summary>
        ///  StringToOperation()  : finds the operation
        /// </summary>
        public static Operations StringToOperation(string sop)
        {
            // Comparisons are exact and case-sensitive, so "synch" does not match Synch; any
            // unmatched string, including null, gives OpNotSet.
            if ( sop == Batch.Synch ) return ThreadMessagesSpace.Operations.OpSynchronisation;
            if (sop == Batch.RemoteToLocal) return ThreadMessagesSpace.Operations.OpRemoteToLocal;
            if (sop == Batch.LocalToRemote) return ThreadMessagesSpace.Operations.OpLocalToRemote;
            if (sop == Batch.Copy) return ThreadMessagesSpace.Operations.OpCopy;
            if ( sop == Batch.Move ) return ThreadMessagesSpace.Operations.OpMove;
            // "S3Synch" maps to OpSynch, while "Synch" above maps to OpSynchronisation.
            if (sop == Batch.S3Synch) return ThreadMessagesSpace.Operations.OpSynch;

            return ThreadMessagesSpace.Operations.OpNotSet;
        }

        public Batch(string _id, string name, string operation, string srcFolder, string srcFile, string dstFolder, string dstFile)
        {
            this.id = _id;
            this.name = name;
            this.operation = operation;
            this.srcFolder = srcFolder;
            this.srcFile = srcFile;
            this.dstFolder = dstFolder;
            this.dstFile = dstFile;
        }
    }
}
