using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AmazonFileSystem;
using BaseFileSystem;
using ThreadMessagesSpace;

namespace Cache {
    /// <summary>
    /// Each time a list is queried the encountered items are stored in the cache.
    /// The cache is queried for any folder items before a remote query is done.
    ///
    /// This saves many requests to the server and provides quicker reaction on the UI
    /// when downloading folders. If the downloaded folder is still in the cache we
    /// do not need to query the remote folder.
    /// </summary>
    public static class CacheItems {
        // Folder list commands run in parallel, so the methods that touch the cache are synchronized.
        private static SortedList<string, CacheStore> cache = new SortedList<string, CacheStore>();

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static IBaseFolderItems GetFromCache(string key) {
            if (!OptionsSpace.Options.UseCacheItems)
                return null;
            if (!cache.ContainsKey(key))
                return null;
            return cache[key].sfi;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool GetFromCacheUTC(string key) {
            if (!OptionsSpace.Options.UseCacheItems)
                return false;
            if (!cache.ContainsKey(key))
                return false;
            return cache[key].bUTC;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void AddToCache(string key, IBaseFolderItems sfis) {
            if (OptionsSpace.Options.UseCacheItems && !cache.ContainsKey(key))
                cache.Add(key, new CacheStore(sfis));

            //modify date of parent is contained in objects of parent
            string parentKey = PathBuilder.ParentOfFolder(key);
            if (parentKey != "/" && parentKey != "/$/") {
                IBaseFolderItems parentItems = GetFromCache(parentKey);
                if (parentItems != null) {
                    foreach (IBaseFolderItem sfi in parentItems) {
                        if (sfi.IsFolder && sfi.Path == key) {
                            sfi.ModifyDate = ((S3FolderItems)sfis).DateModify;
                            sfi.ModifyDateUtc = ((S3FolderItems)sfis).DateModifyUTC;
                            break;
                        }
                    }
                }
            }
            //if the directories are in the cache correct the cache entry for directories to reflect the time
            //in "BACKWARD" action as when a list is produced cached directories would make 
            //modify dates from FORWARD actioned dirs change visability.
            //here we are beinng dirty to avoid a remote call
            foreach (IBaseFolderItem sfi in sfis) {
                if (sfi.IsFolder) {
                    IBaseFolderItems folderItems = GetFromCache(sfi.Path);
                    if (folderItems != null) {
                        sfi.ModifyDate = ((S3FolderItems)folderItems).DateModify;
                        sfi.ModifyDateUtc = ((S3FolderItems)folderItems).DateModifyUTC;
                    }
                }
            }
        }

        public static bool SearchForItem(IBaseFolderItem sfi, IBaseFolderItems sfis) {
            bool ret = false;
            foreach (IBaseFolderItem sfiTmp in sfis) {
                if (sfi.Path == sfiTmp.Path) {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        public static IBaseFolderItem ItemSearch(IBaseFolderItem sfi, IBaseFolderItems sfis) {
            IBaseFolderItem rsfi = null;
            foreach (IBaseFolderItem sfiTmp in sfis) {
                if (sfi.IsFolder && sfi.Path == sfiTmp.Path) {
                    rsfi = sfiTmp;
                    break;
                }
            }
            return rsfi;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void CacheUTC(string path) {
            if (!OptionsSpace.Options.UseCacheItems)
                return;
            if (cache != null) {
                foreach (string key in cache.Keys) {
                    if (key.StartsWith(path)) {
                        cache[key].bUTC = true;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void TrimCacheRecursive(string path) {
            if (!OptionsSpace.Options.UseCacheItems)
                return;
            System.Collections.ArrayList keysToRemove = new System.Collections.ArrayList();
            if (cache != null) {
                foreach (string key in cache.Keys) {
                    if (key.StartsWith(path)) {
                        keysToRemove.Add(key);
                    }
                }
                foreach (string key in keysToRemove) {
                    cache.Remove(key);
                }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void TrimCacheExact(string path) {
            if (!OptionsSpace.Options.UseCacheItems)
                return;
            System.Collections.ArrayList keysToRemove = new System.Collections.ArrayList();
            if (cache != null) {
                foreach (string key in cache.Keys) {
                    if (key.Equals(path)) {
                        keysToRemove.Add(key);
                    }
                }
                foreach (string key in keysToRemove) {
                    cache.Remove(key);
                }
            }
        }

        public static void TrimCacheByOp(FHOperations fop, Order order) {
            TrimCacheByOp(fop, order.RemoteFolderChanged);
        }

        public static void TrimCacheByOp(FHOperations fop, string path) {
            TrimCacheByOp(fop, path, "");
        }

        public static void TrimCacheByOp(FHOperations fop, string path, string pathParent) {
            if (!OptionsSpace.Options.UseCacheItems)
                return;
            switch (fop) {
                case FHOperations.FHLocalToRemoteFile:
                case FHOperations.FHLocalToRemoteFolder:
                case FHOperations.FHDeleteRemoteFile:
                case FHOperations.FHCopy:
                case FHOperations.FHMove:
                    TrimCacheExact(path);
                    break;
                case FHOperations.FHRemoteDeleteBucket:
                case FHOperations.FHListFolder:
                    TrimCacheRecursive(path);
                    break;
                case FHOperations.FHDeleteRemoteFolder:
                case FHOperations.FHRemoteMkDir:
                case FHOperations.FHRemoteMkBck:
                case FHOperations.FHGUIRemoteMkDir:
                    TrimCacheRecursive(path);
                    if (path == "/$/")
                        break;
                    path = PathBuilder.ParentOfFolder(path);
                    TrimCacheExact(path);
                    break;
                case FHOperations.FHRemoteToLocalFile:
                case FHOperations.FHRemoteToLocalFolder:
                case FHOperations.FHDeleteLocalFile:
                case FHOperations.FHDeleteLocalFolder:
                case FHOperations.FHWriteAcl:
                case FHOperations.FHDlgWriteAcl:
                case FHOperations.FHGetUTC:
                case FHOperations.FHConvertFolders:
                case FHOperations.FHGetLocation:
                case FHOperations.FHChangeMetdata:
                case FHOperations.FHDlgChangeMetdata:
                case FHOperations.FHMetdata:
                case FHOperations.FHRecoverDownloadInBits:
                default:
                    break;
            }

        }

        /// <summary>
        /// The root directory visible in the UI is given in bucket folders. So transform the given key into
        /// root and sub-directories and add them to the cache.
        /// </summary>
        /// <param name="sfi">The item to add to the cache</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void AddItemToCache(IBaseFolderItem sfi) {
            if (!OptionsSpace.Options.UseCacheItems)
                return;
            string key;

            if (sfi.IsFolder) {
                key = sfi.GetFolder.ParentFolder.Path;
                if (!cache.ContainsKey(key)) {
                    //this item was not found in the folder list
                    AddDirectoryToCache(sfi.IntType, key);
                    cache[key].sfi.FolderItemsAdd(sfi);
                } else if (!SearchForItem(sfi, cache[key].sfi)) {
                    cache[key].sfi.FolderItemsAdd(sfi);
                }
                //since the entry was already added to the cache (maybe just now)
                //we need to check, wether it needs more changes, this would occur
                //when to FHListFolder comands are working in parallel, the 2nd one gets materials
                //of the first and changes the sfis.
                CheckDirectoryDetailsInCache(sfi, key);
            } else { //add file object
                key = sfi.GetFolder.Path;
                if (!cache.ContainsKey(key)) {
                    AddDirectoryToCache(sfi.IntType, key);
                }
                cache[key].sfi.FolderItemsAdd(sfi);
            }
        }

        /// <summary>
        /// Add the folders from key up to the first one already in the cache
        /// </summary>
        private static void AddDirectoryToCache(int intType, string key) {
            IBaseFolderItem sfiTmp = null;
            while (!String.IsNullOrEmpty(key)) {
                KeyOps k = new KeyOps(key);
                if (!cache.ContainsKey(key)) {
                    IBaseFolderItems sfis = ConstructFileSystem.ConstructFolderItems(intType);
                    cache.Add(key, new CacheStore(sfis));
                    if (sfiTmp != null) {
                        cache[key].sfi.FolderItemsAdd(sfiTmp);
                    }
                    sfiTmp = ConstructFileSystem.ConstructFolderItem(intType, new BucketAndKeyName(key), Util.Ut.MyMinValue(), true, 0, "");
                } else {
                    if (sfiTmp != null && !SearchForItem(sfiTmp, cache[key].sfi)) {
                        cache[key].sfi.FolderItemsAdd(sfiTmp);
                    }
                    return;
                }
                key = k.Parent;
            }
        }

        /// <summary>
        /// Pass values of modify dates to the item that has been recently filled or changed in the cache.
        /// </summary>
        private static void CheckDirectoryDetailsInCache(IBaseFolderItem sfi, string key) {
            if (!cache.ContainsKey(key)) {
                return;
            }
            IBaseFolderItem sfiTmp = ItemSearch(sfi, cache[key].sfi); //Item in cache to sfi?
            if (sfiTmp != null) {
                sfiTmp.ModifyDate = sfi.ModifyDate;
                sfiTmp.ModifyDateUtc = sfi.ModifyDateUtc;
            }
        }

        public class KeyOps { //Encapsulate a folder name and its components as needed for current folder and parent folder
            public string fullParentName;
            public string itemName;
            public bool folder;
            List<string> dirs;

            public KeyOps(string name) {
                if (String.IsNullOrEmpty(name)) {
                    this.folder = false;
                    return;
                }
                string slash = "/";
                char cslash = '/';
                if (name == slash) {
                    fullParentName = slash;
                    itemName = slash;
                    folder = true;
                    return;
                }
                folder = name[name.Length - 1] == cslash;
                dirs = new List<string>();
                GetFolders(name);
                int last = dirs.Count;
                last--;
                if (String.IsNullOrEmpty(dirs[dirs.Count - 1])) {
                    if (last < 2) {
                        fullParentName = slash;
                        return;
                    }
                    last--;
                }
                fullParentName = slash;
                for (int i = 0; i < last; i++) {
                    fullParentName += dirs[i] + slash;
                }
                itemName = dirs[dirs.Count - 1];
            }

            public void GetFolders(string fullName) {
                string[] sp = fullName.Split('/');
                foreach (string s in sp) {
                    if (!String.IsNullOrEmpty(s)) {
                        dirs.Add(s);
                    }
                }
            }

            public string Parent {
                get { return fullParentName; }
            }
            public string ItemName {
                get { return itemName; }
            }
            public bool Folder {
                get { return folder; }
            }
        }

    }



}
