/*
 * Builds text reports of failed Amazon S3 web requests and responses, shows them to the user, and
 * decides whether an operation should be retried. A caller catching a WebException passes it with
 * a request description from LogThisRequest to one of the HandleRepeatExceptions methods. These
 * methods combine the message, the request text, the response headers and body, then ask the user
 * whether to go on. HandleRepeatExceptionsCommon counts down the caller's retry counter and sleeps
 * before each allowed retry. AWSExcLog keeps the ids and response text of the latest Response for
 * later reporting.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Threading;

namespace com.amazon.s3
{
    /// <summary>
    /// Handle errors from Amazon Responses
    /// </summary>
    public class AWSExcLogProc
    {

        /// <summary>
        /// Describe a request for error reports.
        /// </summary>
        /// <param name="wreq">The request to describe.</param>
        /// <returns>The request details as text.</returns>
        public static string LogThisRequest(WebRequest wreq)
        {
            // A null or non-HTTP request fails this cast and leaves the result empty.
            HttpWebRequest request = wreq as HttpWebRequest;
            StringBuilder sb = new StringBuilder();
            // Any property read that throws ends the report early; the text built so far is still
            // returned.
            try
            {
                if (request != null)
                {
                    sb.Append("Request");
                    sb.Append("\nMethod: ");
                    sb.Append(request.Method);
                    sb.Append("\nRequestUri: ");
                    sb.Append(request.RequestUri);
                    sb.Append("\nSendChunked: ");
                    sb.Append(request.SendChunked);
                    sb.Append("\nAllowWriteStreamBuffering: ");
                    sb.Append(request.AllowWriteStreamBuffering);
                    sb.Append("\nAllowAutoRedirect : ");
                    sb.Append(request.AllowAutoRedirect);
                    sb.Append("\nContentType: ");
                    sb.Append(request.ContentType);
                    sb.Append("\nKeepAlive: ");
                    sb.Append(request.KeepAlive);
                    sb.Append("\nTimeout: ");
                    sb.Append(request.Timeout);
                    sb.Append("\nReadWriteTimeout: ");
                    sb.Append(request.ReadWriteTimeout);
                    sb.Append("\nContentLength: ");
                    sb.Append(request.ContentLength);


                    if (request.Headers != null)
                    {
                        // Only the copy-source header is reported, since it names the source
                        // object of a server-side copy.
                        if (request.Headers["x-amz-copy-source"] != null)
                        {
                            sb.Append("\nx-amz-copy-source: ");
                            sb.Append(request.Headers["x-amz-copy-source"]);

                        }
                    }

                }
            }
            catch
            {

            }
            return sb.ToString();
        }

        public static string LogThisResponse(WebResponse wresp)
        {
            // The leading blank lines separate this block from request text that callers place
            // before it.
            HttpWebResponse resp = wresp as HttpWebResponse;
            StringBuilder sb = new StringBuilder();
            try
            {
                if (resp != null)
                {
                    sb.Append("\n\nResponse");
                    sb.Append("\nStatusCode: ");
                    sb.Append(resp.StatusCode);
                    sb.Append("\nStatusDescription: ");
                    sb.Append(resp.StatusDescription);
                    sb.Append("\nMethod: ");
                    sb.Append(resp.Method);
                    sb.Append("\nContentType: ");
                    sb.Append(resp.ContentType);
                    sb.Append("\nContentLength: ");
                    sb.Append(resp.ContentLength);

                    sb.Append("\nProtocolVersion: ");
                    sb.Append(resp.ProtocolVersion);

                    sb.Append("\nResponseUri: ");
                    sb.Append(resp.ResponseUri);

                    sb.Append("\nServer: ");
                    sb.Append(resp.Server);

                    sb.Append("\nRequest-Id: ");
                    // These two Amazon ids identify the request on the server side; either is
                    // empty in the text if the header is absent.
                    sb.Append(resp.Headers.Get("x-amz-request-id"));

                    sb.Append("\nId-2: ");
                    sb.Append(resp.Headers.Get("x-amz-id-2"));
                }
                else
                {
                    sb.Append("\n\nNo Response Found");
                }

            }
            catch
            {
            }
            return sb.ToString();
        }

        public static void CatchExt(Exception ex)
        {
            // Every branch throws, so this method never returns normally. Both custom exception
            // types and WebException are rethrown unchanged, while IOException and all other types
            // are wrapped in a CalvotecException with code 5.
            if (ex is SissleAbortException)
            {
                throw (ex);
            }
            else if (ex is CalvotecException)
            {
                throw (ex);
            }
            else if (ex is IOException)
            {
                throw new CalvotecException(5, ex.Message);
           
            }
            else if (ex is WebException)
            {
                throw ex;
            }
            else
            {
                throw new CalvotecException(5, ex.Message);
            }

        }
        
        private static void GetRespError(HttpWebResponse resp, StringBuilder sb)
        {
            try
            {
                // Reading the body consumes the stream, so it can only be done once per response.
                if ((resp != null) && (resp.GetResponseStream() != null))
                {
                    String s = Utils.slurpInputStream(resp.GetResponseStream());
                    if (!string.IsNullOrEmpty(s))
                    {

                        sb.Append("\n More Reponse Info. \n");
                        sb.Append(s);
                    }
                    resp.GetResponseStream().Close();
                    resp.Close();

                }

            }
            catch
            {

            }
            finally
            {
                if (resp != null) resp.Close();   // also when the body could not be read
            }
        }

        /// <summary>
        /// The response is logged before GetRespError, because GetRespError closes it. If the
        /// exception carries no response, the text ends with "No Response Found" and no body is
        /// added.
        /// </summary>
        public static string LogHandleWebException(WebException ex, string LogRequest)
        {
            HttpWebResponse resp = ex.Response as HttpWebResponse;
            StringBuilder sb = new StringBuilder();
            sb.Append("\nException Error Message; ");

            sb.Append(ex.Message + "\n");
            sb.Append(LogRequest);
            sb.Append(LogThisResponse(resp));

            GetRespError(resp, sb);



            return sb.ToString();
        }

        /// <summary>
        /// Function to routinely begin for network exceptions in our program
        /// </summary>
        public static bool HandleRepeatExceptions(WebException ex, ref int RepeatCount, string LogRequest)
        {
            // OK means retry, which passes more as true. HandleRepeatExceptionsCommon then always
            // returns true after its pause. Cancel still allows retries until the counter falls
            // below zero, after which the original exception is rethrown.
            string log = LogHandleWebException(ex, LogRequest);

            Boolean retry = Util.MyMessageBox.Show(log, "Amazon S3 Network Error", MessageBoxButtons.OKCancel) == DialogResult.OK;

            if (HandleRepeatExceptionsCommon(ref RepeatCount, retry))
            {
                return true;
            }
            else
                throw (ex);
        }

        public static bool HandleRepeatExceptionsForSplits(WebException ex, ref int RepeatCount, string logARequest)
        {
            string log = LogHandleWebException(ex, logARequest);

            // Here Cancel on the first dialog leads, once retries run out, to a second three-way
            // dialog instead of a plain rethrow.
            Boolean retry = System.Windows.Forms.MessageBox.Show(log + "\n\n Press Cancel To Initiate Recovery Process", "Amazon S3 Network Error", MessageBoxButtons.OKCancel) == DialogResult.OK;

            if (HandleRepeatExceptionsCommon(ref RepeatCount, retry))
            {
                return true;
            }
            else
            {
                String msg = "Failure: Has occurred in split mode. Your optional number of retries have been tried and failed\r\nYou now have the following possibilities:\r\n1. Yes to abandon all data so far retrieved and restart downloading file from scratch.\r\n2. No  to abandon all data so far retrieved and start downloading the next file.\r\n3. Cancel to start Recovery process. The first stage is to abandon all current processes.\r\n   Then you can select Options / Recovery \r\n\r\nYes to Abandon,    No to Skip,   Cancel to abort and allow Recovery process.";
                System.Windows.Forms.DialogResult response = System.Windows.Forms.MessageBox.Show(msg, "Amazon S3 Recovery Procedure", MessageBoxButtons.YesNoCancel);
                switch (response)
                {
                    case DialogResult.Yes:
                        // Yes sets the counter to 1 and then still reaches the rethrow below,
                        // leaving the caller's counter at 1.
                        RepeatCount = 1;
                        break;
                    case DialogResult.No:
                        // No returns false without throwing, so the caller moves on to the next
                        // file.
                        return false;
                    case DialogResult.Cancel:
                        // Aborting raises ThreadAbortException in the current thread, so the
                        // rethrow below is not reached on this path.
                        Thread.CurrentThread.Abort();
                        break;
                }


                throw (ex);
            }



        }


        /// <summary>
        /// Function to handle repeats on situations whee network failure did not occur
        /// </summary>
        public static bool HandleRepeatExceptions(ref int RepeatCount)
        {
            // With more fixed at false, this returns false as soon as the decremented counter
            // drops below zero.
            return HandleRepeatExceptionsCommon(ref RepeatCount, false);
        }

        public static bool HandleRepeatExceptionsCommon(ref int RepeatCount, bool more)
        {
            /*
             * We are using more to offer an option that most probably we can abort
            */
            int timeout;
            // The counter is passed by reference, so each call uses up one attempt for the caller.
            // For example, a count of 0 becomes -1 here.
            RepeatCount--;
            if ((RepeatCount < 0) && (!more))
                return false;


            // The delay grows with the square of attempts already made. With Repeats 5,
            // RepeatTimeout 1000 and a counter now at 3, the wait is (5-3)*(5-3)*1000 = 4000 ms.
            // The wait is capped at 180000 ms.
            if (RepeatCount > 0)
            {

                timeout = ((OptionsSpace.Options.Repeats - RepeatCount) * (OptionsSpace.Options.Repeats - RepeatCount)) * OptionsSpace.Options.RepeatTimeout;
                if (timeout > 180000)
                    timeout = 180000; //three minutes
            }
            else
            {
                // This covers a counter of 0, or below 0 when more is true. These last attempts
                // always wait a fixed 10000 ms.
                timeout = 10000;
            }

            Thread.Sleep(timeout);
            return true;
        }

    }

    /// <summary>
    /// Holds diagnostic details of the most recent response so they can be reported after the call
    /// has returned.
    /// </summary>
    public class AWSExcLog : AWSExcLogProc
    {
        private String requestId;
        private String id2;
        private String logARequest;
        private String logAResponse;

        public String Id2
        {
            get { return id2; }
            set { id2 = value; }
        }

        public String RequestId
        {
            get { return requestId; }
            set { requestId = value; }
        }
        public String LogRequest
        {
            get { return logARequest; }
            set { logARequest = value; }
        }
        public String LogAResponse
        {
            get { return logAResponse; }
            set { logAResponse = value; }
        }
       
        /// <summary>
        /// Clears all four values to empty strings rather than null, so reports built from them
        /// never read null.
        /// </summary>
        public void Init()
        {
            id2 = "";
            requestId = "";
            logARequest = "";
            logAResponse = "";
        }

        /// <summary>
        /// Returns the same Response unchanged, so a call can be wrapped around a response
        /// expression. Its Connection is passed to LogThisResponse, which requires it to be a
        /// WebResponse.
        /// </summary>
        public Response LogResponse(Response resp)
        {
            RequestId = resp.RequestId;
            Id2 = resp.Id2;
            LogAResponse = AWSExcLogProc.LogThisResponse(resp.Connection);
            
            return resp;

        }

    }
}
