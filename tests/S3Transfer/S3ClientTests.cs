using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BaseFileSystem;
using com.amazon.s3;
using Mono.Data.Sqlite;
using S3Transfer.Forms;
using Tests.Common;
using Xunit;
using Settings = global::S3Transfer.Properties.Settings;

namespace Tests.S3Transfer
{
    /// <summary>The S3 client against moto_server and the form's work that rests on it.</summary>
    public class S3ClientTests
    {
        static string NewBucket() => "client-" + Guid.NewGuid().ToString("N").Substring(0, 12);

        static void Point(int port) { Settings.Default.S3Host = "127.0.0.1"; Settings.Default.S3Port = port; }

        static void Put(string bucket, string key, string text)
        {
            string f = Path.GetTempFileName();
            File.WriteAllText(f, text);
            new AWSAuthConnection().UploadFile(bucket, key, f, new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc), null);
        }

        static List<string> Names(AmazonS3Transfer form) => (form.S3RemoteFileSystem.ArrFolderItems ?? new ArrayList()).Cast<IBaseFolderItem>().Select(i => i.Name).ToList();

        static void WaitList(AmazonS3Transfer form, Func<List<string>, bool> ok)
        {
            try { Sissle.WaitFor(() => !form.S3RemoteFileSystem.DisableControl && ok(Names(form))); }
            catch (TimeoutException) { throw new TimeoutException(form.S3RemoteFileSystem.CurrentDir + " " + form.S3RemoteFileSystem.DisableControl + ": " + string.Join(",", Names(form))); }
        }

        static void Select(AmazonS3Transfer form, string name)
        {
            var lv = form.S3RemoteFileSystem;
            lv.SelectedIndices.Clear();
            lv.SelectedIndices.Add(Names(form).IndexOf(name));
        }

