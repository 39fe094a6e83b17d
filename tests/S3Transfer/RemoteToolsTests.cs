using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using com.amazon.s3;
using S3Transfer.Forms;
using Tests.Common;
using WindowForms;
using Xunit;

namespace Tests.S3Transfer
{
    /// <summary>Remote tools (copy, move, rename, synch, ACLs, metadata, headers, CloudFront) through
    /// the program's own form, against moto_server and the CloudFront stand-in.</summary>
    public class RemoteToolsTests
    {
        // ---- helpers ----
        static AWSAuthConnection S3() { var c = new AWSAuthConnection(); c.Init(); return c; }

        static void Put(string bucket, params string[] keys)
        {
            var c = S3();
            c.createBucket(bucket, "US", null).RespConnectionClose();
            foreach (string k in keys)
            {
                File.WriteAllText("up.txt", "body of " + k);
                c.UploadFile(bucket, k, "up.txt", new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc), null);
            }
        }

        static string[] Keys(string bucket) =>
            S3().listBucket(bucket, "", "", 0, "", null).Entries.Cast<ListEntry>().Select(e => e.Key).OrderBy(k => k).ToArray();

        /// <summary>Puts the scenario's objects on the S3 server, then starts the program and lets its first listing
        /// of the buckets land (the bucket list is read once; its Refresh does not read it again).</summary>
        static AmazonS3Transfer Begin(Action put)
        {
            PointAtServer();
            put();
            var form = Sissle.Start();
            Sissle.WaitFor(() => Remote(form).ArrFolderItems != null);
            return form;
        }

        static void PointAtServer()
        {
            global::S3Transfer.Properties.Settings.Default.S3Host = "127.0.0.1";
            global::S3Transfer.Properties.Settings.Default.S3Port = int.Parse(Environment.GetEnvironmentVariable("SISSLE_TEST_S3_PORT"));
            OptionsSpace.Options.AwsAccessKeyId = "AKIDSISSLETEST";
            OptionsSpace.Options.AwsSecretAccessKey = "sissle-test-secret";
        }

        static FileSystemListView Remote(AmazonS3Transfer form) => Sissle.Field<FileSystemListView>(form, "s3RemoteFileSystem");

        /// <summary>Shows the folder in the remote pane and selects the named items there.</summary>
        static void Show(AmazonS3Transfer form, string path, params string[] select)
        {
            var remote = Remote(form);
            form.RemoteNewFolderView(path);
            Sissle.WaitFor(() => remote.CurrentDir == path);
            Sissle.Click(form, "remotRefreshBtn");   // what the cache held may be older than the objects put
            try { Sissle.WaitFor(() => remote.ArrFolderItems != null && remote.CurrentDir == path && select.All(n => Names(remote).Contains(n))
                && (!remote.VirtualMode || remote.VirtualListSize == remote.ArrFolderItems.Count)); }
            catch (TimeoutException) { throw new Exception(remote.CurrentDir + ": " + (remote.ArrFolderItems == null ? "null" : string.Join(",", Names(remote)))); }
            remote.SelectedIndices.Clear();
            foreach (string n in select) remote.SelectedIndices.Add(Names(remote).IndexOf(n));
        }

        static System.Collections.Generic.List<string> Names(FileSystemListView v) =>
            v.ArrFolderItems.Cast<BaseFileSystem.IBaseFolderItem>().Select(i => i.Name).ToList();

        static string Status(AmazonS3Transfer form) => Sissle.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text;

        /// <summary>Waits for the transfer window's list, continues it and waits for the work to end.</summary>
        static void Continue(AmazonS3Transfer form)
        {
            TransferStatus t = null;
            try { Sissle.WaitFor(() => (t = Sissle.Field<TransferStatus>(form, "tranny")) != null && Sissle.Field<Button>(t, "continueButton").Enabled, 60); }
            catch (TimeoutException) { throw new Exception("no list: " + Status(form) + " | " + (t == null ? "no window" : Sissle.Field<Label>(t, "statusLabel").Text)); }
            t.continueButtonAction();
            Sissle.WaitFor(() => t.bFinishedCleanly || t.IsDisposed, 60);
            Ui.Pump(300);
        }

