/*
 * Holds one object entry from a bucket listing: key, modification time, ETag, size, storage class
 * and owner. It is built either from separate values or from a Contents XML element, and in both
 * cases the ETag is stored without its first and last character.
 */
using System;
using System.Xml;

namespace com.amazon.s3 {
    public class ListEntry {
        private String key           = null;
        /// <summary>
        /// Left at DateTime's default value when no LastModified element is present.
        /// </summary>
        private DateTime lastModified;
        private String etag          = null;
        private long   size          = 0;
        private String storageClass  = null;
        private Owner  owner         = null;

         public String Key {
            get {
                return this.key;
            }
        }

        public DateTime LastModified {
            get {
                return this.lastModified;
            }
        }

        public String ETag {
            get {
                return this.etag;
            }
        }

        public long Size {
            get {
                return this.size;
            }
        }

        public String StorageClass {
            get {
                return this.storageClass;
            }
        }

        public Owner Owner {
            get {
                return this.owner;
            }
        }
        public ListEntry( String key,  DateTime lastModified,  String etag, long size,  String storageClass,  Owner owner) {
            this.key = key;
            this.lastModified = lastModified;
            // Drops the first and last character, e.g. "abc" with its surrounding quotes becomes
            // abc; a null ETag throws NullReferenceException and one shorter than two characters
            // throws ArgumentOutOfRangeException.
            this.etag = etag.Substring(1, etag.Length - 2);
            this.size = size;
            this.storageClass = storageClass;
            this.owner = owner;
         }

          /// <summary>
          /// Unknown child elements are ignored and missing ones keep their defaults: null strings,
          /// size 0 and no owner.
          /// </summary>
          public ListEntry(XmlNode node) {
                 foreach (XmlNode subNode in node.ChildNodes)  {
                     if (subNode.Name.Equals("Key")) {
                          this.key = subNode.InnerText;
                     }
                     else if (subNode.Name.Equals("LastModified")) {
                          this.lastModified = Util.Ut.DateParse ( subNode.InnerText );
                     }
                     else if (subNode.Name.Equals("ETag")) {
                          this.etag = subNode.InnerText;
                          this.etag = this.etag.Substring(1, this.etag.Length - 2);
                     }
                     else if (subNode.Name.Equals("Size")) {
                          // long.Parse throws FormatException on non-numeric text, which ends
                          // construction.
                          this.size = long.Parse( subNode.InnerText);
                     }
                     else if (subNode.Name.Equals("Owner")) {
                          this.owner = new Owner(subNode);
                     }
                     else if (subNode.Name.Equals("StorageClass")) {
                          this.storageClass = subNode.InnerText;
                     }
                }
          }
   }
}
