/*
 * Turns operation codes into display text by casting an enum value to int and using it as an index
 * into one of two parallel string tables. One table serves Operations and the other FHOperations.
 * Each lookup is correct only while each enum member's numeric value equals the position of its
 * label in the matching table. The tables are static and read-only in use, so every caller shares
 * them.
 */
namespace ThreadMessagesSpace


{
    using System;

    /// <summary>
    /// Does no work beyond array lookup: it does not validate input or fall back to a default.
    /// </summary>
    static public class OpEnum
    {
        /// <summary>
        /// Holds 24 entries, so valid indexes run from 0 to 23, and position 0 is "Not Set".
        /// Several adjacent positions carry the same text, such as the two WriteAcl lines and the
        /// two Change Metdata lines, so distinct codes can show the same label. Inserting or
        /// removing an entry shifts every later label onto a different code.
        /// </summary>
        static String[] OpsStr = {	"Not Set",
                                        "Uploading Files and Folders From PC to Amazon S3",
                                        "Downloading Files and Folders From Amazon S3 to PC",
                                        "Local Delete : Deleting Files and Folders From PC",
                                        "Remote Delete : Deleting Files and Folders From Amazon S3 ",
                                        "Delete Bucket : Deleting all Files and Folders within Bucket and then the Bucket Itself",
                                        "Remote Delete : Deleting Files and Folders From Amazon S3",
                                        "RemoteMkDir : Create a new Directory / Folder on Amazon S3",
                                        "Synchronisation : Synchronising two Folders, one on the PC and the other on Amazon S3",
                                        "WriteAcl : Changing the Access Control List for a File on Amazon S3",
                                        "WriteAcl : Changing the Access Control List for a File on Amazon S3",
                                        "GrabItems",
                                        "Recover",
                                        "SynchFillFolder",
                                        "Op DB",    
                                        "Tools", 
                                        "Location",  
                                        "Copy : Copying Files and Folders on Amazon S3 to another location on Amazon S3", 
                                        "Move : Moving Files and Folders on Amazon S3 to another location on Amazon S3", 
                                        "Synch: Synchronise Files and Folders on Amazon S3 to another location on Amazon S3", 
                                        "Change Metdata : Changing the Metadata for Files on Amazon S3", 
                                        "Change Metdata : Changing the Metadata for Files on Amazon S3", 
                                        "Metdata",
                                        "Searching"
                                        };

        /// <summary>
        /// Holds 26 entries, valid indexes 0 to 25. For example, a member whose value is 12 reads
        /// "List Folder", and one whose value is 25 reads "Searching".
        /// </summary>
        static String[] FHOpsStr = {	"Not Set",
                                        "Uploading File",
                                        "Downloading File",
                                        "Uploading Folder",
                                        "Downloading Folder",
                                        "Local Delete File",
                                        "Local Delete Folder",
                                        "Remote Delete File",
                                        "Remote Delete Folder",
                                        "Delete Bucket",
                                        "RemoteMkDir",
                                        "RemoteMkBck",
                                        "List Folder",
                                        "WriteAcl",
                                        "WriteAcl",						
                                        "GetUTC",
                                        "ConvertingFolders",   
                                        "Location",  
                                        "GUIRemoteMkDir",  
                                        "Copy", 
                                        "Move",
                                        "Change Metdata", 
                                        "Change Metdata", 
                                        "Metdata",
                                        "Recover Download in Bits",
                                        "Searching"
                                        };




        /// <summary>
        /// Casts the Operations value to int and returns OpsStr at that position. A value of 7
        /// returns the RemoteMkDir text, while a value below 0 or above 23 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string OpsString(Operations op)
        {
            return OpsStr[(int)op];
        }

        /// <summary>
        /// Works the same way as OpsString but against FHOpsStr, so any value outside 0 to 25
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string FHOpsString(FHOperations op)
        {
            return FHOpsStr[(int)op];
        }

    
    }
}
