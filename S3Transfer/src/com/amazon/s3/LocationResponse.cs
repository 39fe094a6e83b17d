/*
 * Reads a bucket's location constraint from the response body, reporting "US" when the element is
 * empty.
 */
using System;
using System.Net;
using System.Xml;


namespace com.amazon.s3 {
    public class LocationResponse : Response {
        private String location = null;


        public String Location {
            get {
                return this.location;
            }
        }

        public LocationResponse getTheResponse(WebRequest request) {
            this.getAResponse(request);
            this.GetLocationResponse();
            return this;
        }

        public LocationResponse() {}
        /// <summary>
        /// Skips to the first start element and reads it as LocationConstraint; if that element has
        /// another name or the XML is malformed, the XmlException is swallowed and Location keeps
        /// its prior value, null on a fresh object.
        /// </summary>
        public LocationResponse GetLocationResponse()
        {
            try
            {
                XmlTextReader tr = new XmlTextReader(response.GetResponseStream());
                tr.XmlResolver = null;
                do { } while (tr.Read() && !tr.IsStartElement());
                location = tr.ReadElementString("LocationConstraint");
                if (string.IsNullOrEmpty(location))
                    location = "US";  // COMPATIBILITY
            }
            catch (XmlException) { }
            return this; 
        }
    }
}
