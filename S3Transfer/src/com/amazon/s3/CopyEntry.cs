/*
 * Reads the XML body of a copy request's response into properties. getTheResponse first lets the
 * base class fetch the response, then GetCopyEntry parses it; that order matters because
 * GetCopyEntry reads the inherited response stream. A CopyObjectResult element sets StatusCE to
 * true and fills the date and ETag, while an Error element sets it to false and fills the four
 * error fields.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Xml;
using com.amazon.s3;


namespace com.amazon.s3
{
    // inherits from Response
    public class CopyEntry : Response
    {
        private DateTime lastModified;
        private String etag;
        private string errorCode;
        private string message;
        private string requestID;
        private string hostID;
        private bool statusCE;
      
        public DateTime LastModified { get { return this.lastModified; } }
        public String ETag { get { return this.etag; } }
        public string ErrorCode { get { return this.errorCode; } }
        public string Message { get { return this.message; } }
        public string RequestID { get { return this.requestID; } }
        public string HostID { get { return this.hostID; } }
        public bool StatusCE { get { return this.statusCE; } }                   

        public CopyEntry getTheResponse(WebRequest request)
        {
            getAResponse(request);

            GetCopyEntry();
            return this;
        }

        public CopyEntry GetCopyEntry()
        {
            // The body is loaded whole; LoadXml throws XmlException if it is not well-formed XML.
            String lString = Utils.slurpInputStream(response.GetResponseStream());

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(lString);

            // Only the document's direct children are checked, so the root element decides the
            // outcome; if neither name matches, StatusCE keeps its previous value and the other
            // properties stay unset.
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.Name.Equals("CopyObjectResult"))
                {
                    statusCE = true;
                    CopyEntryInternal(node); 
                }
                else if (node.Name.Equals("Error"))
                {
                    statusCE = false;
                    CopyEntryError(node);
                }
            }
            return this;
        }


        public void CopyEntryInternal(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name.Equals("LastModified"))
                {
                    lastModified = Util.Ut.DateParse(childNode.InnerText);
                  
                   
                }
                else if (childNode.Name.Equals("ETag"))
                {
                    etag = childNode.InnerText;
                    // When longer than four characters, drops the first and last one: the
                    // six-character text "abcd" with its surrounding quotes becomes abcd; values
                    // of four or fewer characters are kept as they are.
                    if (etag.Length > 4)
                        etag = etag.Substring(1, etag.Length - 2);
                    
                    
                }

             }
        }

        /// <summary>
        /// Any of the four fields whose element is absent stays null.
        /// </summary>
        public void CopyEntryError(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name.Equals("Code"))
                {
                    errorCode = childNode.InnerText;
                }
                else if (childNode.Name.Equals("Message"))
                {
                    message = childNode.InnerText;
                }
                else if (childNode.Name.Equals("RequestId"))
                {
                    requestID = childNode.InnerText;
                }
                else if (childNode.Name.Equals("HostId"))
                {
                    hostID = childNode.InnerText;
                }
            }
        }

    }

}