        /// <summary>Selects the item and double-clicks it, as a user enters a bucket or folder.</summary>
        static void Enter(AmazonS3Transfer form, string name)
        {
            Select(form, name);
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.S3RemoteFileSystem, new object[] { EventArgs.Empty });
        }

        static string Status(AmazonS3Transfer form) => Sissle.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text;

        static string Fetch(string url) { using (var w = new WebClient()) return w.DownloadString(url); }

        // ---- the client's rules ----

        [Fact]
        public void SignatureV2CoversXAmzHeadersAndTheSubResource()
        {
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            Point(((IPEndPoint)l.LocalEndpoint).Port);
            AWSAuthConnection.AwsAccessKeyId = "AKID"; AWSAuthConnection.AwsSecretAccessKey = "secret";
            string head = null;
            var server = new System.Threading.Thread(() =>
            {
                using (var c = l.AcceptTcpClient())
                {
                    var s = c.GetStream(); var buf = new byte[8192]; var sb = new StringBuilder();
                    while (!sb.ToString().Contains("\r\n\r\n")) sb.Append(Encoding.ASCII.GetString(buf, 0, s.Read(buf, 0, buf.Length)));
                    head = sb.ToString();
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    s.Write(reply, 0, reply.Length);
                }
            });
            server.Start();
            new AWSAuthConnection().putACL("buck", "dir/a b.txt", "", new SortedList { { "x-amz-acl", "public-read" }, { "X-Amz-Meta-Zed", "1" } });
            server.Join(); l.Stop();
            var h = head.Split(new[] { "\r\n" }, StringSplitOptions.None).Skip(1).Where(x => x.Contains(":"))
                        .ToDictionary(x => x.Substring(0, x.IndexOf(':')).ToLowerInvariant(), x => x.Substring(x.IndexOf(':') + 1).Trim());
            Assert.StartsWith("PUT /buck/dir/a%20b.txt?acl ", head);
            string toSign = "PUT\n\n\n" + h["date"] + "\nx-amz-acl:public-read\nx-amz-meta-zed:1\n/buck/dir/a%20b.txt?acl";
            string sig = Convert.ToBase64String(new HMACSHA1(Encoding.UTF8.GetBytes("secret")).ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            Assert.Equal("AWS AKID:" + sig, h["authorization"]);
        }

        [Fact]
        public void ListingPagesWithPrefixDelimiterAndMarker_ErrorsAreWebExceptions_DatesRoundTrip()
        {
            Point(Sissle.S3Port);
            var c = new AWSAuthConnection();
            string b = NewBucket();
            c.createBucket(b, "US", null).RespConnectionClose();
            foreach (var k in new[] { "a/1", "a/2", "a/3", "a/sub/x", "b/1" }) Put(b, k, k);

            var p1 = c.listBucket(b, "a/", null, 2, "/", null);
            Assert.True(p1.IsTruncated);
            Assert.Equal(new[] { "a/1", "a/2" }, p1.Entries.Cast<ListEntry>().Select(e => e.Key));
            var p2 = c.listBucket(b, "a/", p1.NextMarker, 2, "/", null);
            Assert.False(p2.IsTruncated);
            Assert.Equal(new[] { "a/3" }, p2.Entries.Cast<ListEntry>().Select(e => e.Key));
            Assert.Contains("a/sub/", p2.CommonPrefixEntries.Cast<CommonPrefixEntry>().Select(e => e.Prefix));

            var ex = Assert.Throws<WebException>(() => c.GetMetadataDate(b, "missing"));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)ex.Response).StatusCode);

            var when = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            Assert.Equal(when, c.GetMetadataDate(b, "a/1"));
            DateTime got = DateTime.MinValue;
            string f = Path.GetTempFileName();
            c.DownloadFile(b, "a/1", f, ref got);
            Assert.Equal(when, got);
            Assert.Equal("a/1", File.ReadAllText(f));
        }

        // ---- options: test the codes ----

        [Fact]
        public void TestTheCodesSucceedsAgainstTheServerAndFailsOnAClosedPort() => Sissle.Run(typeof(S3ClientTests), nameof(TestCodes), withS3: true);

        static void TestCodes() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            int closed = Sissle.FreePort();
            WaitList(form, n => true);
            foreach (int port in new[] { Settings.Default.S3Port, closed })
            {
                Settings.Default.S3Port = port;
                using (var boxes = new ModalAnswerer(f =>
                {
                    if (!(f is DlgOptionsForm)) return DialogResult.OK;
                    f.BeginInvoke((Action)(() => { Sissle.Click(f, "TestS3"); f.DialogResult = DialogResult.Cancel; }));
                    return DialogResult.None;
                }))
                {
                    Sissle.Click(form, "optionsToolStripMenuItem1");
                    Assert.Contains(boxes.Seen, s => s.StartsWith(port == closed ? "Failure in Accessing Amazon S3|Failure: " : "Success in Accessing Amazon S3|"));
                }
            }
            form.Close();
        });

        // ---- browse, buckets, folders ----

        [Fact]
        public void BrowseCreateBucketsAndAFolder() => Sissle.Run(typeof(S3ClientTests), nameof(BrowseAndCreate), withS3: true);

        static void BrowseAndCreate() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            string us = NewBucket(), eu = NewBucket();
            WaitList(form, n => true);
            using (var boxes = new ModalAnswerer(f =>
            {
                if (f is DlgS3Properties d) { d.Canned = "public-read"; d.LocationS3 = "US"; }
                return DialogResult.OK;
            }))
            {
                // by the button with a name
                Sissle.Field<TextBox>(form, "RemoteMkDirTextBox").Text = us;
                Sissle.Click(form, "RemoteMkDirButton");
                Sissle.Click(form, "remotRefreshBtn");
                WaitList(form, n => n.Contains(us));
                // an existing name is refused
                Sissle.Click(form, "RemoteMkDirButton");
                Sissle.WaitFor(() => boxes.Seen.Contains("Fail To Create Bucket|The Bucket Name Already Exists"));
                WaitList(form, n => true);
                // an illegal name
                Sissle.Field<TextBox>(form, "RemoteMkDirTextBox").Text = "bad/name";
                Sissle.Click(form, "RemoteMkDirButton");
                Assert.Equal("Illegal Name", Status(form));
            }
            using (new ModalAnswerer(f =>
            {
                if (f is DlgMkDir) Sissle.Field<TextBox>(f, "folderTextBox").Text = eu;
                if (f is DlgS3Properties d) { d.Canned = "private"; d.LocationS3 = "EU"; }
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "createBucketToolStripMenuItem");   // the context menu
                Sissle.WaitFor(() => new AWSAuthConnection().listAllMyBuckets(null).Buckets.Cast<Bucket>().Any(b => b.Name == eu));
            }
            var conn = new AWSAuthConnection();
            Assert.Equal("EU", conn.locationBucket(eu, null).Location);
            Assert.Contains("AllUsers", conn.getACL(us, null, null).RawBucketXML);

            // enter the bucket, make a folder: its marker object appears
            Sissle.Click(form, "remotRefreshBtn");
            WaitList(form, n => n.Contains(us));
            Enter(form, us);
            WaitList(form, n => form.S3RemoteFileSystem.CurrentDir.Contains(us));
            Sissle.Field<TextBox>(form, "RemoteMkDirTextBox").Text = "docs";
            Sissle.Click(form, "RemoteMkDirButton");
            Sissle.WaitFor(() => conn.listBucket(us, "docs", null, 0, null, null).Entries.Count > 0);
            Put(us, "docs/readme.txt", "hello");
            Sissle.Click(form, "remotRefreshBtn");
            WaitList(form, n => n.Contains("docs"));
            Enter(form, "docs");
            WaitList(form, n => n.Contains("readme.txt"));
            Assert.DoesNotContain("docs", Names(form));   // its own marker is no file
            Sissle.Click(form, "UpRemoteBtn");
            WaitList(form, n => n.Contains("docs") && !n.Contains("readme.txt"));
            Sissle.Click(form, "UpRemoteBtn");
            WaitList(form, n => n.Contains(us) && n.Contains(eu));

            form.Close();
            using (var db = new SqliteConnection("Data Source=sissleDataBase.db"))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = "select name, locationName from S3Bucket";
                var rows = new Dictionary<string, string>();
                using (var r = cmd.ExecuteReader()) while (r.Read()) rows[r.GetString(0)] = r.IsDBNull(1) ? null : r.GetString(1);
                Assert.Equal("EU", rows[eu]);
                Assert.True(rows.ContainsKey(us));
            }
        });

        // ---- display in the browser, web link ----

        [Fact]
        public void SignedLinksFetchTheObject() => Sissle.Run(typeof(S3ClientTests), nameof(Links), withS3: true);

        static void Links() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            string bucket = NewBucket();
            new AWSAuthConnection().createBucket(bucket, "US", null).RespConnectionClose();
            Put(bucket, "page.txt", "the page");
            WaitList(form, n => true);
            Sissle.Click(form, "remotRefreshBtn");
            WaitList(form, n => n.Contains(bucket));
            Enter(form, bucket);
            WaitList(form, n => n.Contains("page.txt"));
            Select(form, "page.txt");

            // Mono cannot hand a URL to a browser here (Process.Start throws, the form swallows it):
            // the URL the form builds for the selected item is built and fetched as it does.
            Sissle.Click(form, "displayBtn");
            var bkn = new AmazonFileSystem.BucketAndKeyName(((IBaseFolderItem)form.S3RemoteFileSystem.MySelectedItems[0]).Path);
            var qg = new QueryStringAuthGenerator(OptionsSpace.Options.AwsAccessKeyId, OptionsSpace.Options.AwsSecretAccessKey, false) { ExpiresIn = 120000 };
            Assert.Equal("the page", Fetch(qg.get(bkn.BucketName, bkn.KeyName, null)));

            string link = null;
            using (new ModalAnswerer(f =>
            {
                var d = (DlgWebLink)f;
                Assert.Equal(bucket, d.Bucket);
                d.DateOverMinutes = false; d.TimeUpDown = 30;
                Sissle.Click(d, "makeLinkBtn");
                link = Sissle.Field<TextBox>(d, "linkTextBox").Text;
                return DialogResult.OK;
            }))
                Sissle.Click(form, "webLinkToolStripMenuItem");
            long expires = long.Parse(link.Split(new[] { "Expires=" }, StringSplitOptions.None)[1].Split('&')[0]);
            Assert.InRange(expires - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 29 * 60, 31 * 60);
            Assert.Equal("the page", Fetch(link));
            form.Close();
        });

        // ---- check for updates ----

        [Fact]
        public void CheckForUpdatesComparesTheVersionFile() => Sissle.Run(typeof(S3ClientTests), nameof(Updates), withS3: true);

        static void Updates() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            string bucket = NewBucket();
            new AWSAuthConnection().createBucket(bucket, "US", null).RespConnectionClose();
            Settings.Default.VersionBucket = bucket;
            Settings.Default.VersionKey = "version.txt";
            foreach (var major in new[] { "1", "9" })
            {
                Put(bucket, "version.txt", major + "\n0\n0\n0\nRelease notes of the version\n");
                using (var boxes = new ModalAnswerer(DialogResult.OK))
                {
                    Sissle.Click(form, "toolStripMenuItem1");
                    if (major == "1") Assert.Equal(new[] { "Check For Updates|Your Sissle is the Latest Version" }, boxes.Seen);
                    else Assert.Equal(new[] { new LinkForm(new[] { 9, 0, 0, 0 }, new[] { 1, 4, 0, 0 }, new string[0]).Text }, boxes.Seen);
                }
            }
            Put(bucket, "version.txt", "Version 2.0 is out, see the site\n");   // not four version lines
            using (var boxes = new ModalAnswerer(DialogResult.OK))
            {
                Sissle.Click(form, "toolStripMenuItem1");
                Settings.Default.VersionKey = "gone.txt";   // no version file to read, as when offline
                Sissle.Click(form, "toolStripMenuItem1");
                Assert.Equal(2, boxes.Seen.Count(s => s.StartsWith("Check For Updates|The check for updates failed: ")));
            }
            form.Close();
        });
    }
}
