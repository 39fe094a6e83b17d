/*
 * Defines the contracts shared by the local and remote file systems. A folder gives its path,
 * title, parent, its own item and its children, filtered or not. An item gives its name, path,
 * size, type, hash and dates, and returns a folder through GetFolder. Code such as ShellDataObject
 * works through these interfaces without knowing which file system is behind them.
 */
using System;
using System.Collections.Generic;

namespace BaseFileSystem
{
    public interface IBaseRoot
    {
        string RootName { get;}
        object RootObject{get;}
    }
    public interface IBaseFolderItem
    {
        IBaseFolder GetFolder { get;}
        bool IsBrowsable { get;}
        bool IsFileSystem { get; }
        bool IsFolder { get; }
        /// <summary>
        /// Local and UTC modification times are separate settable properties, so the implementer
        /// must keep them consistent.
        /// </summary>
        DateTime ModifyDate { get;set; }
        DateTime ModifyDateUtc { get; set; }
        string Name { get; set; }
        string Path { get; }
        int IntType { get; }
        string Type { get; }
        Int64 Size { get; }
        string Md5Hash { get; set; }
    }
    public interface IBaseFolderItems : System.Collections.IEnumerable
    {
        Int32 Count { get; }
        void FolderItemsAdd(IBaseFolderItem item);
        /// <summary>
        /// The index is typed as object, so each implementer decides what kinds of key it accepts.
        /// </summary>
        IBaseFolderItem Item(object index);
    }
    public interface IBaseFolder
    {
        IBaseFolder ParentFolder { get; }
        string Title { get; }
        string Path { get; }
        bool IsRoot(IBaseRoot root);
        IBaseFolderItems Items();
        IBaseFolderItems FilteredItems(System.Collections.ArrayList filters, bool incExc);
        IBaseFolderItem FolderItem { get; }
        void S3AllFolderItems(System.Collections.ArrayList entries);
    }
}