        /// <summary>Answers the source/destination dialog with the given destination.</summary>
        static Func<Form, DialogResult> Dest(string bucket, string folder, string file) => f =>
        {
            if (!(f is DlgSourceDestination d)) return DialogResult.OK;
            if (bucket != null) d.DestinationBucket = bucket;
            if (folder != null) d.DestinationFolder = folder;
            if (file != null) Sissle.Field<TextBox>(d, "destFileTextBox").Text = file;
            return DialogResult.OK;
        };

        // ---- copy, move, rename one file; S3-to-S3 synch ----
        [Fact]
        public void CopyMoveAndRenameOneFile() => Sissle.Run(typeof(RemoteToolsTests), nameof(CopyMoveRename), withS3: true);

        static void CopyMoveRename() => Ui.Run(() =>
        {
            var form = Begin(() => { Put("cmr-src", "a.txt", "b.txt", "d/e.txt"); Put("cmr-dst"); });
            Show(form, "/$/", "cmr-src", "cmr-dst");
            Sissle.Click(form, "copyToolStripMenuItem");
            Assert.Equal("Can not Select multiple Buckets", Status(form));
            Show(form, "/$/cmr-src/", "a.txt");
            using (new ModalAnswerer(Dest("cmr-dst", "in", null))) { Sissle.Click(form, "copyToolStripMenuItem"); Continue(form); }
            Assert.Equal(new[] { "in/a.txt" }, Keys("cmr-dst").Where(k => !k.EndsWith("/")).ToArray());
            Assert.Equal(S3().GetMetadata("cmr-src", "a.txt")["lastwritetimeutc"], S3().GetMetadata("cmr-dst", "in/a.txt")["lastwritetimeutc"]);

            Show(form, "/$/cmr-src/", "b.txt");
            using (new ModalAnswerer(Dest("cmr-dst", "", null))) { Sissle.Click(form, "moveToolStripMenuItem"); Continue(form); }
            Assert.Contains("b.txt", Keys("cmr-dst"));
            Assert.DoesNotContain("b.txt", Keys("cmr-src"));
            Show(form, "/$/cmr-src/", "d");   // a folder keeps its name as a folder
            using (new ModalAnswerer(Dest("cmr-dst", "", null))) { Sissle.Click(form, "moveToolStripMenuItem"); Continue(form); }
            Assert.Equal(new[] { "b.txt", "d/", "d/e.txt" }, Keys("cmr-dst").Where(k => !k.StartsWith("in")).ToArray());

            Show(form, "/$/cmr-src/", "a.txt");
            using (var boxes = new ModalAnswerer(Dest(null, null, null)))
            {
                Sissle.Click(form, "renameToolStripMenuItem");
                Sissle.WaitFor(() => boxes.Seen.Count == 2);
                Assert.Contains("Input Silly|Rename file is the same.", boxes.Seen);
            }
            using (new ModalAnswerer(Dest(null, null, "c.txt"))) { Sissle.Click(form, "renameToolStripMenuItem"); Continue(form); }
            Assert.Equal(new[] { "c.txt" }, Keys("cmr-src"));
            form.Close();
        });

        [Fact]
        public void SynchroniseOneS3FolderOntoAnother() => Sissle.Run(typeof(RemoteToolsTests), nameof(Synch), withS3: true);

