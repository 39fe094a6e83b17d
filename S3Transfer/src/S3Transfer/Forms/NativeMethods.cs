/*
 * The Win32 calls the three-state tree view (TreeView.cs) makes: SendMessage with a number or a
 * TVITEM as lParam, used to give the native tree its state image list (TVM_SETIMAGELIST) and to
 * set a node's state image (TVM_SETITEM). Only Windows has a native tree to send them to; under
 * Mono on other systems there is no user32 and the control draws its own check boxes, so there
 * the messages are not sent and zero is returned. The nodes still keep their three-state value
 * and raise their events, as TreeView.cs does that itself after the call.
 */
using System;
using System.Runtime.InteropServices;

namespace S3Transfer.Forms
{
    internal static class NativeMethods
    {
        /// <summary>
        /// The TVITEM structure of the Win32 tree view, laid out as user32 expects it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            public IntPtr pszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        private static readonly bool isWindows =
            Environment.OSVersion.Platform == PlatformID.Win32NT ||
            Environment.OSVersion.Platform == PlatformID.Win32Windows;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageInt(HandleRef hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageItem(HandleRef hWnd, int msg, int wParam, ref TVITEM lParam);

        public static IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam)
        {
            if (!isWindows)
                return IntPtr.Zero;
            return SendMessageInt(hWnd, msg, wParam, lParam);
        }

        public static IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, ref TVITEM lParam)
        {
            if (!isWindows)
                return IntPtr.Zero;
            return SendMessageItem(hWnd, msg, wParam, ref lParam);
        }
    }
}
