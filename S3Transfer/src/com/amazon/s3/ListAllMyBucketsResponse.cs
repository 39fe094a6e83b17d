/*
 * Parses the list of the account's buckets: every Bucket element under
 * ListAllMyBucketsResult/Buckets becomes a Bucket in Buckets, in document order.
 */
using System;
using System.Collections;
using System.Net;
using System.Xml;

namespace com.amazon.s3
{
    public class ListAllMyBucketsResponse : Response
    {
        /// <summary>
        /// Rebuilt on every parse; empty, not null, when the account has no bucket.
        /// </summary>
        private ArrayList buckets = null;

        public ArrayList Buckets
        {
            get
            {
                return this.buckets;
            }
        }

        public ListAllMyBucketsResponse() { }

        public ListAllMyBucketsResponse getTheResponse(WebRequest request)
        {
            getAResponse(request);
            GetListAllMyBucketsResponse();
            return this;
        }

        public ListAllMyBucketsResponse GetListAllMyBucketsResponse()
        {
            String streamString = Utils.slurpInputStream(response.GetResponseStream());

            buckets = new ArrayList();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(streamString);

            foreach (XmlNode el in xmlDocument.ChildNodes)
            {
                if (el.Name.Equals("ListAllMyBucketsResult"))
                {
                    foreach (XmlNode node in el.ChildNodes)
                    {
                        if (node.Name.Equals("Buckets"))
                        {
                            foreach (XmlNode bucketNode in node.ChildNodes)
                            {
                                if (bucketNode.Name.Equals("Bucket"))
                                {
                                    buckets.Add(new Bucket(bucketNode));
                                }
                            }
                        }
                    }
                }
            }
            return this;
        }
    }
}