        static void Synch() => Ui.Run(() =>
        {
            var form = Begin(() => { Put("syn-src", "s/one.txt", "s/two.txt", "lone.txt"); Put("syn-dst"); });
            Show(form, "/$/syn-src/", "lone.txt");
            Sissle.Click(form, "synchToolStripMenuItem");
            Assert.Equal("Can only Synchronise folders", Status(form));
            Show(form, "/$/syn-src/", "s");
            using (new ModalAnswerer(Dest("syn-dst", "t", null))) { Sissle.Click(form, "synchToolStripMenuItem"); Continue(form); }
            Assert.Contains("t/one.txt", Keys("syn-dst"));
            Assert.Equal(S3().GetMetadata("syn-src", "s/two.txt")["lastwritetimeutc"], S3().GetMetadata("syn-dst", "t/two.txt")["lastwritetimeutc"]);
            // a second synch after a change (the source now holds its folder marker) copies the changed file only
            Func<string> rest = () => string.Join(" ", S3().listBucket("syn-dst", "", "", 0, "", null).Entries.Cast<ListEntry>()
                .Where(e => e.Key != "t/two.txt").Select(e => e.Key + "@" + e.LastModified.ToString("o")));
            string before = rest();
            Ui.Pump(1100);
            File.WriteAllText("up.txt", "changed"); S3().UploadFile("syn-src", "s/two.txt", "up.txt", new DateTime(2021, 1, 2, 3, 4, 5, DateTimeKind.Utc), null);
            Show(form, "/$/syn-src/", "s");
            using (var boxes = new ModalAnswerer(Dest("syn-dst", "t", null))) { Sissle.Click(form, "synchToolStripMenuItem"); Continue(form); Assert.Equal(new[] { "Synchronise" }, boxes.Seen); }
            Assert.Equal("2021-01-02T03:04:05.0000000Z", S3().GetMetadata("syn-dst", "t/two.txt")["lastwritetimeutc"]);
            Assert.Equal(before, rest());
            form.Close();
        });
    
        // ---- metadata: read one object's, stage add/change/remove, apply to the selection ----
        [Fact]
        public void MetadataIsReadStagedAndAppliedToTheSelection() => Sissle.Run(typeof(RemoteToolsTests), nameof(Metadata), withS3: true);

