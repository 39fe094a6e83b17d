// Stand-in for the Windows shell (namespace Shell32): folders and files on the disk, through System.IO.
using System;
using System.Collections;
using System.IO;

namespace Shell32
{
    internal class DirectoryFolder : Folder3
    {
        private readonly string path;

        internal DirectoryFolder(string path)
        {
            this.path = path;
        }

        public string Title
        {
            get { return FileSystemItem.NameOf(path); }
        }

        public object Parent
        {
            get { return ParentFolder; }
        }

        // Above a root is My Computer.
        public Folder ParentFolder
        {
            get
            {
                DirectoryInfo parent = Directory.GetParent(path);
                return parent == null ? SpecialFolder.MyComputer : new DirectoryFolder(parent.FullName);
            }
        }

        public FolderItem Self
        {
            get { return new FileSystemItem(path, true); }
        }

        public FolderItems Items()
        {
            ArrayList items = new ArrayList();
            string[] dirs = Directory.GetDirectories(path);
            string[] files = Directory.GetFiles(path);
            Array.Sort(dirs, StringComparer.Ordinal);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string d in dirs)
                items.Add(new FileSystemItem(d, true));
            foreach (string f in files)
                items.Add(new FileSystemItem(f, false));
            return new ItemList(items);
        }
    }

    internal class FileSystemItem : FolderItem
    {
        private string path;
        private readonly bool isFolder;

        internal FileSystemItem(string path, bool isFolder)
        {
            this.path = path;
            this.isFolder = isFolder;
        }

        // The callers give Windows paths (folder + "\\" + name); where the separator is '/' the backslashes
        // become it (and doubled ones one, as "/" + "\\" would read as a network path). A folder's path keeps no
        // separator at its end unless it is a root.
        internal static string FullPath(string path)
        {
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
                while (path.Contains("//"))
                    path = path.Replace("//", "/");
            }
            try
            {
                path = Path.GetFullPath(path);
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException)
            {
                return null;
            }
            string root = Path.GetPathRoot(path);
            string trimmed = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return trimmed.Length < root.Length ? root : trimmed;
        }

        // A root is named by its path without the separator at its end ("C:"), "/" by itself.
        internal static string NameOf(string path)
        {
            string name = Path.GetFileName(path);
            if (!string.IsNullOrEmpty(name))
                return name;
            name = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return name.Length > 0 ? name : path;
        }

        private bool IsRoot
        {
            get { return isFolder && Path.GetPathRoot(path) == path; }
        }

        public string Name
        {
            get { return NameOf(path); }
            set
            {
                string to = Path.Combine(Path.GetDirectoryName(path), value);
                if (isFolder)
                    Directory.Move(path, to);
                else
                    File.Move(path, to);
                path = to;
            }
        }

        string FolderItem.Path
        {
            get { return path; }
        }

        public object Parent
        {
            get
            {
                DirectoryInfo parent = Directory.GetParent(path);
                return parent == null ? SpecialFolder.MyComputer : new DirectoryFolder(parent.FullName);
            }
        }

        public bool IsFolder
        {
            get { return isFolder; }
        }

        public bool IsFileSystem
        {
            get { return true; }
        }

        public bool IsBrowsable
        {
            get { return isFolder; }
        }

        public object GetFolder
        {
            get
            {
                if (!isFolder)
                    throw new InvalidOperationException(path + " is not a folder.");
                return new DirectoryFolder(path);
            }
        }

        public long Size
        {
            get { return isFolder ? 0 : new FileInfo(path).Length; }
        }

        public DateTime ModifyDate
        {
            get { return isFolder ? Directory.GetLastWriteTime(path) : File.GetLastWriteTime(path); }
            set
            {
                if (isFolder)
                    Directory.SetLastWriteTime(path, value);
                else
                    File.SetLastWriteTime(path, value);
            }
        }

        public string Type
        {
            get
            {
                if (IsRoot)
                    return "Local Disk";
                if (isFolder)
                    return "File folder";
                string ext = Path.GetExtension(path);
                return string.IsNullOrEmpty(ext) ? "File" : ext.Substring(1).ToUpperInvariant() + " File";
            }
        }
    }
}
