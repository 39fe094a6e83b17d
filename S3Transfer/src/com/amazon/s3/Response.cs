/*
 * Base of every reply of the S3 client. It holds the web response of one request and reads its
 * status and the request ids S3 sends back. A reply of 400 or above never gets here, because
 * GetResponse throws it as a WebException; only the CloudFront calls turn such a reply into a
 * Response through the internal constructor, so that their callers can read its status.
 */
using System;
using System.Net;

namespace com.amazon.s3
{
    public class Response
    {
        /// <summary>
        /// The reply of the request; subclasses read their body from it.
        /// </summary>
        protected WebResponse response = null;

        public Response()
        {
        }

        internal Response(WebResponse response)
        {
            this.response = response;
        }

        /// <summary>
        /// Sends the request and keeps its reply; a WebException from GetResponse goes to the
        /// caller.
        /// </summary>
        public Response getAResponse(WebRequest request)
        {
            this.response = request.GetResponse();
            return this;
        }

        public WebResponse Connection
        {
            get { return this.response; }
        }

        public HttpWebResponse HttpWebResponse
        {
            get { return this.response as HttpWebResponse; }
        }

        public HttpStatusCode Status
        {
            get { return this.HttpWebResponse.StatusCode; }
        }

        public string StatusDescription
        {
            get { return this.HttpWebResponse.StatusDescription; }
        }

        public string RequestId
        {
            get { return this.response.Headers.Get("x-amz-request-id"); }
        }

        public string Id2
        {
            get { return this.response.Headers.Get("x-amz-id-2"); }
        }

        /// <summary>
        /// Closes the reply and frees its connection; calling it again does nothing.
        /// </summary>
        public void RespConnectionClose()
        {
            if (this.response != null)
            {
                this.response.Close();
            }
        }
    }
}
