// Stand-in for the Windows shell's COM objects (namespace Shell32: Shell, ShellClass, Folder, Folder3,
// FolderItem, FolderItems), which are not here. It is not the shell: it shows the file system through System.IO,
// under a "Desktop" whose one item is "My Computer", whose items are the file-system roots and the user's home.
using System;
using System.Collections;

namespace Shell32
{
    public interface Shell
    {
        Folder NameSpace(object vDir);
    }

    public interface Folder
    {
        string Title { get; }
        object Parent { get; }
        Folder ParentFolder { get; }
        FolderItems Items();
    }

    public interface Folder3 : Folder
    {
        FolderItem Self { get; }
    }

    public interface FolderItem
    {
        string Name { get; set; }
        string Path { get; }
        object Parent { get; }
        bool IsFolder { get; }
        bool IsFileSystem { get; }
        bool IsBrowsable { get; }
        object GetFolder { get; }
        long Size { get; }
        DateTime ModifyDate { get; set; }
        string Type { get; }
    }

    public interface FolderItems : IEnumerable
    {
        int Count { get; }
        FolderItem Item(object index);
    }

    public class ShellClass : Shell
    {
        // The special-folder numbers the shell knows these two by.
        private const int DesktopNumber = 0x0000;
        private const int MyComputerNumber = 0x0011;

        // vDir: a folder path, a special-folder number, a "::{...}" path of a special folder, or a folder.
        // Like the shell, it gives null for what it cannot show.
        public Folder NameSpace(object vDir)
        {
            if (vDir == null)
                return null;
            if (vDir is Folder)
                return (Folder)vDir;
            if (vDir is FolderItem)
                return ((FolderItem)vDir).IsFolder ? (Folder)((FolderItem)vDir).GetFolder : null;
            string path = vDir as string;
            if (path != null)
            {
                if (path.StartsWith("::"))
                    return SpecialFolder.FromPath(path);
                path = FileSystemItem.FullPath(path);
                return path != null && System.IO.Directory.Exists(path) ? new DirectoryFolder(path) : null;
            }
            if (vDir is Enum || vDir is int)
            {
                switch (Convert.ToInt32(vDir))
                {
                    case DesktopNumber: return new SpecialFolder(SpecialFolder.Kind.Desktop);
                    case MyComputerNumber: return new SpecialFolder(SpecialFolder.Kind.MyComputer);
                }
            }
            return null;
        }
    }

    internal class ItemList : FolderItems
    {
        private readonly ArrayList items;

        internal ItemList(ArrayList items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        // By position, or by name.
        public FolderItem Item(object index)
        {
            string name = index as string;
            if (name != null)
            {
                foreach (FolderItem item in items)
                    if (item.Name == name)
                        return item;
                return null;
            }
            int i = Convert.ToInt32(index);
            return i >= 0 && i < items.Count ? (FolderItem)items[i] : null;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
