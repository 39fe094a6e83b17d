/*
 * Makes signed web links to S3 objects: a path-style URL on the S3 endpoint of the settings that
 * carries AWSAccessKeyId, Expires and the Signature Version 2 signature in its query string, so
 * a browser can fetch the object without the keys until the link expires.
 */
using System;
using System.Collections;
using System.Globalization;
using Util;

namespace com.amazon.s3
{
    public class QueryStringAuthGenerator
    {
        private string awsAccessKeyId;
        private string awsSecretAccessKey;
        private bool isSecure;
        /// <summary>
        /// Lifetime of a link in milliseconds, counted from the moment get is called.
        /// </summary>
        private long expiresIn = 60 * 1000;

        public long ExpiresIn
        {
            get { return this.expiresIn; }
            set { this.expiresIn = value; }
        }

        /// <summary>
        /// isSecure picks https links, otherwise http.
        /// </summary>
        public QueryStringAuthGenerator(string awsAccessKeyId, string awsSecretAccessKey, bool isSecure)
        {
            this.awsAccessKeyId = awsAccessKeyId;
            this.awsSecretAccessKey = awsSecretAccessKey;
            this.isSecure = isSecure;
        }

        /// <summary>
        /// The signed GET link for bucket (the name shown in the program) and key. x-amz-
        /// headers given take part in the signature, so whoever follows the link must send
        /// them too.
        /// </summary>
        public string get(string bucket, string key, SortedList headers)
        {
            string resource = "/" + Utils.urlEncodePath(Ut.EncodeBucketName(bucket)) + "/" + Utils.urlEncodePath(key);
            long expires = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds
                           + this.expiresIn / 1000;
            string sExpires = expires.ToString(CultureInfo.InvariantCulture);
            string canonical = Utils.makeCanonicalString("GET", resource, headers, sExpires);
            string signature = Utils.encode(this.awsSecretAccessKey, canonical, true);

            return (this.isSecure ? "https" : "http") + "://" + Utils.Host + resource +
                   "?AWSAccessKeyId=" + Uri.EscapeDataString(this.awsAccessKeyId ?? "") +
                   "&Expires=" + sExpires +
                   "&Signature=" + signature;
        }
    }
}
