/*
 * Declares shell32 platform invoke signatures, their flag constants and the SHFILEINFO layout used
 * to get icons, display names, type names and special folder paths. SHGFI_ flags are combined with
 * bitwise OR into uFlags. With SHGFI_USEFILEATTRIBUTES, SHGetFileInfo answers from the
 * dwFileAttributes given instead of reading the item, so a path need not exist.
 */
using System;
using System.Text;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace FileSystems.Windows.Interop
{
   public class Win32API
   {
 

      public const int FILE_ATTRIBUTE_NORMAL = 0x80;
      public const int FILE_ATTRIBUTE_READONLY = 0x00000001;
      public const int FILE_ATTRIBUTE_HIDDEN = 0x00000002;
      public const int FILE_ATTRIBUTE_SYSTEM = 0x00000004;
      public const int FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
      public const int ILD_TRANSPARENT = 0x00000001;
      public const int SHGFI_ICON = 0x000000100;     // get icon
      public const int SHGFI_DISPLAYNAME = 0x000000200;     // get display name
      public const int SHGFI_TYPENAME = 0x000000400;     // get type name
      public const int SHGFI_ATTRIBUTES = 0x000000800;     // get attributes
      public const int SHGFI_SMALLICON = 0x000000001;     // get small icon
      /// <summary>
      /// Zero, so a large icon is what is returned whenever SHGFI_SMALLICON is not set.
      /// </summary>
      public const int SHGFI_LARGEICON = 0x000000000;     // get large icon
      public const int SHGFI_USEFILEATTRIBUTES = 0x000000010;
      public const int SHGFI_SYSICONINDEX = 0x00004000;     // get system icon index
      public const int SHGFI_SHELLICONSIZE = 0x000000004;
      public const int SHGFI_EXETYPE = 0x00002000;
      public const int SHGFI_LINKOVERLAY = 0x00008000;
      public const int SHGFI_ATTR_SPECIFIED = 0x000020000;     // Retrieves the specified item attributes and
      public const int SHGFI_OPENICON = 0x000000002;
      
      /// <summary>
      /// Sequential layout with CharSet.Auto marshals the strings as Unicode on NT systems. The
      /// fixed sizes of 260 and 80 characters match the native buffers, and cbFileInfo is passed as
      /// the marshaled size of this struct.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
      public struct SHFILEINFO
      {
         private const int MAX_PATH = 260;
         public IntPtr hIcon;
         public int iIcon;
         public int dwAttributes;
         [MarshalAs( UnmanagedType.ByValTStr, SizeConst = MAX_PATH )]
         public string szDisplayName;
         [MarshalAs( UnmanagedType.ByValTStr, SizeConst = 80 )]
         public string szTypeName;
      }
      
      [DllImport( "shell32.dll", CharSet = CharSet.Auto )]
      public static extern IntPtr SHGetFileInfo( string pszPath, int dwFileAttributes, out Win32API.SHFILEINFO psfi, int cbFileInfo, int uFlags );
      /// <summary>
      /// Same call taking a pointer instead of a path string, e.g. an item identifier list such as
      /// SHGetSpecialFolderLocation returns.
      /// </summary>
      [DllImport( "shell32.dll", CharSet = CharSet.Auto )]
      public static extern IntPtr SHGetFileInfo( IntPtr pszPath, int dwFileAttributes, out Win32API.SHFILEINFO psfi, int cbFileInfo, int uFlags );
      /// <summary>
      /// Returns an HRESULT, 0 on success. The list written to ppidl is allocated by the shell and
      /// is released with CoTaskMemFree.
      /// </summary>
      [DllImport( "Shell32.DLL" )]
      public static extern int SHGetSpecialFolderLocation( IntPtr hwndOwner, int nFolder, out IntPtr ppidl );
      [DllImport( "Shell32.DLL", SetLastError = true )]
      public static extern bool SHGetSpecialFolderPath( int hwndOwner, System.Text.StringBuilder lpszPath, int nFolder, bool fCreate );
      
      /// <summary>
      /// Folder identifiers passed as nFolder to the two special folder calls above.
      /// </summary>
      public enum ShellFolder
      {
         Desktop = 0x0000,
         DesktopDirectory = 0x0010,
         MyComputer = 0x0011,
         MyDocuments = 0x0005,
         MyPictures = 0x0027,
         History = 0x0022,
         Favorites = 0x0006,
         Fonts = 0x0014,
         ControlPanel = 0x0003,
         TemporaryInternetFiles = 0x0020,
         MyNetworkPlaces = 0x0013,
         NetworkNeighborhood = 0x0012,
         ProgramFiles = 0x0026,
         RecentFiles = 0x0008,
         StartMenu = 0x000B,
         Windows = 0x0024,
         Printers = 0x0004,
         RecycleBin = 0x000a,  
         Cookies = 0x0021,
         ApplicationData = 0x001a,
         SendTo = 0x0009,
         StartUp = 0x0007
      }
   }
}