        static void Metadata() => Ui.Run(() =>
        {
            var form = Begin(() => Put("meta", "m1.txt", "m2.txt"));
            Show(form, "/$/", "meta");
            Sissle.Click(form, "alterMetaDataDialogToolStripMenuItem");
            Assert.Equal("Not Relevant to Buckets", Status(form));

            Show(form, "/$/meta/", "m1.txt");
            string[] shown = null;
            using (new ModalAnswerer(f =>
            {
                var d = (DlgChangeMetaData)f;
                var lv = Sissle.Field<ListView>(d, "metaListView");
                shown = lv.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
                string type = lv.Items.Cast<ListViewItem>().First(i => i.Text.ToLower() == "content-type").Text;
                foreach (var nv in new[] { new[] { "colour", "blue" }, new[] { type, "application/x-sissle" } })
                {
                    Sissle.Field<TextBox>(d, "nameTextBox").Text = nv[0];
                    Sissle.Field<TextBox>(d, "valueTextBox").Text = nv[1];
                    Sissle.Click(d, "setBtn");
                }
                lv.Items.Cast<ListViewItem>().First(i => i.Text == "lastwritetimeutc").Selected = true;
                Sissle.Click(d, "removeBtn");
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "alterMetaDataDialogToolStripMenuItem");
                Sissle.WaitFor(() => shown != null);
            }
            Assert.Contains("lastwritetimeutc=2020-01-02T03:04:05.0000000Z", shown);
            Assert.True(Sissle.Field<Button>(form, "changeMetaDataBtn").Enabled);

            Show(form, "/$/meta/", "m1.txt", "m2.txt");
            Sissle.Click(form, "changeMetaDataBtn");
            Continue(form);
            foreach (string key in new[] { "m1.txt", "m2.txt" })
            {
                SortedList head = S3().GetMetadata("meta", key);
                Assert.Equal("blue", head["colour"]);
                Assert.Equal("application/x-sissle", head.Cast<DictionaryEntry>().First(e => ((string)e.Key).ToLower() == "content-type").Value);
                Assert.False(head.ContainsKey("lastwritetimeutc"));
            }
            form.Close();
        });

        // ---- ACLs: a grantee added in ACLDialog, set, read back and kept; the kept list applied ----
        [Fact]
        public void AclIsEditedSetReadBackKeptAndApplied() => Sissle.Run(typeof(RemoteToolsTests), nameof(Acl), withS3: true);

        static bool AllUsersRead(string bucket, string key) =>
            ACLDialog.ReadAcl(bucket, key).AccessControlList.ACLs.Values.Any(a => a.Uri == "http://acs.amazonaws.com/groups/global/AllUsers" && a.Permission == "READ");

        static void Acl() => Ui.Run(() =>
        {
            var form = Begin(() => Put("acl", "o.txt"));
            Show(form, "/$/", "acl");
            Assert.False(AllUsersRead("acl", ""));
            string owner = ACLDialog.ReadAcl("acl", "").AccessControlList.Owner.Id, other = new string('7', 64);
            Exception failed = new Exception("ACL dialog not shown");
            string answer = null;
            using (new ModalAnswerer(f =>
            {
                try
                {
                    failed = null;
                    Assert.Equal(1, Sissle.Field<ListBox>(f, "listBox1").Items.Count);   // the owner's FULL_CONTROL
                    Sissle.Click(f, "newEntry");   // another user's ID typed in, with READ
                    var id = Sissle.Field<TextBox>(f, "idTextBox");
                    var at = id.PointToScreen(new System.Drawing.Point(20, 8));
                    Process.Start("xdotool", $"mousemove {at.X} {at.Y} click 1 sleep 0.3 key End shift+Home sleep 0.3 type {other}");
                    Sissle.WaitFor(() => id.Text == other, 30);
                    Sissle.Field<RadioButton>(f, "readRadio").Checked = true;
                    Sissle.Click(f, "newEntry");
                    Sissle.Field<RadioButton>(f, "grpRdnBtn").Checked = true;
                    Sissle.Field<RadioButton>(f, "allUsersRadioButton").Checked = true;
                    Sissle.Field<RadioButton>(f, "readRadio").Checked = true;
                    Sissle.Click(f, "setButton");
                    answer = Sissle.Field<TextBox>(f, "errorTextBox").Text;
                    Sissle.Click(f, "keepBtn");
                }
                catch (Exception e) { failed = e; }
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "readACLToolStripMenuItem");
            }
            if (failed != null) throw new Exception("ACL dialog", failed);
            Assert.DoesNotContain("Failed", answer);
            Assert.True(AllUsersRead("acl", ""));
            Assert.Equal(new[] { owner + " FULL_CONTROL", other + " READ", "http://acs.amazonaws.com/groups/global/AllUsers READ" }.OrderBy(g => g),
                ACLDialog.ReadAcl("acl", "").AccessControlList.ACLs.Values.Select(a => (a.Uri ?? a.Id) + " " + a.Permission).OrderBy(g => g));
            Assert.True(Sissle.Field<Button>(form, "ACLBtn").Enabled);

            // the ACL of an object deleted meanwhile cannot be read: the dialog still takes input, and the kept list stays
            File.WriteAllText("up.txt", "gone");
            S3().UploadFile("acl", "gone.txt", "up.txt", DateTime.UtcNow, null);
            Show(form, "/$/acl/", "gone.txt");
            S3().delete("acl", "gone.txt", null);
            using (new ModalAnswerer(f =>
            {
                try { answer = Sissle.Field<TextBox>(f, "errorTextBox").Text; Sissle.Field<RadioButton>(f, "readRadio").Checked = true; Sissle.Field<RadioButton>(f, "emailRdnBtn").Checked = true; }
                catch (Exception e) { failed = e; }
                return DialogResult.Cancel;
            }))
                Sissle.Click(form, "readACLToolStripMenuItem");
            if (failed != null) throw new Exception("ACL dialog", failed);
            Assert.Equal("Failed to Read ACL", answer);
            Assert.True(Sissle.Field<Button>(form, "ACLBtn").Enabled);

            Show(form, "/$/acl/", "o.txt");
            Assert.False(AllUsersRead("acl", "o.txt"));
            Sissle.Click(form, "ACLBtn");
            Continue(form);
            Assert.True(AllUsersRead("acl", "o.txt"), ACLDialog.ReadAcl("acl", "o.txt").RawBucketXML);
            form.Close();
        });

        // ---- default upload headers: the next upload carries them ----
        [Fact]
        public void DefaultHeadersGoWithTheNextUpload() => Sissle.Run(typeof(RemoteToolsTests), nameof(Headers), withS3: true);

        static void Headers() => Ui.Run(() =>
        {
            string dir = Path.Combine(Directory.GetCurrentDirectory(), "hdr");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "h.txt"), "with headers");
            var form = Begin(() => Put("hdrs"));
            using (new ModalAnswerer(f =>
            {
                var d = (DlgHeaders)f;
                d.CacheControl = "max-age=60";
                d.HdrName1 = "x-amz-meta-source";
                d.HdrValue1 = "sissle";
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "headersToolStripMenuItem");
            }
            Show(form, "/$/hdrs/");
            form.LocalFileSystem.NewFolderView(dir, FileSystemListView.FileSystem.Shell);
            Sissle.WaitFor(() => form.LocalFileSystem.ArrFolderItems != null && Names(form.LocalFileSystem).Contains("h.txt"));
            form.LocalFileSystem.SelectedIndices.Add(Names(form.LocalFileSystem).IndexOf("h.txt"));
            Sissle.Click(form, "uploadButton");
            Continue(form);
            SortedList head = S3().GetMetadata("hdrs", "h.txt");
            Assert.Equal("max-age=60", head["cache-control"]);
            Assert.Equal("sissle", head["source"]);
            form.Close();
        });

        /// <summary>OK for a message box, also for one the program's worker threads show (their own message loop
        /// is woken by the answer posted to it).</summary>
        static DialogResult OkOnItsThread(Form f)
        {
            if (f.InvokeRequired) f.BeginInvoke(new Action(() => f.DialogResult = DialogResult.OK));
            return DialogResult.OK;
        }

        // ---- folder-marker conversion refusals and a bucket needing none; an external bucket's name refused for a new bucket ----
        [Fact]
        public void FolderMarkerConversionAndExternalBucketNames() => Sissle.Run(typeof(RemoteToolsTests), nameof(MarkersAndExternal), withS3: true);

        static void MarkersAndExternal() => Ui.Run(() =>
        {
            string old = Util.Ut.OldFileAsDirectory.ToLowerInvariant();   // as written with the default ItemsInLowerCase
            var form = Begin(() => { Put("plain", "x.txt"); Put("conv", "old/" + old, "old/f.txt"); });
            Show(form, "/$/");
            using (new ModalAnswerer(f =>
            {
                Sissle.Field<TextBox>(f, "bucketTextBox").Text = "someone-elses";
                Sissle.Click(f, "addBtn");
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "externalBucketsToolStripMenuItem");
            }
            Assert.Contains("someone-elses", Util.ExtBuckets.ExternalBuckets);
            Sissle.Field<TextBox>(form, "RemoteMkDirTextBox").Text = "someone-elses";
            Sissle.WaitFor(() => Sissle.Field<Button>(form, "RemoteMkDirButton").Enabled);   // the list read again after OK
            using (new ModalAnswerer(DialogResult.OK)) Sissle.Click(form, "RemoteMkDirButton");
            Assert.Equal("Illegal Name: Same as an external bucket currently in use", Status(form));
            Show(form, "/$/");
            Sissle.Click(form, "convertFolderToolStripMenuItem");
            Assert.Equal("Go Into Bucket and Retry", Status(form));
            using (var boxes = new ModalAnswerer(OkOnItsThread))
            {
                Show(form, "/$/plain/");
                Sissle.Click(form, "convertFolderToolStripMenuItem");
                Sissle.WaitFor(() => boxes.Seen.Contains("Process Finished|No Bucket Conversion was required."), 30);
                Sissle.WaitFor(() => !Remote(form).DisableControl, 10);
                Show(form, "/$/conv/");
                Sissle.WaitFor(() => Sissle.Field<Button>(form, "RemoteMkDirButton").Enabled);
                Sissle.Click(form, "convertFolderToolStripMenuItem");
                Sissle.WaitFor(() => boxes.Seen.Contains("Process Finished|Bucket Conversion Complete."), 30);
            }
            Assert.DoesNotContain("old/" + old, Keys("conv"));
            Assert.Contains("old/f.txt", Keys("conv"));
            Assert.Contains("old/", Keys("conv"));   // the new-style marker

            form.Close();
        });

        // ---- the move's done-flags: a retry goes on where the last try stopped ----
        [Fact]
        public void MoveRetryRedoesOnlyTheStepsNotDone() => Sissle.Run(typeof(RemoteToolsTests), nameof(MoveRetry), withS3: true);

        static void MoveRetry()
        {
            PointAtServer();
            Put("mvr", "src.txt", "dst.txt");   // both "body of <key>"
            var c = S3();
            bool[] done = { true, true, false, false };   // copy and ACL done by the try that failed
            c.Move("mvr", "src.txt", "mvr", "dst.txt", null, ref done, null);
            Assert.Equal(new[] { true, true, true, true }, done);
            Assert.Equal(new[] { "dst.txt" }, Keys("mvr"));
            string file = Path.GetFullPath("got.txt"); DateTime when = DateTime.MinValue;
            c.DownloadFile("mvr", "dst.txt", file, ref when);
            Assert.Equal("body of dst.txt", File.ReadAllText(file));   // not copied again
        }

        // ---- CloudFront distributions through the CloudFront form ----
        static int cfPort;

        /// <summary>The CloudFront stand-in (stubs/CloudFront), one for the test run, stopped when the run ends.</summary>
        static int CloudFrontPort([CallerFilePath] string here = "")
        {
            lock (typeof(RemoteToolsTests))
            {
                if (cfPort != 0) return cfPort;
                int p = Sissle.FreePort();
                string script = Path.Combine(Path.GetDirectoryName(here), "..", "..", "stubs", "CloudFront", "cloudfront_server.py");
                var server = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + p) { UseShellExecute = false });
                Sissle.StopAtEnd(server);
                for (int i = 0; i < 100; i++)
                {
                    try { using (new TcpClient("127.0.0.1", p)) break; } catch { Thread.Sleep(100); }
                }
                Environment.SetEnvironmentVariable("SISSLE_TEST_CF_PORT", p.ToString());
                return cfPort = p;
            }
        }

