using System.Net;
using com.amazon.s3;

namespace AmazonFileSystem
{
    public class S3ExcLog
    {
        // must take steps to prevent high contention situations where the AWS connection 
        // beings overloaded and sending retrys.
        public static bool HandleRepeatExceptions(WebException ex, ref int RepeatCount)
        {
           return (AWSExcLogProc.HandleRepeatExceptions(ex, ref RepeatCount, ""));
        }

        public static string LogHandleWebException(WebException ex, string LogRequest)
        {
            return (AWSExcLogProc.LogHandleWebException(ex, LogRequest));
        }

        public static bool HandleRepeatExceptions(ref int RepeatCount)
        {
            return (AWSExcLogProc.HandleRepeatExceptions(ref RepeatCount));
        }

    }
}
