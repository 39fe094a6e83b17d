/*
 * Parses an XML bucket listing from a web response into list entries, paging fields and items for
 * the caller. GetTheListS3BucketResponse first calls getAResponse and then
 * GetListS3BucketResponse, which reads the inherited response stream as text, walks the
 * ListBucketResult element and fills this object's fields. Each Contents element yields two
 * objects: a ListEntry kept in Entries and an S3ListEntry item appended to the caller's list.
 */
using S3Transfer;
using System;
using System.Net;
using System.Collections;
using System.Xml;


namespace com.amazon.s3 {
    public class ListS3BucketResponse : Response {
        /// <summary>
        /// Rebuilt on every parse; holds one ListEntry per Contents element, in document order.
        /// </summary>
        private ArrayList entries = null;
        private String prefix    = null;
        private String marker    = null;
        /// <summary>
        /// Together with NextMarker, tells the caller whether more pages remain; these fields are
        /// not reset between parses, so a value missing from a later response keeps the earlier
        /// one.
        /// </summary>
        private Boolean isTruncated   = false;
        private String nextMarker     = null;

        public ArrayList Entries { 
            get {
                return this.entries;
            }
        }

        public String Prefix {
            get {
                return this.prefix;
            }
        }

        public String Marker {
            get {
                return this.marker ;
            }
        }
        
        public Boolean IsTruncated {
            get {
                return this.isTruncated;
            }
        }
        
        
        public String NextMarker {
            get {
                return this.nextMarker;
            }
        }
        
        public  ListS3BucketResponse() {}

               public ListS3BucketResponse GetTheListS3BucketResponse(WebRequest request,
           String bucket, ArrayList ents)
           {
                        getAResponse(request);
                        this.GetListS3BucketResponse (bucket, ents);

                        return this;
           }

        /// <summary>
        /// ents belongs to the caller and is only appended to, never cleared, so calling this once
        /// per page collects every page's items in one list.
        /// </summary>
        public ListS3BucketResponse GetListS3BucketResponse(String bucket, ArrayList ents)
           {
                String streamString = Utils.slurpInputStream(response.GetResponseStream());
             

                entries = new ArrayList();
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, external resources named in the document are not fetched while
                // loading.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(streamString);

                foreach (XmlNode el in xmlDocument.ChildNodes) {
                    if (el.Name.Equals("ListBucketResult")) { 

                     foreach (XmlNode elementNode in el.ChildNodes) {

                         if (elementNode.Name.Equals("Contents")) {
                                // Receives the prefix read so far; on a fresh object it is null
                                // until a Prefix element has appeared before this Contents
                                // element.
                                S3ListEntry listEntry = new S3ListEntry(bucket, prefix, elementNode);

                          // Cache every entry that is not a prefix
                                   if ( !listEntry.IsPrefix )
                                       Cache.CacheItems.AddItemToCache( listEntry.Item);

                                // Add the raw the ListEntry 
                                entries.Add(new ListEntry(elementNode));
                           
                                ents.Add(listEntry.Item);
                         }
                         else if ( elementNode.Name.Equals("Prefix")) {
                              this.prefix = elementNode.InnerText;
                              
                         } else if (elementNode.Name.Equals("Marker")) {
                              this.marker  = elementNode.InnerText;
                        }
                         else if (elementNode.Name.Equals("IsTruncated")) {
                              // bool.Parse accepts "true" or "false" in any letter case and throws
                              // FormatException for any other text.
                              this.isTruncated  = bool.Parse( elementNode.InnerText);
                        }
                        else if (elementNode.Name.Equals("NextMarker")) {
                              this.nextMarker  = elementNode.InnerText;
                        }
                     }           // foreach
                   }
                }            // foreach
         return this;
      }
    }

}
