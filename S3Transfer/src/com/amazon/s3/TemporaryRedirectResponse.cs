/*
 * Fetches a response and, when its status is 307 Temporary Redirect, takes the Endpoint text from
 * the Error element of the body as Location. Location is cleared first, so any other status or any
 * failure leaves it empty.
 */
using System;

using System.Windows.Forms;
using System.Net;
using System.Xml;
using com.amazon.s3;

namespace com.amazon.s3
{
    public class TemporaryRedirectResponse : Response
    {
        private string location = "";

        public string Location
        {
            get { return this.location; }
        }

        public TemporaryRedirectResponse()
        {
        }

        public TemporaryRedirectResponse GetTheTemporaryRedirectResponse(WebRequest request)
        {
            getAResponse(request);
            GetTemporaryRedirectResponse();
            return this;
        }

        public Response GetTemporaryRedirectResponse()
        {
            try
            {
                location = "";
                // The as-cast yields null for a non-HTTP response; the resulting exception is
                // caught below, leaving Location empty.
                HttpWebResponse lResponse = Connection as HttpWebResponse;
                if (lResponse.StatusCode == HttpStatusCode.TemporaryRedirect)
                {
                    String lString = Utils.slurpInputStream(response.GetResponseStream());
                    // Stream and response are closed only on this 307 path; for other statuses
                    // they are left as the base class returned them.
                    response.GetResponseStream().Close();

                    response.Close();
                    XmlDocument lDoc = new XmlDocument();
                    lDoc.LoadXml(lString);

                    foreach (XmlNode node in lDoc.ChildNodes)
                    {

                        if (node.Name.Equals("Error"))
                        {
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                if (childNode.Name.Equals("Endpoint"))
                                    location = childNode.InnerText;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Every exception, from the cast, the read or the XML parsing, is discarded and
                // the method still returns this.
                ;
            }
            return this;


        }
    }
}