        [Fact]
        public void CloudFrontDistributionIsCreatedListedChangedAndDeleted()
        {
            CloudFrontPort();
            Sissle.Run(typeof(RemoteToolsTests), nameof(CloudFrontScenario), withS3: true);
        }

        static void Edit(DataGridView g, int row, string column, string text)
        {
            g.CurrentCell = g.Rows[row].Cells[column];
            g.BeginEdit(true);
            g.EditingControl.Text = text;
            g.EndEdit();
        }

        static void CloudFrontScenario() => Ui.Run(() =>
        {
            var settings = global::S3Transfer.Properties.Settings.Default;
            var form = Begin(() => Put("cdn"));
            settings.CloudFrontHost = "127.0.0.1";
            settings.CloudFrontPort = int.Parse(Environment.GetEnvironmentVariable("SISSLE_TEST_CF_PORT"));
            Show(form, "/$/", "cdn");
            Exception failed = new Exception("CloudFront form not shown");
            using (var boxes = new ModalAnswerer(f => { try { failed = null; CloudFrontForm(f); } catch (Exception e) { failed = e; } return DialogResult.OK; }))
            {
                Sissle.Click(form, "cloudFrontToolStripMenuItem");
                Assert.Equal(new[] { "CloudFront" }, boxes.Seen);
            }
            if (failed != null) throw new Exception("CloudFront form", failed);
            form.Close();
        });

