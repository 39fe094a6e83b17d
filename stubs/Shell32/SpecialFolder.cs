// Stand-in for the Windows shell (namespace Shell32): the two folders that are not on the disk, "Desktop"
// (whose one item is My Computer) and "My Computer" (whose items are the file-system roots and the user's home).
using System;
using System.Collections;
using System.IO;

namespace Shell32
{
    internal class SpecialFolder : Folder3
    {
        internal enum Kind { Desktop, MyComputer }

        // The shell's own "::{class id}" paths of the two.
        private const string DesktopPath = "::{00021400-0000-0000-C000-000000000046}";
        private const string MyComputerPath = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";

        private readonly Kind kind;

        internal SpecialFolder(Kind kind)
        {
            this.kind = kind;
        }

        internal static Folder FromPath(string path)
        {
            if (string.Equals(path, DesktopPath, StringComparison.OrdinalIgnoreCase))
                return new SpecialFolder(Kind.Desktop);
            if (string.Equals(path, MyComputerPath, StringComparison.OrdinalIgnoreCase))
                return new SpecialFolder(Kind.MyComputer);
            return null;
        }

        internal static Folder MyComputer
        {
            get { return new SpecialFolder(Kind.MyComputer); }
        }

        public string Title
        {
            get { return kind == Kind.Desktop ? "Desktop" : "My Computer"; }
        }

        internal string PathName
        {
            get { return kind == Kind.Desktop ? DesktopPath : MyComputerPath; }
        }

        public object Parent
        {
            get { return ParentFolder; }
        }

        public Folder ParentFolder
        {
            get { return kind == Kind.Desktop ? null : new SpecialFolder(Kind.Desktop); }
        }

        public FolderItem Self
        {
            get { return new SpecialItem(this); }
        }

        public FolderItems Items()
        {
            ArrayList items = new ArrayList();
            if (kind == Kind.Desktop)
            {
                items.Add(new SpecialItem(new SpecialFolder(Kind.MyComputer)));
                return new ItemList(items);
            }
            ArrayList paths = new ArrayList();
            if (Path.DirectorySeparatorChar == '/')
                paths.Add("/");
            else
                paths.AddRange(Directory.GetLogicalDrives());
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (!string.IsNullOrEmpty(home) && Directory.Exists(home))
            {
                home = FileSystemItem.FullPath(home);
                if (!paths.Contains(home))
                    paths.Add(home);
            }
            foreach (string path in paths)
                items.Add(new FileSystemItem(path, true));
            return new ItemList(items);
        }
    }

    internal class SpecialItem : FolderItem
    {
        private readonly SpecialFolder folder;

        internal SpecialItem(SpecialFolder folder)
        {
            this.folder = folder;
        }

        public string Name
        {
            get { return folder.Title; }
            set { throw new NotSupportedException(folder.Title + " cannot be renamed."); }
        }

        public string Path
        {
            get { return folder.PathName; }
        }

        public object Parent
        {
            get { return folder.ParentFolder; }
        }

        public bool IsFolder
        {
            get { return true; }
        }

        public bool IsFileSystem
        {
            get { return false; }
        }

        public bool IsBrowsable
        {
            get { return true; }
        }

        public object GetFolder
        {
            get { return folder; }
        }

        public long Size
        {
            get { return 0; }
        }

        // A folder that is not on the disk has no date; the shell shows its zero date (30 Dec 1899).
        public DateTime ModifyDate
        {
            get { return DateTime.FromOADate(0); }
            set { throw new NotSupportedException(folder.Title + " has no date."); }
        }

        public string Type
        {
            get { return "System Folder"; }
        }
    }
}
