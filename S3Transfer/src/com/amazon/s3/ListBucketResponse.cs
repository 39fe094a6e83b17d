/*
 * Parses one page of a bucket listing. getTheResponse sends the request and then
 * GetListBucketResponse reads the ListBucketResult element: each Contents element becomes a
 * ListEntry in Entries and each CommonPrefixes element a CommonPrefixEntry in
 * CommonPrefixEntries, both in document order, and IsTruncated with NextMarker tell whether and
 * where the next page starts.
 */
using System;
using System.Collections;
using System.Net;
using System.Xml;

namespace com.amazon.s3
{
    public class ListBucketResponse : Response
    {
        /// <summary>
        /// Both lists are rebuilt on every parse and are empty, not null, for an empty page.
        /// </summary>
        private ArrayList entries = null;
        private ArrayList commonPrefixEntries = null;
        private Boolean isTruncated = false;
        /// <summary>
        /// S3 sends NextMarker only when a delimiter was given; otherwise it stays null and the
        /// caller takes the last key as the next marker.
        /// </summary>
        private String nextMarker = null;

        public ArrayList Entries
        {
            get
            {
                return this.entries;
            }
        }

        public ArrayList CommonPrefixEntries
        {
            get
            {
                return this.commonPrefixEntries;
            }
        }

        public Boolean IsTruncated
        {
            get
            {
                return this.isTruncated;
            }
        }

        public String NextMarker
        {
            get
            {
                return this.nextMarker;
            }
        }

        public ListBucketResponse() { }

        public ListBucketResponse getTheResponse(WebRequest request)
        {
            getAResponse(request);
            GetListBucketResponse();
            return this;
        }

        public ListBucketResponse GetListBucketResponse()
        {
            String streamString = Utils.slurpInputStream(response.GetResponseStream());

            entries = new ArrayList();
            commonPrefixEntries = new ArrayList();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(streamString);

            foreach (XmlNode el in xmlDocument.ChildNodes)
            {
                if (el.Name.Equals("ListBucketResult"))
                {
                    foreach (XmlNode elementNode in el.ChildNodes)
                    {
                        if (elementNode.Name.Equals("Contents"))
                        {
                            entries.Add(new ListEntry(elementNode));
                        }
                        else if (elementNode.Name.Equals("CommonPrefixes"))
                        {
                            commonPrefixEntries.Add(new CommonPrefixEntry(elementNode));
                        }
                        else if (elementNode.Name.Equals("IsTruncated"))
                        {
                            this.isTruncated = bool.Parse(elementNode.InnerText);
                        }
                        else if (elementNode.Name.Equals("NextMarker"))
                        {
                            this.nextMarker = elementNode.InnerText;
                        }
                    }
                }
            }
            return this;
        }
    }
}
