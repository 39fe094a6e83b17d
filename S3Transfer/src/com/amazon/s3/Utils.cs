/*
 * Helpers shared by the S3 client. They read a reply body as text, name the prefix of user
 * metadata headers, give the S3 and CloudFront endpoints from the settings, and build the
 * Signature Version 2 string to sign together with its HMAC-SHA1 signature.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace com.amazon.s3
{
    public static class Utils
    {
        /// <summary>
        /// Headers that carry user metadata start with this text, e.g. "x-amz-meta-author".
        /// </summary>
        public const string METADATA_PREFIX = "x-amz-meta-";

        /// <summary>
        /// Every header starting with this text takes part in the signature.
        /// </summary>
        public const string AMAZON_HEADER_PREFIX = "x-amz-";

        /// <summary>
        /// Reads the rest of the stream as UTF-8 text. The stream is left open, because several
        /// callers close it themselves after reading.
        /// </summary>
        public static string slurpInputStream(Stream stream)
        {
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// The CloudFront host of the settings, followed by ":port" when a port other than 0 is
        /// set, e.g. "cloudfront.amazonaws.com" or "127.0.0.1:5001".
        /// </summary>
        public static string HostCF
        {
            get
            {
                return HostAndPort(S3Transfer.Properties.Settings.Default.CloudFrontHost,
                                   S3Transfer.Properties.Settings.Default.CloudFrontPort);
            }
        }

        /// <summary>
        /// The S3 host of the settings, followed by ":port" when a port other than 0 is set.
        /// </summary>
        public static string Host
        {
            get
            {
                return HostAndPort(S3Transfer.Properties.Settings.Default.S3Host,
                                   S3Transfer.Properties.Settings.Default.S3Port);
            }
        }

        /// <summary>
        /// https when the SSL option is on, otherwise http.
        /// </summary>
        public static string Scheme
        {
            get { return OptionsSpace.Options.SSL ? "https" : "http"; }
        }

        private static string HostAndPort(string host, int port)
        {
            if (port == 0)
                return host;
            return host + ":" + port.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Escapes every segment of a bucket or key path but keeps the slashes between them, e.g.
        /// "my dir/a+b.txt" gives "my%20dir/a%2Bb.txt".
        /// </summary>
        public static string urlEncodePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return "";
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = Uri.EscapeDataString(parts[i]);
            }
            return string.Join("/", parts);
        }

        /// <summary>
        /// Builds the Signature Version 2 string to sign: the verb, Content-MD5, Content-Type and
        /// Date lines (empty when absent), then every x-amz- header as "name:value" with the
        /// name in lower case, sorted by name, and last the resource, e.g. "/bucket/key?acl".
        /// With expires given, its value stands in the Date line (query-string signing); with an
        /// x-amz-date header the Date line stays empty.
        /// </summary>
        public static string makeCanonicalString(string verb, string resource, SortedList headers, string expires)
        {
            SortedList interesting = new SortedList(StringComparer.Ordinal);
            if (headers != null)
            {
                foreach (string key in headers.Keys)
                {
                    string lk = key.ToLower(CultureInfo.InvariantCulture).Trim();
                    if (lk == "content-type" || lk == "content-md5" || lk == "date" ||
                        lk.StartsWith(AMAZON_HEADER_PREFIX))
                    {
                        interesting[lk] = Convert.ToString(headers[key], CultureInfo.InvariantCulture).Trim();
                    }
                }
            }
            if (interesting.ContainsKey("x-amz-date"))
                interesting["date"] = "";
            if (expires != null)
                interesting["date"] = expires;
            if (!interesting.ContainsKey("content-type"))
                interesting["content-type"] = "";
            if (!interesting.ContainsKey("content-md5"))
                interesting["content-md5"] = "";

            StringBuilder buf = new StringBuilder();
            buf.Append(verb).Append("\n");
            // Ordinal order puts content-md5, content-type and date first, then the x-amz- headers.
            foreach (string key in interesting.Keys)
            {
                if (key.StartsWith(AMAZON_HEADER_PREFIX))
                {
                    buf.Append(key).Append(":").Append((string)interesting[key]);
                }
                else
                {
                    buf.Append((string)interesting[key]);
                }
                buf.Append("\n");
            }
            buf.Append(resource);
            return buf.ToString();
        }

        /// <summary>
        /// Base64 of the HMAC-SHA1 of canonicalString keyed with the secret; with urlencode the
        /// result is escaped for a query string.
        /// </summary>
        public static string encode(string awsSecretAccessKey, string canonicalString, bool urlencode)
        {
            HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(awsSecretAccessKey ?? ""));
            string b64 = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(canonicalString)));
            if (urlencode)
                return Uri.EscapeDataString(b64);
            return b64;
        }
    }
}
