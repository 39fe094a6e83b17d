/*
 * Error numbers that CalvotecException carries for faults found inside the program itself.
 */
namespace com.amazon.s3
{
    public static class CalvotecError
    {
        /// <summary>
        /// The S3 root has no object behind it; asking for one is a program fault.
        /// </summary>
        public const int S3RootNameObject = 4001;
    }
}