        static void CloudFrontForm(Form f)
        {
            var g = Sissle.Field<DataGridView>(f, "cloudsDGV");
            var info = Sissle.Field<TextBox>(f, "infoTextBox");
            Func<int, string, string> cell = (r, c) => (string)g.Rows[r].Cells[c].Value;
            g.ClearSelection();
            Sissle.Click(f, "getDistributionInfoToolStripMenuItem");
            Assert.Equal("Select a row first.", info.Text);
            foreach (string comment in new[] { "first", "other" })
            {   // the new row's cells clicked and typed into, then Create clicked, the second time right after typing one cell
                int n = g.Rows.Count - 1;
                foreach (var typed in comment == "first" ? new[] { "dgCname|www.example.test", "dgComment|first", "dgEnabled|true" } : new[] { "dgComment|other" })
                {
                    var r = g.GetCellDisplayRectangle(g.Columns[typed.Split('|')[0]].Index, n, false);
                    Ui.Pointer(g, new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2), typed.Split('|')[1]);
                }
                Ui.Pointer(Sissle.Field<Button>(f, "createBtn"), new System.Drawing.Point(30, 10));
            }
            Ui.Pointer(Sissle.Field<Button>(f, "refreshBtn"), new System.Drawing.Point(30, 10));
            Assert.Equal("first|other|", string.Join("|", g.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["dgComment"].Value)));   // two listed, and the new row
            Assert.Equal("cdn.s3.amazonaws.com|www.example.test", cell(0, "dgOrigin") + "|" + cell(0, "dgCname"));
            g.Rows[0].Selected = true;
            Sissle.Click(f, "getDistributionInfoToolStripMenuItem");
            Assert.Equal("Deployed", cell(0, "dgStatus"));
            Assert.Equal("A", cell(0, "dgArmed"));
            Sissle.Click(f, "getDistributionConfigToolStripMenuItem");
            Assert.NotEmpty(cell(0, "dgCallReference"));
            Edit(g, 1, "dgComment", "not armed");
            Assert.Equal("This row must be Selected and Armed", g.Rows[1].Cells["dgComment"].ErrorText);
            Edit(g, 0, "dgEnabled", "yes");
            Assert.Equal("Enabled requires true or false", g.Rows[0].Cells["dgEnabled"].ErrorText);
            Edit(g, 0, "dgEnabled", "false");
            Assert.Equal("", g.Rows[0].Cells["dgEnabled"].ErrorText);
            Edit(g, 0, "dgComment", "second");
            string id = cell(0, "dgdId");
            g.ClearSelection(); g.Rows[0].Selected = true;
            Sissle.Click(f, "updateToolStripMenuItem");
            int row = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["dgdId"].Value == id).Index;
            Assert.Equal("false", cell(row, "dgEnabled"));
            Assert.Equal("second", cell(row, "dgComment"));
            g.ClearSelection(); g.Rows[row].Selected = true;
            Sissle.Click(f, "getDistributionInfoToolStripMenuItem");
            Sissle.Click(f, "deleteToolStripMenuItem");
            Assert.DoesNotContain(g.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["dgdId"].Value == id);
            Assert.Equal(2, g.Rows.Count);
        }
    }
}
