using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BaseFileSystem;
using com.amazon.s3;
using Mono.Data.Sqlite;
using S3Transfer.Forms;
using WindowForms;
using Tests.Common;
using Xunit;

namespace Tests.S3Transfer
{
    public class DatabaseTests
    {
        /// <summary>A new bucket on the S3 server holding the given keys (a key ending in / is a folder marker).</summary>
        static string Bucket(params string[] keys)
        {
            string bucket = "db" + Guid.NewGuid().ToString("N").Substring(0, 12);
            global::S3Transfer.Properties.Settings.Default.S3Host = "127.0.0.1";
            global::S3Transfer.Properties.Settings.Default.S3Port = int.Parse(Environment.GetEnvironmentVariable("SISSLE_TEST_S3_PORT"));
            AWSAuthConnection.AwsAccessKeyId = "AKIDSISSLETEST";
            AWSAuthConnection.AwsSecretAccessKey = "sissle-test-secret";
            var s3 = new AWSAuthConnection();
            s3.createBucket(bucket, "US", null).RespConnectionClose();
            File.WriteAllText("put.txt", "sissle");
            foreach (string k in keys) s3.UploadFile(bucket, k, k.EndsWith("/") ? null : "put.txt", DateTime.UtcNow, null);
            return bucket;
        }

        static List<string> Keys(string bucket) =>
            new AWSAuthConnection().listBucket(bucket, null, null, 0, null, null).Entries.Cast<ListEntry>().Select(e => e.Key).OrderBy(k => k).ToList();

