/*
 * Lets remote items be dragged out to the shell, and downloads them only when the drop target asks
 * for the file list. The constructor stores each item's path and picks a temporary folder, and
 * TempFileList predicts the local names that will appear there. GetData calls RemoteToLocal once.
 * RemoteToLocal checks the target folder, points the local file system at it, and queues a
 * remote-to-local request on the central queue. The caller then blocks until the event sent with
 * that request is signalled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using BaseFileSystem;
using Util;

using AmazonFileSystem;
using FileSystems.Resources;

using S3Transfer;
using S3Transfer.Forms;

namespace S3Transfer.FileSystems.Windows
{
    /// <summary>
    /// Has the same signature as ShellDataObject.RemoteToLocal.
    /// </summary>
    internal delegate void RemoteToLocal(ArrayList its, string localFolderName, bool from);

    public class ShellDataObject : AsyncDataObject
    {
        public AmazonS3Transfer AST;
        /// <summary>
        /// Set after the first download so later FileDrop requests do not start the same download
        /// again.
        /// </summary>
        bool downloaded = false;
        ArrayList its;
        /// <summary>
        /// Kept in the same order as its, one path per item.
        /// </summary>
        string[] selectedList;
        public string tempPath;

        public ShellDataObject(AmazonS3Transfer ast,ArrayList items)
        {
            AST = ast;
            its = items;
            selectedList = new string[its.Count];
            int n = 0;
            foreach (IBaseFolderItem ibfi in its)
            {
                selectedList[n++] = ibfi.Path;
            }
            tempPath = Ut.GetTempPath();
        }
        public string[] TempFileList()
        {
            List<string> ret = new List<string>();
            for (int n = 0; n < selectedList.Length; n++)
            {
                // Paths containing "*" get no entry, so the result can be shorter than the
                // selection.
                if (selectedList[n].IndexOf("*") == -1)
                {
                    // Joins tempPath with the last name of each remote path, which gives the local
                    // file the drop target will look for.
                    ret.Add(PathBuilder.FormFileFromPath(tempPath, PathBuilder.GetLastName(selectedList[n])));
                }
            }
            

            return ret.ToArray();
        }
        public override Object GetData(string format, bool autoConvert)
        {
            Object o = base.GetData(format, autoConvert);
            // Only a FileDrop request that comes after the drag loop has ended starts the
            // download. The base data is read first, so the returned object is not affected by the
            // download.
            if ((DataFormats.FileDrop == format) && !InDragLoop() && !downloaded)
            {
                // Downloads to tempPath, the same folder that TempFileList names.
                RemoteToLocal(its, tempPath, false); downloaded = true;
            }
            return o;
        }
    public  void RemoteToLocal(ArrayList its, string localFolderName, bool from)
    {
        string windows = System.Environment.SystemDirectory;
        // SystemDrive is the parent folder of the system directory, and Parent is the folder above
        // that, as PathBuilder.ParentOfFolder returns them.
        string SystemDrive = PathBuilder.ParentOfFolder(windows);
        string Parent = PathBuilder.ParentOfFolder(SystemDrive);
        // Any target whose path starts with a known SystemDrive folder is refused with no prompt, so
        // nothing is queued.
        if (SystemDrive != "" && localFolderName.StartsWith(SystemDrive))
            {
                MessageBox.Show("Copying directly to the Windows folder is not allowed. \nCreate a temporary folder and copy to that and then " +
                    "copy from there to Windows with windows Explorer. \nInterferring with the Windows folder can be dangerous and Sissle does not wish to damage your system."
                    , "Operation not allowed", MessageBoxButtons.OK);
                return;
            }
            // An exact match with Parent, or a shell namespace path starting with "::", needs the
            // user's confirmation, and No cancels the copy.
            if (localFolderName == Parent || localFolderName.StartsWith("::"))
            {
                if (MessageBox.Show("Copying directly to the root folder or a special folder is discouraged, but " +
                "maybe it is perfectly sensible. Do you wish to continue ? ", "Operation Discouraged", MessageBoxButtons.YesNo)
                    == DialogResult.No) return;
            }

            // The request built below is given this file system and takes the target from the folder it
            // shows, so the file system must show the target folder before it is queued.
            AST.LocalFileSystem.NewFolderView(localFolderName, WindowForms.FileSystemListView.FileSystem.Shell);

            ThreadMessagesSpace.ContextPWS cpws = new ThreadMessagesSpace.ContextPWS(ThreadMessagesSpace.Operations.OpRemoteToLocal, its,
                AST.LocalFileSystem, AST.S3RemoteFileSystem, AST);
            ThreadMessagesSpace.CentralCommMsg ccm = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.GuiRequestsOperation, cpws);
            // A new, unsignalled AutoResetEvent is created for each request, and ProduceAndWait
            // blocks on it.
            ccm.status = true; ccm.procAre = new System.Threading.AutoResetEvent(false);
            ThreadCentralSpace.ThreadCentral.QueueMC.ProduceAndWait(ccm, ccm.procAre);

    }
    }
}
