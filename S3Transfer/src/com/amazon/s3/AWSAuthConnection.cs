/*
 * The S3 client of the program. Every call builds one path-style request to the S3 endpoint of
 * the settings (or to the CloudFront host given to the constructor), signs it with Signature
 * Version 2 ("Authorization: AWS id:signature") and reads the reply into one of the Response
 * classes. A reply of 400 or above comes out of GetResponse as a WebException and goes to the
 * caller; before each request is sent, LogRequest describes it for the error reports of
 * AWSExcLog. A reply whose body the client reads itself is closed before it is returned (its
 * status and parsed fields stay readable), because an open reply keeps its connection busy.
 *
 * Uploads keep the file's last write time (UTC) as user metadata, which GetMetadataDate,
 * DownloadFile and DownloadFileInBits give back. Transfers made for an Order report their bytes
 * to TransferStatusInfo and stop with SissleAbortException when the user aborts the work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using AmazonFileSystem;
using BaseFileSystem;
using ExecuteWorkScheduleSpace;
using OptionsSpace;
using RC4Space;
using ThreadMessagesSpace;
using Util;

namespace com.amazon.s3
{
    public class AWSAuthConnection : AWSExcLog
    {
        /// <summary>
        /// The codes every connection signs with; the program copies them from Options.
        /// </summary>
        public static string AwsAccessKeyId = "";
        public static string AwsSecretAccessKey = "";

        /// <summary>
        /// When set, requests follow the redirects S3 answers with (AllowAutoRedirect).
        /// </summary>
        public static bool PossibleRedirects = false;

        /// <summary>
        /// User metadata name under which uploads keep the file's last write time (UTC, round-trip
        /// format), sent as x-amz-meta-lastwritetimeutc.
        /// </summary>
        private const string LastWriteTimeMeta = "lastwritetimeutc";

        private const string CloudFrontVersion = "2008-06-30";
        private const string CloudFrontNamespace = "http://cloudfront.amazonaws.com/doc/2008-06-30/";
        /// <summary>
        /// A distribution's origin is its bucket's S3 domain name, as the CloudFront form shows it.
        /// </summary>
        private const string S3OriginSuffix = ".s3.amazonaws.com";

        /// <summary>
        /// Headers an object keeps that a metadata change may set again.
        /// </summary>
        private static readonly string[] ReplaceableHeaders =
            { "content-type", "cache-control", "content-disposition", "content-encoding", "content-language", "expires" };

        /// <summary>
        /// Headers only a reply carries; a metadata change leaves them out.
        /// </summary>
        private static readonly string[] ReplyOnlyHeaders =
            { "content-length", "content-range", "content-md5", "etag", "last-modified", "date", "server", "connection",
              "keep-alive", "accept-ranges", "transfer-encoding", "vary", "age", "via" };

        private string server;
        private Order order = null;

        // Transfer speed over the last ten blocks.
        private Queue<long> speedTicks = new Queue<long>();
        private Queue<int> speedBytes = new Queue<int>();

        public AWSAuthConnection() : this(Utils.Host)
        {
        }

        /// <summary>
        /// A connection for the transfers of one order: progress goes to TransferStatusInfo and a
        /// user abort stops the transfer.
        /// </summary>
        public AWSAuthConnection(Order order) : this(Utils.Host)
        {
            this.order = order;
        }

        /// <summary>
        /// A connection to another host, e.g. Utils.HostCF for the CloudFront calls.
        /// </summary>
        public AWSAuthConnection(string host)
        {
            this.server = host;
        }

        #region Buckets and listings

        public ListAllMyBucketsResponse listAllMyBuckets(SortedList headers)
        {
            HttpWebRequest request = makeRequest("GET", null, null, null, null, headers, null);
            prepare(request, null);
            ListAllMyBucketsResponse resp = new ListAllMyBucketsResponse();
            try
            {
                resp.getTheResponse(request);
                LogResponse(resp);
            }
            finally
            {
                resp.RespConnectionClose();
            }
            return resp;
        }

        /// <summary>
        /// One page of the keys under prefix. Empty prefix, marker and delimiter and a maxKeys of 0
        /// are left out of the request.
        /// </summary>
        public ListBucketResponse listBucket(string bucket, string prefix, string marker, int maxKeys,
                                             string delimiter, SortedList headers)
        {
            HttpWebRequest request = makeRequest("GET", bucket, null, null,
                                                 listQuery(prefix, marker, maxKeys, delimiter), headers, null);
            prepare(request, null);
            ListBucketResponse resp = new ListBucketResponse();
            try
            {
                resp.getTheResponse(request);
                LogResponse(resp);
            }
            finally
            {
                resp.RespConnectionClose();
            }
            return resp;
        }

        /// <summary>
        /// Like listBucket, but every listed object is also appended to entries as a folder item
        /// of showBucket, the bucket's name in the program; encBucket is the name sent to S3.
        /// </summary>
        public ListS3BucketResponse S3listBucket(string encBucket, string showBucket, string prefix, string marker,
                                                 int maxKeys, string delimiter, SortedList headers, ArrayList entries)
        {
            HttpWebRequest request = makeRequest("GET", encBucket, null, null,
                                                 listQuery(prefix, marker, maxKeys, delimiter), headers, null);
            prepare(request, null);
            ListS3BucketResponse resp = new ListS3BucketResponse();
            try
            {
                resp.GetTheListS3BucketResponse(request, showBucket, entries);
                LogResponse(resp);
            }
            finally
            {
                resp.RespConnectionClose();
            }
            return resp;
        }

        /// <summary>
        /// Creates a bucket; a location other than "US" (e.g. "EU") is sent as its location
        /// constraint. The caller reads Status and closes the reply.
        /// </summary>
        public Response createBucket(string bucket, string location, SortedList headers)
        {
            byte[] body = null;
            if (!string.IsNullOrEmpty(location) && location != "US")
            {
                body = Encoding.UTF8.GetBytes("<CreateBucketConfiguration><LocationConstraint>" +
                    System.Security.SecurityElement.Escape(location) +
                    "</LocationConstraint></CreateBucketConfiguration>");
            }
            HttpWebRequest request = makeRequest("PUT", bucket, null, null, null, headers, null);
            prepare(request, body);
            Response resp = new Response().getAResponse(request);
            LogResponse(resp);
            return resp;
        }

        public Response deleteBucket(string bucket, SortedList headers)
        {
            HttpWebRequest request = makeRequest("DELETE", bucket, null, null, null, headers, null);
            prepare(request, null);
            Response resp = new Response().getAResponse(request);
            LogResponse(resp);
            resp.RespConnectionClose();
            return resp;
        }

        public LocationResponse locationBucket(string bucket, SortedList headers)
        {
            HttpWebRequest request = makeRequest("GET", bucket, null, "location", null, headers, null);
            prepare(request, null);
            LocationResponse resp = new LocationResponse().getTheResponse(request);
            LogResponse(resp);
            return resp;
        }

        #endregion

        #region Objects

        public Response delete(string bucket, string key, SortedList headers)
        {
            HttpWebRequest request = makeRequest("DELETE", bucket, key, null, null, headers, null);
            prepare(request, null);
            Response resp = new Response().getAResponse(request);
            LogResponse(resp);
            resp.RespConnectionClose();
            return resp;
        }

        /// <summary>
        /// The access control policy of a key, or of the bucket when key is empty.
        /// </summary>
        public AclResponse getACL(string bucket, string key, SortedList headers)
        {
            HttpWebRequest request = makeRequest("GET", bucket, key, "acl", null, headers, null);
            prepare(request, null);
            AclResponse resp = new AclResponse();
            try
            {
                resp.getTheResponse(request);
                LogResponse(resp);
            }
            finally
            {
                resp.RespConnectionClose();
            }
            return resp;
        }

        /// <summary>
        /// Writes a policy document, or with an empty one the canned x-amz-acl of headers.
        /// </summary>
        public Response putACL(string bucket, string key, string aclXMLDoc, SortedList headers)
        {
            byte[] body = Encoding.UTF8.GetBytes(aclXMLDoc ?? "");
            HttpWebRequest request = makeRequest("PUT", bucket, key, "acl", null, headers, null);
            prepare(request, body);
            Response resp = new Response().getAResponse(request);
            LogResponse(resp);
            resp.RespConnectionClose();
            return resp;
        }

        /// <summary>
        /// Uploads the file at path as key; with path null it writes the empty folder marker.
        /// The object gets lastWriteUtc as metadata, the canned ACL of p (unless "none"), the
        /// default headers of the options and the content type listed for the key's extension.
        /// </summary>
        public void UploadFile(string bucket, string key, string path, DateTime lastWriteUtc, S3Properties p)
        {
            SortedList headers = new SortedList();
            headers[Utils.METADATA_PREFIX + LastWriteTimeMeta] = toMetaDate(lastWriteUtc);
            if (p != null && !string.IsNullOrEmpty(p.Canned) && p.Canned != "none")
            {
                headers["x-amz-acl"] = p.Canned;
            }
            addHeader(headers, "Cache-Control", Options.CacheControl);
            addHeader(headers, "Content-Disposition", Options.ContentDisposition);
            addHeader(headers, "Content-Encoding", Options.ContentEncoding);
            addHeader(headers, "Content-Language", Options.ContentLanguage);
            addHeader(headers, "Expires", Options.Expires);
            if (!string.IsNullOrEmpty(Options.HdrValue1))
                addHeader(headers, Options.HdrName1, Options.HdrValue1);
            if (!string.IsNullOrEmpty(Options.HdrValue2))
                addHeader(headers, Options.HdrName2, Options.HdrValue2);
            headers["Content-Type"] = contentType(key);

            if (path == null)
            {
                HttpWebRequest markerRequest = makeRequest("PUT", bucket, key, null, null, headers, Options.UploadTimeouts);
                prepare(markerRequest, null);
                Response markerResp = new Response().getAResponse(markerRequest);
                LogResponse(markerResp);
                markerResp.RespConnectionClose();
                return;
            }

            if (Options.Md5HashFileCheck)
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    headers["Content-MD5"] = Convert.ToBase64String(MD5.Create().ComputeHash(fs));
                }
            }

            HttpWebRequest request = makeRequest("PUT", bucket, key, null, null, headers, Options.UploadTimeouts);
            using (FileStream fs = File.OpenRead(path))
            {
                request.ContentLength = fs.Length;
                request.AllowWriteStreamBuffering = false;
                LogRequest = LogThisRequest(request);
                progressStart(fs.Length, 0, path, bucket, key);
                using (Stream rs = request.GetRequestStream())
                {
                    copyStream(fs, rs, Options.UploadBufferSize);
                }
            }
            Response resp = new Response().getAResponse(request);
            LogResponse(resp);
            resp.RespConnectionClose();
        }

        /// <summary>
        /// Downloads key into file and sets date to the last write time kept with the object
        /// (UTC), or to its Last-Modified time when none was kept. A failed download leaves no
        /// partial file behind.
        /// </summary>
        public void DownloadFile(string bucket, string key, string file, ref DateTime date)
        {
            HttpWebRequest request = makeRequest("GET", bucket, key, null, null, null, Options.DownloadNormalTimeouts);
            prepare(request, null);
            GetResponse resp = new GetResponse().getTheResponse(request);
            LogResponse(resp);
            try
            {
                date = metaDate(resp.Connection);
                progressStart(resp.Connection.ContentLength, 0, file, bucket, key);
                using (Stream rs = resp.GetResponseStream())
                using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    copyStream(rs, fs, Options.DownloadBufferSize);
                }
            }
            catch
            {
                Ut.FileDelete(file);
                throw;
            }
            finally
            {
                resp.RespConnectionClose();
            }
        }

        /// <summary>
        /// Downloads key in pieces of Options.SplitSize bytes with ranged GETs. The state lives in
        /// a folder under the working folder's "temp": splits.txt (written by Ut.WriteManager after
        /// every piece: bucket, key, local folder, the object's ETag and the pieces with their
        /// done flags) and the partial file named after the key. With recover true the bucket,
        /// key, file and size arguments are ignored: the state is read back from
        /// Options.SplitsFolder and the pieces not yet done are fetched. Every piece asks for the
        /// ETag of the first one (If-Match), so a changed object is not mixed in. At the end the
        /// file takes the object's kept last write time and the state folder is removed.
        /// </summary>
        public void DownloadFileInBits(string bucket, string key, string file, long size, bool recover)
        {
            ArrayList splits = new ArrayList();
            ReadersDigest rd = new ReadersDigest();
            string folder;
            string localFolder;
            string tag = "";

            if (recover)
            {
                folder = Options.SplitsFolder;
                Ut.ReadManager(folder, out bucket, out key, out localFolder, out tag, splits, rd);
                file = PathBuilder.FormFileFromPath(localFolder, key, PathBuilder.WindowSlash);
                size = (splits.Count > 0) ? ((splitCell)splits[splits.Count - 1]).end : 0;
            }
            else
            {
                folder = Ut.GetFullTempName();
                Directory.CreateDirectory(folder);
                int slash = Math.Max(file.LastIndexOf('\\'), file.LastIndexOf('/'));
                localFolder = (slash >= 0) ? file.Substring(0, slash) : "";
                long piece = (Options.SplitSize > 0) ? Options.SplitSize : size;
                for (long start = 0; start < size; start += piece)
                {
                    splits.Add(new splitCell(start, Math.Min(start + piece, size)));
                }
                Ut.WriteManager(folder, bucket, key, localFolder, tag, splits, rd);
            }

            string temp = PathBuilder.FormFileFromPath(folder, key, PathBuilder.WindowSlash);
            long already = 0;
            foreach (splitCell split in splits)
            {
                if (split.done != 0)
                    already += split.end - split.start;
            }
            progressStart(size, already, file, bucket, key);

            bool haveDate = false;
            DateTime date = DateTime.UtcNow;
            int repeats = Options.Repeats;
            foreach (splitCell split in splits)
            {
                if (split.done != 0)
                    continue;
                while (true)
                {
                    try
                    {
                        SortedList headers = new SortedList();
                        if (!string.IsNullOrEmpty(tag))
                            headers["If-Match"] = tag;
                        HttpWebRequest request = makeRequest("GET", bucket, key, null, null, headers, Options.DownloadSplitTimeouts);
                        request.AddRange(split.start, split.end - 1);
                        prepare(request, null);
                        GetResponse resp = new GetResponse().getTheResponse(request);
                        LogResponse(resp);
                        try
                        {
                            if (string.IsNullOrEmpty(tag))
                                tag = resp.Connection.Headers.Get("ETag") ?? "";
                            date = metaDate(resp.Connection);
                            haveDate = true;
                            using (Stream rs = resp.GetResponseStream())
                            using (FileStream fs = new FileStream(temp, FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                fs.Seek(split.start, SeekOrigin.Begin);
                                copyStream(rs, fs, Options.DownloadBufferSize);
                            }
                        }
                        finally
                        {
                            resp.RespConnectionClose();
                        }
                        break;
                    }
                    catch (WebException wex)
                    {
                        // False means the user chose to skip this file; the state stays for a later
                        // recovery.
                        if (!AWSExcLogProc.HandleRepeatExceptionsForSplits(wex, ref repeats, LogRequest))
                            return;
                    }
                }
                split.done = 1;
                Ut.WriteManager(folder, bucket, key, localFolder, tag, splits, rd);
            }

            if (!haveDate)
            {
                date = headDate(bucket, key);
            }
            // An object of size 0 has no pieces and so no partial file yet.
            using (FileStream fs = new FileStream(temp, FileMode.OpenOrCreate, FileAccess.Write))
            {
            }
            if (File.Exists(file))
                File.Delete(file);
            File.Move(temp, file);
            File.SetLastWriteTimeUtc(file, date);
            Ut.DirectoryDelete(folder, true);
        }

        /// <summary>
        /// The headers of key with the x-amz-meta- prefix taken off the user metadata, e.g.
        /// "Content-Type" and "lastwritetimeutc".
        /// </summary>
        public SortedList GetMetadata(string bucket, string key)
        {
            HttpWebRequest request = makeRequest("HEAD", bucket, key, null, null, null, null);
            prepare(request, null);
            GetResponse resp = new GetResponse();
            try
            {
                resp.getTheResponse(request);
                LogResponse(resp);
            }
            finally
            {
                resp.RespConnectionClose();
            }
            return GetResponse.extractMetadataStripped(resp.Object.Metadata);
        }

        /// <summary>
        /// The last write time (UTC) kept with key, or its Last-Modified time when none was kept.
        /// bucket is the name shown in the program. A missing key throws a WebException (404).
        /// </summary>
        public DateTime GetMetadataDate(string bucket, string key)
        {
            return headDate(Ut.EncodeBucketName(bucket), key);
        }

        /// <summary>
        /// Replaces the headers of key with meta (names as GetMetadata gives them): the content
        /// headers are sent as they are, reply-only headers are dropped and every other name is
        /// sent as user metadata. The object is copied onto itself, and its ACL, which such a copy
        /// would reset, is written back afterwards.
        /// </summary>
        public void ChangeMetaData(string bucket, string key, SortedList<string, string> meta, IBaseFolderItem src)
        {
            SortedList headers = new SortedList();
            foreach (KeyValuePair<string, string> kv in meta)
            {
                string lower = kv.Key.ToLower(CultureInfo.InvariantCulture);
                if (Array.IndexOf(ReplaceableHeaders, lower) >= 0 || lower.StartsWith(Utils.METADATA_PREFIX))
                {
                    headers[kv.Key] = kv.Value;
                }
                else if (Array.IndexOf(ReplyOnlyHeaders, lower) >= 0 || lower.StartsWith("x-amz") ||
                         lower.StartsWith("access-control-"))
                {
                    continue;
                }
                else
                {
                    headers[Utils.METADATA_PREFIX + kv.Key] = kv.Value;
                }
            }
            headers["x-amz-metadata-directive"] = "REPLACE";

            AclResponse acl = getACL(bucket, key, null);
            copyObject(bucket, key, bucket, key, headers);
            putACL(bucket, key, acl.RawBucketXML, null);
        }

        /// <summary>
        /// Copies an object within S3 with its metadata. A failure reported in the body of a 200
        /// reply throws CalvotecException.
        /// </summary>
        public CopyEntry Copy(string srcBucket, string srcKey, string destBucket, string destKey,
                              SortedList headers, IBaseFolderItem src)
        {
            SortedList h = (headers == null) ? new SortedList() : (SortedList)headers.Clone();
            if (!h.ContainsKey("x-amz-metadata-directive"))
                h["x-amz-metadata-directive"] = "COPY";
            return copyObject(srcBucket, srcKey, destBucket, destKey, h);
        }

        /// <summary>
        /// Moves an object in three steps, each marked in done when finished so that a retry with
        /// the same array goes on where the last try stopped: [0] copy, [1] the source's ACL
        /// written on the copy, [2] the source deleted; [3] marks the whole move done.
        /// </summary>
        public void Move(string srcBucket, string srcKey, string destBucket, string destKey,
                         SortedList headers, ref bool[] done, IBaseFolderItem src)
        {
            if (!done[0])
            {
                Copy(srcBucket, srcKey, destBucket, destKey, headers, src);
                done[0] = true;
            }
            if (!done[1])
            {
                AclResponse acl = getACL(srcBucket, srcKey, null);
                putACL(destBucket, destKey, acl.RawBucketXML, null);
                done[1] = true;
            }
            if (!done[2])
            {
                // Moving onto itself must not delete the only copy.
                if (srcBucket != destBucket || srcKey != destKey)
                    delete(srcBucket, srcKey, null);
                done[2] = true;
            }
            done[3] = true;
        }

        /// <summary>
        /// The version file named by the settings VersionBucket and VersionKey, read from the S3
        /// endpoint: lines major, minor, build, revision and the text that follows. When no file
        /// is named, the buffer is empty, which the update check takes as "no newer version"; a
        /// file that cannot be read gives the WebException.
        /// </summary>
        public byte[] UpdateBuffer()
        {
            string bucket = S3Transfer.Properties.Settings.Default.VersionBucket;
            string key = S3Transfer.Properties.Settings.Default.VersionKey;
            if (string.IsNullOrEmpty(bucket) || string.IsNullOrEmpty(key))
                return new byte[0];
            HttpWebRequest request = makeRequest("GET", bucket, key, null, null, null, null);
            prepare(request, null);
            GetResponse resp = new GetResponse().getTheResponse(request);
            LogResponse(resp);
            try
            {
                using (Stream rs = resp.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] buf = new byte[4096];
                    int n;
                    while ((n = rs.Read(buf, 0, buf.Length)) > 0)
                        ms.Write(buf, 0, n);
                    return ms.ToArray();
                }
            }
            finally
            {
                resp.RespConnectionClose();
            }
        }

        #endregion

        #region CloudFront

        // The CloudFront calls sign the Date header alone. A reply of 400 or above is returned as
        // a Response like any other, so the form can read its status; no reply at all gives null.

        public Response CreateDistribution(string origin, DistributionConfig config)
        {
            if (!origin.EndsWith(S3OriginSuffix))
                origin = origin + S3OriginSuffix;
            HttpWebRequest request = makeCFRequest("POST", "distribution", null);
            request.ContentType = "text/xml";
            prepare(request, distributionConfigXml(origin, config));
            return cfResponse(request);
        }

        public Response ListDistribution()
        {
            HttpWebRequest request = makeCFRequest("GET", "distribution", null);
            prepare(request, null);
            return cfResponse(request);
        }

        public Response ListDistributionInfo(string id)
        {
            HttpWebRequest request = makeCFRequest("GET", "distribution/" + Uri.EscapeDataString(id ?? ""), null);
            prepare(request, null);
            return cfResponse(request);
        }

        public Response ListDistributionConfig(string id)
        {
            HttpWebRequest request = makeCFRequest("GET", "distribution/" + Uri.EscapeDataString(id ?? "") + "/config", null);
            prepare(request, null);
            return cfResponse(request);
        }

        /// <summary>
        /// Replaces the configuration of distribution id; etag is the ETag of its last read,
        /// sent as If-Match. origin goes into the configuration as it is.
        /// </summary>
        public Response SetDistributionConfig(string origin, string id, string etag, DistributionConfig config)
        {
            HttpWebRequest request = makeCFRequest("PUT", "distribution/" + Uri.EscapeDataString(id ?? "") + "/config", etag);
            request.ContentType = "text/xml";
            prepare(request, distributionConfigXml(origin, config));
            return cfResponse(request);
        }

        public Response DeleteDistribution(string id, string etag)
        {
            HttpWebRequest request = makeCFRequest("DELETE", "distribution/" + Uri.EscapeDataString(id ?? ""), etag);
            prepare(request, null);
            return cfResponse(request);
        }

        private HttpWebRequest makeCFRequest(string method, string path, string etag)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Utils.Scheme + "://" + this.server + "/" +
                                                                      CloudFrontVersion + "/" + path);
            request.Method = method;
            request.AllowAutoRedirect = PossibleRedirects;
            request.ServicePoint.Expect100Continue = false;
            // A reply the caller reads but never closes keeps its connection; a group of its own
            // per request stops such replies from using up the connections to the host.
            request.ConnectionGroupName = Guid.NewGuid().ToString();
            applyTimeouts(request, null);
            if (!string.IsNullOrEmpty(etag))
                request.Headers["If-Match"] = etag;
            request.Date = DateTime.UtcNow;
            string signature = Utils.encode(AwsSecretAccessKey, request.Headers["Date"], false);
            request.Headers["Authorization"] = "AWS " + AwsAccessKeyId + ":" + signature;
            return request;
        }

        private Response cfResponse(HttpWebRequest request)
        {
            Response resp = new Response();
            try
            {
                resp.getAResponse(request);
            }
            catch (WebException wex)
            {
                if (wex.Response == null)
                    return null;
                resp = new Response(wex.Response);
            }
            LogResponse(resp);
            return resp;
        }

        private static byte[] distributionConfigXml(string origin, DistributionConfig config)
        {
            string callerReference = config.CallerReference;
            if (string.IsNullOrEmpty(callerReference))
                callerReference = DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter w = XmlWriter.Create(ms, settings))
                {
                    w.WriteStartDocument();
                    w.WriteStartElement("DistributionConfig", CloudFrontNamespace);
                    w.WriteElementString("Origin", CloudFrontNamespace, origin);
                    w.WriteElementString("CallerReference", CloudFrontNamespace, callerReference);
                    if (!string.IsNullOrEmpty(config.Cname))
                        w.WriteElementString("CNAME", CloudFrontNamespace, config.Cname);
                    if (!string.IsNullOrEmpty(config.Comment))
                        w.WriteElementString("Comment", CloudFrontNamespace, config.Comment);
                    w.WriteElementString("Enabled", CloudFrontNamespace, config.Enabled ? "true" : "false");
                    w.WriteEndElement();
                    w.WriteEndDocument();
                }
                return ms.ToArray();
            }
        }

        #endregion

        #region Requests

        /// <summary>
        /// Builds and signs a path-style request: "/" for the account, "/bucket/" for a bucket,
        /// "/bucket/key" for an object, then "?subResource" (acl, location) and the query. Header
        /// values of headers are set on the request (Content-Type as its ContentType), and the
        /// signature covers the headers exactly as the request holds them.
        /// </summary>
        private HttpWebRequest makeRequest(string method, string bucket, string key, string subResource,
                                           SortedList query, SortedList headers, Timeouts timeouts)
        {
            string resource = "/";
            if (!string.IsNullOrEmpty(bucket))
            {
                resource += Utils.urlEncodePath(bucket) + "/";
                if (!string.IsNullOrEmpty(key))
                    resource += Utils.urlEncodePath(key);
            }
            string url = Utils.Scheme + "://" + this.server + resource;
            string separator = "?";
            if (subResource != null)
            {
                resource += "?" + subResource;
                url += "?" + subResource;
                separator = "&";
            }
            if (query != null)
            {
                foreach (string name in query.Keys)
                {
                    url += separator + name + "=" + Uri.EscapeDataString((string)query[name]);
                    separator = "&";
                }
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.AllowAutoRedirect = PossibleRedirects;
            request.ServicePoint.Expect100Continue = false;
            applyTimeouts(request, timeouts);
            if (headers != null)
            {
                foreach (string name in headers.Keys)
                {
                    string value = Convert.ToString(headers[name], CultureInfo.InvariantCulture);
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        request.ContentType = value;
                    else
                        request.Headers[name] = value;
                }
            }
            request.Date = DateTime.UtcNow;

            SortedList signed = new SortedList();
            foreach (string name in request.Headers.AllKeys)
            {
                signed[name] = request.Headers[name];
            }
            string canonical = Utils.makeCanonicalString(method, resource, signed, null);
            request.Headers["Authorization"] = "AWS " + AwsAccessKeyId + ":" +
                                               Utils.encode(AwsSecretAccessKey, canonical, false);
            return request;
        }

        /// <summary>
        /// Sets the length of a PUT or POST, logs the request and writes its body.
        /// </summary>
        private void prepare(HttpWebRequest request, byte[] body)
        {
            if (request.Method == "PUT" || request.Method == "POST")
            {
                if (body == null)
                    body = new byte[0];
                request.ContentLength = body.Length;
            }
            LogRequest = LogThisRequest(request);
            if (body != null && body.Length > 0)
            {
                using (Stream rs = request.GetRequestStream())
                {
                    rs.Write(body, 0, body.Length);
                }
            }
        }

        private static SortedList listQuery(string prefix, string marker, int maxKeys, string delimiter)
        {
            SortedList query = new SortedList(StringComparer.Ordinal);
            if (!string.IsNullOrEmpty(prefix))
                query["prefix"] = prefix;
            if (!string.IsNullOrEmpty(marker))
                query["marker"] = marker;
            if (maxKeys > 0)
                query["max-keys"] = maxKeys.ToString(CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(delimiter))
                query["delimiter"] = delimiter;
            return query;
        }

        /// <summary>
        /// A transfer uses its own timeouts (0 keeps the default); other requests wait the
        /// response timeout of the options.
        /// </summary>
        private static void applyTimeouts(HttpWebRequest request, Timeouts timeouts)
        {
            if (timeouts == null)
            {
                if (Options.TheTimeouts != null && Options.TheTimeouts.ResponseTimeout > 0)
                    request.Timeout = Options.TheTimeouts.ResponseTimeout;
                return;
            }
            if (timeouts.TimeOut > 0)
                request.Timeout = timeouts.TimeOut;
            if (timeouts.ReadWriteTimeout > 0)
                request.ReadWriteTimeout = timeouts.ReadWriteTimeout;
        }

        private CopyEntry copyObject(string srcBucket, string srcKey, string destBucket, string destKey, SortedList headers)
        {
            headers["x-amz-copy-source"] = "/" + Utils.urlEncodePath(srcBucket) + "/" + Utils.urlEncodePath(srcKey);
            HttpWebRequest request = makeRequest("PUT", destBucket, destKey, null, null, headers, null);
            prepare(request, null);
            CopyEntry resp = new CopyEntry();
            try
            {
                resp.getTheResponse(request);
                LogResponse(resp);
            }
            finally
            {
                resp.RespConnectionClose();
            }
            if (!resp.StatusCE)
                throw new CalvotecException(5, "Copy Failed: " + resp.ErrorCode + " " + resp.Message);
            return resp;
        }

        private DateTime headDate(string bucket, string key)
        {
            HttpWebRequest request = makeRequest("HEAD", bucket, key, null, null, null, null);
            prepare(request, null);
            Response resp = new Response().getAResponse(request);
            LogResponse(resp);
            try
            {
                return metaDate(resp.Connection);
            }
            finally
            {
                resp.RespConnectionClose();
            }
        }

        private static void addHeader(SortedList headers, string name, string value)
        {
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                headers[name] = value;
        }

        /// <summary>
        /// The content type listed for the extension (with or without its dot) in Ut.ContentTypes,
        /// else application/octet-stream.
        /// </summary>
        private static string contentType(string name)
        {
            string ext = Path.GetExtension(name).ToLower(CultureInfo.InvariantCulture);
            if (ext.Length > 0)
            {
                object type = Ut.ContentTypes[ext];
                if (type == null)
                    type = Ut.ContentTypes[ext.Substring(1)];
                if (type != null && ((string)type).Length > 0)
                    return (string)type;
            }
            return "application/octet-stream";
        }

        private static string toMetaDate(DateTime date)
        {
            if (date.Kind == DateTimeKind.Local)
                date = date.ToUniversalTime();
            else if (date.Kind == DateTimeKind.Unspecified)
                date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
            return date.ToString("o", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The kept last write time of a reply (UTC), else its Last-Modified time in UTC.
        /// </summary>
        private static DateTime metaDate(WebResponse resp)
        {
            string s = resp.Headers.Get(Utils.METADATA_PREFIX + LastWriteTimeMeta);
            DateTime date;
            if (!string.IsNullOrEmpty(s) &&
                DateTime.TryParse(s, CultureInfo.InvariantCulture,
                                  DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date))
            {
                return date;
            }
            return ((HttpWebResponse)resp).LastModified.ToUniversalTime();
        }

        #endregion

        #region Progress and abort

        private void copyStream(Stream from, Stream to, int bufferSize)
        {
            byte[] buf = new byte[(bufferSize > 0) ? bufferSize : 4096];
            int n;
            while ((n = from.Read(buf, 0, buf.Length)) > 0)
            {
                checkAbort();
                to.Write(buf, 0, n);
                progress(n);
            }
        }

        /// <summary>
        /// Throws SissleAbortException once the user has asked the running work to stop.
        /// </summary>
        private void checkAbort()
        {
            if (order != null && order.EventStopIndex != -1 && ExecuteWorkSchedule.EWSEventStopThread.WaitOne(0, false))
            {
                throw new SissleAbortException(2, "User Requested Abort");
            }
        }

        private void progressStart(long total, long done, string local, string bucket, string key)
        {
            if (order == null)
                return;
            lock (TransferStatusInfo.transferStatusLock)
            {
                TransferStatusInfo.File = Path.GetFileName(local.Replace('\\', '/'));
                TransferStatusInfo.RemoteFile = "/" + bucket + "/" + key;
                TransferStatusInfo.TotalFileBytes = total;
                TransferStatusInfo.CurrentFileBytes = done;
            }
        }

        private void progress(int n)
        {
            if (order == null)
                return;
            long now = DateTime.UtcNow.Ticks;
            speedTicks.Enqueue(now);
            speedBytes.Enqueue(n);
            if (speedTicks.Count > 10)
            {
                speedTicks.Dequeue();
                speedBytes.Dequeue();
            }
            long bytes = 0;
            foreach (int b in speedBytes)
                bytes += b;
            double seconds = (now - speedTicks.Peek()) / (double)TimeSpan.TicksPerSecond;
            lock (TransferStatusInfo.transferStatusLock)
            {
                TransferStatusInfo.CurrentFileBytes += n;
                TransferStatusInfo.CurrentTotalBytes += n;
                if (seconds > 0)
                    TransferStatusInfo.TransferSpeedKB = (long)(bytes / 1024.0 / seconds);
            }
        }

        #endregion
    }
}