        static List<string> Query(string sql)
        {
            var rows = new List<string>();
            using (var db = new SqliteConnection("Data Source=sissleDataBase.db"))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) rows.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? "" : r.GetValue(i).ToString())));
            }
            return rows;
        }

        /// <summary>Waits until the program unlocks its controls again (a listing or an operation has ended).</summary>
        static void Idle(AmazonS3Transfer form) =>
            Sissle.WaitFor(() => Sissle.Field<Control>(form, "remoteFolderPanel").Enabled && Sissle.Field<Control>(form, "DBS3Btn").Enabled, 60);

        static void Show(AmazonS3Transfer form, string folder) { Idle(form); form.RemoteNewFolderView(folder); Idle(form); }

        static List<string> PaneNames(AmazonS3Transfer form) =>
            form.S3RemoteFileSystem.ArrFolderItems.Cast<IBaseFolderItem>().Select(i => i.Name).OrderBy(n => n).ToList();

        static string Status(AmazonS3Transfer form) => Sissle.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text;

        static void Select(FileSystemListView pane, params string[] names)
        {
            pane.SelectedIndices.Clear();
            for (int i = 0; i < pane.ArrFolderItems.Count; i++)
                if (names.Contains(((IBaseFolderItem)pane.ArrFolderItems[i]).Name)) pane.SelectedIndices.Add(i);
        }

        /// <summary>Options → Recover DB for the bucket, until its Directory rows are written.</summary>
        static void Recover(AmazonS3Transfer form, string bucket)
        {
            using (new ModalAnswerer(f =>
            {
                if (f is DlgDBMaintainence d) foreach (ListViewItem i in d.ChoiceBox.Items) i.Selected = i.Text == bucket;
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "recoverDBToolStripMenuItem");
                Sissle.WaitFor(() => Query("select name from DBBucket where dBStatus=1").Contains(bucket), 60);
                Idle(form);
            }
        }

        [Fact]
        public void RecoverDBWritesTheBucketsObjectsAndTheDBViewShowsThem() => Sissle.Run(typeof(DatabaseTests), nameof(RecoverAndDBView), withS3: true);

        static void RecoverAndDBView() => Ui.Run(() =>
        {
            string bucket = Bucket("docs/a.txt", "docs/sub/b.txt", "top.txt");
            var form = Sissle.Start();
            Recover(form, bucket);
            var rows = Query("select d.name, p.name from Directory d join Directory p on d.parentId = p.id where d.dbId > 0 order by d.name");
            Assert.Equal(new[] { "a.txt|docs", "b.txt|sub", bucket + "|/$/", "docs|" + bucket, "sub|docs", "top.txt|" + bucket }, rows.OrderBy(r => r));
            Assert.Equal(new[] { "/$/" + bucket + "/", "/$/" + bucket + "/docs/", "/$/" + bucket + "/docs/sub/" },
                Query("select name from DirectoryName where dbId > 0 order by name"));

            Show(form, "/$/" + bucket + "/docs/");
            var s3 = PaneNames(form);
            Query("update Directory set size = '3000000000' where name = 'a.txt'");   // a file of over 2 GB
            Sissle.Click(form, "DBS3Btn");
            Idle(form);
            Assert.Equal("DB", Sissle.Field<Button>(form, "DBS3Btn").Text);
            Assert.Contains(bucket, PaneNames(form));
            Show(form, "/$/" + bucket + "/docs/");
            Assert.Equal(new[] { "a.txt", "sub" }, s3);
            Assert.Equal(s3, PaneNames(form));
            Assert.Equal(3000000000L, form.S3RemoteFileSystem.ArrFolderItems.Cast<IBaseFolderItem>().Single(i => i.Name == "a.txt").Size);
            Sissle.Click(form, "DBS3Btn");
            Assert.Equal("S3", Sissle.Field<Button>(form, "DBS3Btn").Text);
            form.Close();
        });

        [Fact]
        public void TreeButtonOpensAtTheBucketAndShowsTheChosenFolder() => Sissle.Run(typeof(DatabaseTests), nameof(Tree), withS3: true);

        static void Tree() => Ui.Run(() =>
        {
            string bucket = Bucket("docs/a.txt", "docs/sub/b.txt", "top.txt");
            var form = Sissle.Start();
            Show(form, "/$/" + bucket + "/");
            string opened = null;
            foreach (bool cancel in new[] { true, false })
                using (var boxes = new ModalAnswerer(f =>
                {   // docs clicked with the pointer, then Cancel; the next time docs/sub clicked, then OK
                    var tree = ((DlgFolderTree)f).FolderTreeView;
                    opened = tree.SelectedNode.Text;
                    tree.SelectedNode.Expand();
                    TreeNode node = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "docs");
                    if (!cancel) { node.Expand(); node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == "sub"); }
                    node.EnsureVisible();   // scrolled to, as a user does when the run's buckets fill the tree
                    Ui.Pump(300);
                    Ui.Pointer(tree, new System.Drawing.Point(node.Bounds.X + 8, node.Bounds.Y + node.Bounds.Height / 2));
                    Ui.Pointer(Sissle.Field<Button>(f, cancel ? "cancelBtn" : "okBtn"), new System.Drawing.Point(20, 10));
                    return cancel ? DialogResult.Cancel : DialogResult.OK;
                }))
                {
                    Sissle.Click(form, "remoteFolderDialogBtn");
                    Idle(form);
                    Assert.Equal(new[] { "Remote Folders" }, boxes.Seen);
                    Assert.Equal(bucket, opened);
                    Assert.Equal("/$/" + bucket + (cancel ? "/" : "/docs/sub/"), Sissle.Field<TextBox>(form, "remoteFolderTextBox").Text);
                }
            Assert.Equal(new[] { "b.txt" }, PaneNames(form));
            form.Close();
        });

        [Fact]
        public void MaintenanceCyclesSissleFlagApplicationAndDBStatusAndStoresThem() => Sissle.Run(typeof(DatabaseTests), nameof(Maintenance), withS3: true);

        static void Maintenance() => Ui.Run(() =>
        {
            string bucket = Bucket("top.txt");
            var form = Sissle.Start();
            Recover(form, bucket);
            Idle(form);
            var shown = new List<string>();
            using (var boxes = new ModalAnswerer(f =>
            {
                if (!(f is DlgDBMaintainence d)) return DialogResult.OK;
                foreach (ListViewItem i in d.ChoiceBox.Items) i.Selected = i.Text == bucket;
                foreach (string b in new[] { "sissleBtn", "sissleBtn", "nonSissleBtn", "nonSissleBtn", "faultyBtn" }) Sissle.Click(d, b);
                foreach (ListViewItem i in d.ChoiceBox.Items) if (i.Text == bucket) shown.AddRange(i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "maintenanceDBToolStripMenuItem");
                Sissle.WaitFor(() => Query("select sissleBucket from S3Bucket where name='" + bucket + "'").Contains("NonSissle"));
                Idle(form);
                Assert.Contains(boxes.Seen, s => s.StartsWith("Bucket DB about to be deleted|"));
            }
            Assert.Equal(new[] { bucket, "** Non Sissle **", "** S3Fox **", "** DBUninitialised **" }, shown.Take(4));
            Assert.Equal(new[] { "NonSissle|S3Fox" }, Query("select sissleBucket, bucketApplication from S3Bucket where name='" + bucket + "'"));
            Assert.Empty(Query("select * from DBBucket where name='" + bucket + "'"));   // the bucket's DB copy is gone
            Assert.Empty(Query("select * from Directory where dbId > 0"));
            form.Close();
        });

        [Fact]
        public void BatchIsRecordedInspectedAndRun() => Sissle.Run(typeof(DatabaseTests), nameof(BatchScenario), withS3: true);

        static void BatchScenario() => Ui.Run(() =>
        {
            string bucket = Bucket("docs/a.txt");
            Directory.CreateDirectory("local/up"); File.WriteAllText("local/up/f.txt", "up");
            Directory.CreateDirectory("local/down"); File.WriteAllText("local/g.txt", "g");
            string local = Path.GetFullPath("local");
            var form = Sissle.Start();
            OptionsSpace.Options.JustDoIt = true;
            var batchName = Sissle.Field<TextBox>(form, "batchName");
            Show(form, "/$/" + bucket + "/");
            form.LocalFileSystem.NewFolderView(local, FileSystemListView.FileSystem.Shell);
            Sissle.Click(form, "batchBtn");
            Sissle.Click(form, "runBtn");
            Assert.Equal("Still in Batch Creation Mode", Status(form));
            Select(form.LocalFileSystem, "up");
            Sissle.Click(form, "uploadButton");
            Assert.Equal("No Batch Name", Status(form));
            batchName.Text = "nightly";
            Select(form.LocalFileSystem, "up", "g.txt");
            Sissle.Click(form, "uploadButton");
            Assert.Equal("Only One Local Directory", Status(form));
            Select(form.LocalFileSystem, "up");
            Sissle.Click(form, "uploadButton");
            Idle(form);
            form.LocalFileSystem.NewFolderView(local + "/down", FileSystemListView.FileSystem.Shell);
            Select(form.S3RemoteFileSystem, "docs");
            Sissle.Click(form, "downloadButton");
            Idle(form);
            string dst = "/$/" + bucket + "/";
            Assert.Equal(new[] { "1|nightly|LocalToRemote|" + local + "/up\\||" + dst + "|", "2|nightly|RemoteToLocal|" + dst + "docs/||" + local + "/down\\|" },
                Query("select * from Batch order by id"));
            Assert.Equal(new[] { "docs/a.txt" }, Keys(bucket));                    // recorded, nothing transferred
            Assert.Empty(Directory.GetFileSystemEntries("local/down"));

            Sissle.Click(form, "batchBtn");
            var steps = new List<string>();
            using (new ModalAnswerer(f =>
            {
                foreach (ListViewItem i in Sissle.Field<ListView>(f, "stepsListView").Items) steps.Add(i.Text + " " + i.SubItems[1].Text);
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "inspectBtn");
            }
            Assert.Equal(new[] { "1 LocalToRemote", "2 RemoteToLocal" }, steps);

            using (var boxes = new ModalAnswerer(DialogResult.OK))
            {
                batchName.Text = "weekly";
                Sissle.Click(form, "runBtn");
                Assert.Equal(new[] { "Batch Fail|No batch name, or wrong name, or no entries" }, boxes.Seen);
                batchName.Text = "nightly";
                Sissle.Click(form, "runBtn");
                // Each step opens the transfer window on its list; Continue runs it, and the next step follows its end
                TransferStatus first = Step(form);
                Assert.Equal(local + "/", form.LocalFileSystem.CurrentDir.TrimEnd('\\', '/') + "/");
                Assert.Empty(Directory.GetFileSystemEntries("local/down"));
                Sissle.Click(first, "continueButton");
                Sissle.WaitFor(() => form.Tranny != null && form.Tranny != first, 60);
                Assert.Contains("up/f.txt", Keys(bucket));                   // step 1 ended before step 2 began
                Sissle.Click(Step(form), "continueButton");
                Sissle.WaitFor(() => !Util.Ut.BatchRunning, 60);
                Query("insert into Batch (name, operation) values ('odd', 'Delete')");   // an entry no step runs
                batchName.Text = "odd";
                Sissle.WaitFor(() => Sissle.Field<Button>(form, "runBtn").Enabled, 60);
                Sissle.Click(form, "runBtn");
                Assert.False(Util.Ut.BatchRunning);
                Assert.Contains("Batch Fail|Batch entry 1 (Delete) can not be run", boxes.Seen);
            }
            Assert.Equal("sissle", File.ReadAllText("local/down/docs/a.txt"));
            Assert.Equal(local + "/down/", form.LocalFileSystem.CurrentDir.TrimEnd('\\', '/') + "/");
            form.Close();
        });

        static TransferStatus Step(AmazonS3Transfer form)
        {
            Sissle.WaitFor(() => form.Tranny != null && Sissle.Field<Button>(form.Tranny, "continueButton").Enabled, 60);
            return form.Tranny;
        }

        [Fact]
        public void CompletedUploadMoveAndDeleteUpdateTheDirectoryRows() => Sissle.Run(typeof(DatabaseTests), nameof(DirectoryRows), withS3: true);

        static void DirectoryRows() => Ui.Run(() =>
        {
            string bucket = Bucket("docs/a.txt", "top.txt");
            var form = Sissle.Start();
            Recover(form, bucket);
            string b = "/$/" + bucket + "/";
            Show(form, b);
            var top = form.S3RemoteFileSystem.ArrFolderItems.Cast<IBaseFolderItem>().Single(i => i.Name == "top.txt");
            Completed(new ThreadMessagesSpace.Order { Fop = ThreadMessagesSpace.FHOperations.FHLocalToRemoteFile, Buck = new AmazonFileSystem.BucketAndKeyName(b + "docs/new.txt"), RemoteFolderChanged = b + "docs/", Size = 42, DtDisplay = DateTime.Now });
            Completed(new ThreadMessagesSpace.OrdMove(ThreadMessagesSpace.Operations.OpMove, ThreadMessagesSpace.FHOperations.FHMove, top, b + "docs/top.txt") { Status = true });
            Completed(new ThreadMessagesSpace.Order { Fop = ThreadMessagesSpace.FHOperations.FHDeleteRemoteFile, Buck = new AmazonFileSystem.BucketAndKeyName(b + "docs/a.txt"), RemoteFolderChanged = b + "docs/" });
            Assert.Equal(new[] { "docs|" + bucket + "|", "new.txt|docs|42", "top.txt|docs|6" },
                Query("select d.name, p.name, d.size from Directory d join Directory p on d.parentId = p.id where d.dbId > 0 and d.name <> '" + bucket + "' order by d.name")
                    .Select(r => r.Replace("|0", "|")));
            Assert.Equal(new[] { b, b + "docs/" }, Query("select name from DirectoryName where dbId > 0 order by name"));
            form.Close();
        });

        /// <summary>Hands the database thread an ended file operation, as FileHandling does, and waits until it is written.</summary>
        static void Completed(ThreadMessagesSpace.Order order)
        {
            DBSqlSpace.DBMessageReciever.queueDB.Produce(new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.S3OperationsCompleted, order));
            var wait = new ThreadMessagesSpace.CentralCommMsg(ThreadMessagesSpace.CMType.CMTDBReadBatches, null, new System.Threading.AutoResetEvent(false));
            DBSqlSpace.DBMessageReciever.queueDB.ProduceAndWait(wait, wait.procAre);
        }
    }
}
