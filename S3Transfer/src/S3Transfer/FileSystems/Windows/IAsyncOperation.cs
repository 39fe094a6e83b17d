/*
 * Declares the shell's COM IAsyncOperation interface, so a drag-and-drop data object can let the
 * drop run asynchronously. The GUID must match the shell's interface ID. PreserveSig makes each
 * method return its raw HRESULT instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace S3Transfer.FileSystems.Windows
{
    [ComImport]
    [Guid("3D8B0590-F691-11d2-8EA9-006097DF5BD4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAsyncOperation
    {
        [PreserveSig]
        int SetAsyncMode([MarshalAs(UnmanagedType.VariantBool)] bool DoOpAsync);

        [PreserveSig]
        int GetAsyncMode([MarshalAs(UnmanagedType.VariantBool)] out bool IsOpAsync);

        [PreserveSig]
        int StartOperation(System.Runtime.InteropServices.ComTypes.IBindCtx bcReserved);

        [PreserveSig]
        int InOperation([MarshalAs(UnmanagedType.VariantBool)] out bool InAsyncOp);

        /// <summary>
        /// Receives the operation's result HRESULT and the drop effects that were applied.
        /// </summary>
        [PreserveSig]
        int EndOperation(uint hResult, System.Runtime.InteropServices.ComTypes.IBindCtx bcReserved, DragDropEffects Effects);

    }
}
