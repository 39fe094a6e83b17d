/*
 * One Contents element of a bucket listing turned into a folder item of the remote file system.
 * A key ending in the folder marker "/" becomes a folder item, any other key a file item with
 * the listed date, size and ETag. The item's path is "/$/" + bucket + "/" + key.
 */
using System;
using System.Xml;
using AmazonFileSystem;
using BaseFileSystem;
using Util;

namespace com.amazon.s3
{
    public class S3ListEntry
    {
        private bool isPrefix;
        private IBaseFolderItem item;

        /// <summary>
        /// True when the key is the listed prefix itself, i.e. the marker of the folder being
        /// listed; such an entry belongs to the parent folder, not to the listing.
        /// </summary>
        public bool IsPrefix
        {
            get { return this.isPrefix; }
        }

        public IBaseFolderItem Item
        {
            get { return this.item; }
        }

        /// <summary>
        /// bucket is the name shown in the program; prefix is the listing's prefix, null or empty
        /// at the top of a bucket.
        /// </summary>
        public S3ListEntry(string bucket, string prefix, XmlNode node)
        {
            ListEntry entry = new ListEntry(node);
            string key = entry.Key;
            this.isPrefix = !string.IsNullOrEmpty(prefix) && key == prefix;
            bool folder = key.EndsWith(Ut.EndFileAsDirectory);
            this.item = new S3FolderItem(new BucketAndKeyName("/$/" + bucket + "/" + Ut.DecodeName(key)),
                entry.LastModified, folder, entry.Size, entry.ETag);
        }
    }
}
