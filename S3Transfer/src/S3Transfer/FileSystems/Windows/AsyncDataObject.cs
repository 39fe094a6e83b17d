/*
 * A drag-and-drop data object that tells whether the drag loop is still running, so a subclass can
 * put off expensive work (ShellDataObject's download) until the drop has really happened. With
 * SetDragLoopMode(true) the object follows the "InShellDragLoop" value its owner keeps in the
 * data: the form sets it to 1 when the drag starts and to 0 when the mouse is let go. It also
 * answers the shell's IAsyncOperation calls, keeping the asynchronous mode and whether an
 * operation is running.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace S3Transfer.FileSystems.Windows
{
    public class AsyncDataObject : DataObject, IAsyncOperation
    {
        const int S_OK = 0;
        const string InShellDragLoopFormat = "InShellDragLoop";

        bool dragLoopMode = false;
        bool asyncMode = false;
        bool inOperation = false;

        public AsyncDataObject()
        {
        }

        public void SetDragLoopMode(bool mode)
        {
            dragLoopMode = mode;
        }

        /// <summary>
        /// True while drag loop mode is on and the "InShellDragLoop" data is present and not zero.
        /// The value is an int when set from this program and a stream of four bytes when it came
        /// from the shell.
        /// </summary>
        public bool InDragLoop()
        {
            if (!dragLoopMode)
                return false;
            if (!base.GetDataPresent(InShellDragLoopFormat))
                return false;
            object o = base.GetData(InShellDragLoopFormat);
            if (o is int)
                return (int)o != 0;
            MemoryStream ms = o as MemoryStream;
            if (ms != null && ms.Length >= 4)
            {
                byte[] b = ms.ToArray();
                return BitConverter.ToInt32(b, 0) != 0;
            }
            return false;
        }

        #region IAsyncOperation
        public int SetAsyncMode(bool DoOpAsync)
        {
            asyncMode = DoOpAsync;
            return S_OK;
        }

        public int GetAsyncMode(out bool IsOpAsync)
        {
            IsOpAsync = asyncMode;
            return S_OK;
        }

        public int StartOperation(System.Runtime.InteropServices.ComTypes.IBindCtx bcReserved)
        {
            inOperation = true;
            return S_OK;
        }

        public int InOperation(out bool InAsyncOp)
        {
            InAsyncOp = inOperation;
            return S_OK;
        }

        public int EndOperation(uint hResult, System.Runtime.InteropServices.ComTypes.IBindCtx bcReserved, DragDropEffects Effects)
        {
            inOperation = false;
            return S_OK;
        }
        #endregion
    }
}
