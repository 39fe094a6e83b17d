/*
 * Wraps the Windows Shell32 COM namespace objects (Folder, FolderItem, FolderItems) behind the
 * BaseFileSystem interfaces so the rest of the program can browse shell folders and the files in
 * them. ShellRoot opens the namespace at My Computer, and ShellFolder opens any namespace by path
 * or object and hands out a ShellFolderItems collection. That collection is backed either by the
 * shell's live FolderItems or by an ArrayList of raw FolderItem objects built by filtering.
 * Enumeration goes through ShellFolderIterator, which wraps each raw item in a new ShellFolderItem
 * as it is read. ShellFolderItem caches most values it reads on first access, and later reads
 * return the cached value until a setter replaces or clears it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Shell32;
using BaseFileSystem;
using System.Collections;
using System.IO;
using Util;

namespace Shell32FileSystem {
    /// <summary>
    /// Each cached property pairs a b...Cached flag with a value field, and the flag is set before
    /// the shell or disk is queried.
    /// </summary>
    public class ShellFolderItem : IBaseFolderItem {
        /// <summary>
        /// When true, ModifyDateUtc reads the last-write time from disk through FileInfo; otherwise
        /// it converts the shell's local ModifyDate to UTC.
        /// </summary>
        private static bool bversion = true;
        private Shell32.FolderItem folderItem;
        private bool bDateCached = false;
        private bool bSizeCached = false;
        private bool bNameCached = false;
        private bool bIsFolderCached = false;
        private bool bPathCached = false;
        private bool bModifyDateUtcCached = false;
        private bool bMd5HashCached = false;
        private DateTime dateCache;
        private DateTime modifyDateUtcCache;
        private long sizeCache;
        private string nameCache;
        private bool isFolderCache;
        private string pathCache;
        private string md5HashCache;

        public ShellFolderItem() {}
        public ShellFolderItem(Shell32.FolderItem _folderItem) { this.folderItem = _folderItem; }

        public FolderItem GetFolderItem() { return folderItem; }
        
        public IBaseFolder GetFolder {
            get {
                try {
                    // If the shell cannot give a Folder for the item, an existing file falls back
                    // to its parent directory, so a file yields the folder that contains it;
                    // anything else rethrows the original exception.
                    return new ShellFolder((Folder)folderItem.GetFolder);
                } catch {
                    string path = folderItem.Path;
                    if(File.Exists(path)) {
                        DirectoryInfo di = Directory.GetParent(path);
                        return new ShellFolder(di.FullName);
                    } else {
                        throw;
                    }
                }
            }
        }
        public bool IsBrowsable { get { return folderItem.IsBrowsable; } }
        public bool IsFileSystem { get { return folderItem.IsFileSystem; } }

        //Directories on network resources that are empty are not marked as a folder when checked with folderItem.IsFolder
        //Checking for 0 byte can be a too restrictive due to the possible use of NTFS stream files, and alternate data streams.
        //The modern way to handle file system is to treat them as a single structure. however if we significantly dont want
        //to present users with stream files it may be ok to just check for size as file units may not being used often
        //and its actually a real file.
        public bool IsFolder { 
            get {
                // An item counts as a folder only when the shell flags it as one and reports size
                // 0, and any exception from the shell counts as a folder. For example, an item
                // flagged as a folder with size 1024 caches false.
                if (!bIsFolderCached) {
                    bIsFolderCached = true;
                    //if file name has a " in it shell.folderitem will throw an error when accesssing folderitem.isfolder
                    if (Name.Contains("\"")) {
                        isFolderCache = true;
                        return isFolderCache;
                    }
                    try { isFolderCache = folderItem.IsFolder && folderItem.Size == 0; } catch (Exception) {
                        isFolderCache = true;
                    }
                }
                return isFolderCache;
            }
        }
        public DateTime ModifyDate { 
            get {
                // A failed shell read caches Ut.MyMinValue(). The setter writes to the shell but
                // leaves the cache alone, so a date read before the set keeps being returned
                // afterwards.
                if(!bDateCached) {
                    bDateCached = true;
                    try { dateCache = folderItem.ModifyDate; }
                    catch(Exception) {
                        dateCache = Ut.MyMinValue();
                    }
                }
                return dateCache;
            }
            set { folderItem.ModifyDate = value; }
        }
        public DateTime ModifyDateUtc {
            get {
                if (!bModifyDateUtcCached) {
                    bModifyDateUtcCached = true;
                    try {
                        if (bversion) {
                            // Path adds a trailing backslash for folders, so the FileInfo is built
                            // from that form; the time is read before Refresh, so the cached value
                            // comes from FileInfo's first load.
                            FileInfo fi = new FileInfo(Path);
                            modifyDateUtcCache = fi.LastWriteTimeUtc;
                            fi.Refresh();
                        } else {
                            modifyDateUtcCache = folderItem.ModifyDate.ToUniversalTime();
                        }
                    } catch(Exception) {
                        modifyDateUtcCache = Ut.MyMinValue();
                    }
                }
                return modifyDateUtcCache;
            }
            // Only replaces the cached value; nothing is written to the file or to the shell.
            set {
                bModifyDateUtcCached = true;
                modifyDateUtcCache = value;
            }
        }
        public string Name { 
            get {
                if(!bNameCached) {
                    bNameCached = true;
                    nameCache = folderItem.Name;
                }
                return nameCache;
            }
            // Renames through the shell and clears the name and path caches so both are read
            // again; IsFolder, Size, hash and date caches keep their old values.
            set { folderItem.Name = value; bNameCached = bPathCached = false; }
        }
        public string Md5Hash {
            get {
                if(!bMd5HashCached) {
                    bMd5HashCached = true;
                    // The hash is computed from the file on first read only; the setter lets a
                    // caller supply a known hash so the file is never read.
                    md5HashCache = Ut.Md5HashFile(folderItem.Path);
                }
                return md5HashCache;
            }
            set {
                bMd5HashCached = true;
                md5HashCache = value;
            }
        }
        public object Parent { get { return folderItem.Parent; } }
        public string Path {
            get {
                if(!bPathCached) {
                    bPathCached = true;
                    if(IsFolder)
                        pathCache = folderItem.Path + ((!folderItem.Path.StartsWith("::") && !folderItem.Path.EndsWith("\\")) ? "\\" : "");
                    else
                        pathCache = folderItem.Path;
                }
                return pathCache; 
            }
        }
        public long Size {
            get { 
                if(!bSizeCached) {
                    // Folders report 0. For files, the length comes from opening the file for
                    // reading; if that fails the shell's Size is used, and if that also fails 0 is
                    // returned with the flag cleared so the next read tries again.
                    bool dlValueAvailable = false;
                    bSizeCached = true;
                    if(IsFolder)
                        sizeCache = 0;
                    else {
                        try {
                            using(FileStream f = File.OpenRead(folderItem.Path)) {
                                sizeCache = f.Length;
                            }
                        } catch(Exception) {
                            dlValueAvailable = true;
                        }
                        if(dlValueAvailable) {
                            try { sizeCache = folderItem.Size; } catch { sizeCache = 0; bSizeCached = false; }
                        }
                    }
                }
                return sizeCache;
            }
        }
        public int IntType { get { return Ut.Shell; } }
        public string Type { get { return folderItem.Type; } }
    }

    /// <summary>
    /// Each constructor sets one of the two sources. Count, GetEnumerator and Item use the shell
    /// collection when it is present and the ArrayList otherwise.
    /// </summary>
    public class ShellFolderItems : IBaseFolderItems, IEnumerable {
        private Shell32.FolderItems folderItems;
        private ArrayList afolderItems;
        public ShellFolderItems(Shell32.FolderItems _folderItems) { this.folderItems = _folderItems; }
        public ShellFolderItems(ArrayList _afolderItems) { this.afolderItems = _afolderItems; }

        public IEnumerator GetEnumerator() {
            IEnumerator ie;
            if(folderItems != null)
                ie = folderItems.GetEnumerator();
            else
                ie = afolderItems.GetEnumerator();
            // The enumerator is rewound before wrapping so iteration always starts at the first
            // item.
            ie.Reset();
            return new ShellFolderIterator(ie);
        }

        public int Count { get { return folderItems != null ? folderItems.Count : afolderItems.Count; } }
        public void FolderItemsAdd(IBaseFolderItem item) { throw new Exception("Shell::FolderItemsAdd Not Implemented"); }
        /// <summary>
        /// A shell collection resolves the index itself. The ArrayList is searched linearly: a
        /// string matches an item's Name and any other index is converted to an int position. No
        /// match returns null, e.g. index 5 in a three-item list.
        /// </summary>
        public IBaseFolderItem Item(object index) {
            if(folderItems != null) {
                return new ShellFolderItem(folderItems.Item(index));
            }
            // the list, like the shell's FolderItems, is read by position or by name
            for(int i = 0; i < afolderItems.Count; i++)
                if(index is string ? ((Shell32.FolderItem)afolderItems[i]).Name == (string)index : i == Convert.ToInt32(index))
                    return new ShellFolderItem((Shell32.FolderItem)afolderItems[i]);
            return null;
        }
    }

    public class ShellFolderIterator : System.Collections.IEnumerator {
        private IEnumerator ienum;
        public ShellFolderIterator(IEnumerator _ienum) { this.ienum = _ienum; }

        /// <summary>
        /// A new wrapper is built on every read of Current, so cached values are not shared between
        /// two reads of the same element.
        /// </summary>
        public object Current {
            get {
                return new ShellFolderItem((Shell32.FolderItem)ienum.Current);
            }
        }
        public bool MoveNext() { return ienum.MoveNext(); }
        public void Reset() { ienum.Reset(); }
    }

    public class ShellFolder : IBaseFolder {
        private Shell32.Folder folder;
        public Shell32.Folder Folder {
            get { return folder; }
            set { folder = value; }
        }
        public ShellFolder(Shell32.Folder _folder) { this.folder = _folder; }

        public static Shell32.Folder GetShell32NameSpaceFolder(object folder) {
            Shell shell = new Shell32.ShellClass();
            return shell.NameSpace(folder);
        }

        public ShellFolder(string name) { folder = GetShell32NameSpaceFolder(name); }
        public ShellFolder(object vdir) { folder = GetShell32NameSpaceFolder(vdir); }

        public object Parent { get { return folder.Parent; } }
        public IBaseFolder ParentFolder { 
            get {
                if(folder.ParentFolder == null)
                    return null;
                return new ShellFolder(folder.ParentFolder); 
            }
        }
        public string Title { get { return folder.Title; } }
        /// <summary>
        /// Self is only reached through the Folder3 interface, so the folder is cast to it to get
        /// the FolderItem that stands for the folder itself.
        /// </summary>
        public Shell32.FolderItem FolderItemPath { get { return (folder as Shell32.Folder3).Self; } }
        public IBaseFolderItem FolderItem { 
            get { 
                return new ShellFolderItem((folder as Shell32.Folder3).Self);
            }
        }
        /// <summary>
        /// Same trailing-backslash rule as ShellFolderItem.Path, but applied without checking
        /// whether the item is a folder.
        /// </summary>
        public string Path {
            get {
                string path = FolderItemPath.Path;
                if(path.StartsWith("::"))
                    return path;
                else if(!path.EndsWith("\\"))
                    path += "\\";
                return path;
            }
        }
        public IBaseFolderItems Items() { 
            return new ShellFolderItems(folder.Items());
        }

        /// <summary>
        /// An empty filter list returns the live shell collection unchanged. Otherwise folders are
        /// always kept and files are kept when Ut.FilterFile accepts their name; the survivors are
        /// copied as raw FolderItem objects into a list-backed collection.
        /// </summary>
        public IBaseFolderItems FilteredItems(ArrayList filters, bool incExc) {
            IBaseFolderItems sfis = Items();
            if(filters.Count == 0)
                return sfis;
            ArrayList afolderItems = new ArrayList();
            foreach(ShellFolderItem sfi in sfis) {
                if(sfi.IsFolder)
                    afolderItems.Add(sfi.GetFolderItem());
                else if(Ut.FilterFile(sfi.Name))
                    afolderItems.Add(sfi.GetFolderItem());
            }
            return new ShellFolderItems(afolderItems);
        }
        /// <summary>
        /// Compares display titles only, so any folder whose title equals the root's title counts
        /// as the root.
        /// </summary>
        public bool IsRoot(IBaseRoot root) {
            return folder.Title == root.RootName;
        }
        public void S3AllFolderItems(ArrayList entries) { throw new Exception("Shell::S3AllFolderItems not implemented"); }
    }

    /// <summary>
    /// Opens the shell namespace at the My Computer special folder when constructed. Its Title
    /// becomes RootName, which ShellFolder.IsRoot compares against.
    /// </summary>
    public class ShellRoot : IBaseRoot {
        FileSystems.Windows.Interop.Win32API.ShellFolder superRoot = FileSystems.Windows.Interop.Win32API.ShellFolder.MyComputer;
        private Shell32.Folder root;

        public ShellRoot() { root = ShellFolder.GetShell32NameSpaceFolder(superRoot); }
        public string RootName { get { return root.Title; } }
        public object RootObject { get { return root; } }
    }
}
