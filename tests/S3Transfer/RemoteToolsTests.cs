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
    /// <summary>Remote tools of issue 7 (copy, move, rename, synch, ACLs, metadata, headers, CloudFront) through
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

        static FileSystemListView Remote(AmazonS3Transfer form) => Sissle.Field<FileSystemListView>(form, "s3RemoteFileSystem");

        /// <summary>Shows the folder in the remote pane and selects the named items there.</summary>
        static void Show(AmazonS3Transfer form, string path, params string[] select)
        {
            var remote = Remote(form);
            form.RemoteNewFolderView(path);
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
            Sissle.WaitFor(() => (t = Sissle.Field<TransferStatus>(form, "tranny")) != null && Sissle.Field<Button>(t, "continueButton").Enabled, 60);
            t.continueButtonAction();
            Sissle.WaitFor(() => t.bFinishedCleanly || t.IsDisposed, 60);
            Sissle.Pump(300);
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

        [Fact]
        public void Probe() => Sissle.Run(typeof(RemoteToolsTests), nameof(ProbeS), withS3: true);
        static void ProbeS() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            Put("probe", "p.txt");
            var remote = Remote(form);
            Console.Error.WriteLine("dir=" + remote.CurrentDir + " items=" + (remote.ArrFolderItems == null ? "null" : string.Join(",", Names(remote))));
            form.RemoteNewFolderView("/$/");
            Sissle.Pump(3000);
            Console.Error.WriteLine("dir=" + remote.CurrentDir + " items=" + (remote.ArrFolderItems == null ? "null" : string.Join(",", Names(remote))));
            form.RemoteNewFolderView("/$/probe/");
            Sissle.Pump(3000);
            Console.Error.WriteLine("dir=" + remote.CurrentDir + " items=" + (remote.ArrFolderItems == null ? "null" : string.Join(",", remote.ArrFolderItems.Cast<BaseFileSystem.IBaseFolderItem>().Select(i => i.Name + "@" + i.Path))));
            throw new Exception("probe");
        });

        // ---- J20-J23 copy, move, rename, S3-to-S3 synch ----
        [Fact]
        public void CopyMoveAndRenameOneFile() => Sissle.Run(typeof(RemoteToolsTests), nameof(CopyMoveRename), withS3: true);

        static void CopyMoveRename() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            Put("cmr-src", "a.txt", "b.txt");
            Put("cmr-dst");
            Show(form, "/$/cmr-src/", "a.txt");
            using (new ModalAnswerer(Dest("cmr-dst", "in", null))) { Sissle.Click(form, "copyToolStripMenuItem"); Continue(form); }
            Assert.Equal(new[] { "in/a.txt" }, Keys("cmr-dst").Where(k => !k.EndsWith("/")).ToArray());
            Assert.Equal(S3().GetMetadata("cmr-src", "a.txt")["lastwritetimeutc"], S3().GetMetadata("cmr-dst", "in/a.txt")["lastwritetimeutc"]);

            Show(form, "/$/cmr-src/", "b.txt");
            using (new ModalAnswerer(Dest("cmr-dst", "", null))) { Sissle.Click(form, "moveToolStripMenuItem"); Continue(form); }
            Assert.Contains("b.txt", Keys("cmr-dst"));
            Assert.DoesNotContain("b.txt", Keys("cmr-src"));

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
    
        // ---- J26, J27 metadata: read one object's, stage add/change/remove, apply to the selection ----
        [Fact]
        public void MetadataIsReadStagedAndAppliedToTheSelection() => Sissle.Run(typeof(RemoteToolsTests), nameof(Metadata), withS3: true);

        static void Metadata() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            Put("meta", "m1.txt", "m2.txt");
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

        // ---- J31 CloudFront distributions through the CloudFront form ----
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
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch { } };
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
            var form = Sissle.Start();
            settings.CloudFrontHost = "127.0.0.1";
            settings.CloudFrontPort = int.Parse(Environment.GetEnvironmentVariable("SISSLE_TEST_CF_PORT"));
            Put("cdn");
            Show(form, "/$/", "cdn");
            Exception failed = new Exception("CloudFront form not shown");
            using (new ModalAnswerer(f => { try { failed = null; CloudFrontForm(f); } catch (Exception e) { failed = e; } return DialogResult.OK; }))
            {
                Sissle.Click(form, "cloudFrontToolStripMenuItem");
            }
            if (failed != null) throw failed;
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
                foreach (string reference in new[] { "ref-1", "ref-2" })
                {   // a row typed in (UserAddedRow turns adding off), then Create
                    g.AllowUserToAddRows = false;
                    g.Rows.Add("cdn", " ", null, null, null, null, "cdn.s3.amazonaws.com", reference, "www.example.test", "true", "first");
                    Sissle.Click(f, "createBtn");
                }
                Assert.Equal(3, g.Rows.Count);   // two listed, and the new row
                Assert.Equal("cdn.s3.amazonaws.com", cell(0, "dgOrigin"));
                g.Rows[0].Selected = true;
                Sissle.Click(f, "getDistributionInfoToolStripMenuItem");
                Assert.Equal("Deployed", cell(0, "dgStatus"));
                Assert.Equal("A", cell(0, "dgArmed"));
                Sissle.Click(f, "getDistributionConfigToolStripMenuItem");
                Assert.StartsWith("ref-", cell(0, "dgCallReference"));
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
