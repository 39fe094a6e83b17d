/*
 * Supplies "/$/" as the root path of the S3 file system, the same marker BucketAndKeyName parses.
 * RootObject always throws.
 */
using System;
using System.Web;
using com.amazon.s3;
using BaseFileSystem;

namespace AmazonFileSystem

{
    public class S3Root : IBaseRoot
    {
        private string root = "/$/";

        public string RootName
        {
            get { return root; }
        }

        public object RootObject
        {
            get 
            {
                 throw new CalvotecException(CalvotecError.S3RootNameObject, "S3 RootName Object Called");
            }
        }
    }
}
