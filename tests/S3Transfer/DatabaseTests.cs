using System;
using System.Collections;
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
                Sissle.WaitFor(() => Query("select name from DBBucket where dBStatus=1").Contains(bucket));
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

            form.RemoteNewFolderView("/$/" + bucket + "/docs/");
            var s3 = PaneNames(form);
            Sissle.Click(form, "DBS3Btn");
            Assert.Equal("DB", Sissle.Field<Button>(form, "DBS3Btn").Text);
            Assert.Contains(bucket, PaneNames(form));
            form.RemoteNewFolderView("/$/" + bucket + "/docs/");
            Assert.Equal(new[] { "a.txt", "sub" }, s3);
            Assert.Equal(s3, PaneNames(form));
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
            form.RemoteNewFolderView("/$/" + bucket + "/");
            string opened = null;
            using (var boxes = new ModalAnswerer(f =>
            {
                var tree = ((DlgFolderTree)f).FolderTreeView;
                Console.Error.WriteLine("TREE " + f + " " + tree.SelectedNode?.FullPath + " " + tree.Nodes.Count);
                opened = tree.SelectedNode.Text;
                tree.SelectedNode.Expand();
                tree.SelectedNode = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.Text == "docs");
                return DialogResult.OK;
            }))
            {
                Sissle.Click(form, "remoteFolderDialogBtn");
                Console.Error.WriteLine("BOXES " + string.Join(";;", boxes.Seen) + " " + Sissle.Field<TextBox>(form, "remoteFolderTextBox").Text);
            }
            Assert.Equal(bucket, opened);
            Assert.Equal("/$/" + bucket + "/docs/", Sissle.Field<TextBox>(form, "remoteFolderTextBox").Text);
            Assert.Equal(new[] { "a.txt", "sub" }, PaneNames(form));
            form.Close();
        });

        [Fact]
        public void MaintenanceCyclesSissleFlagApplicationAndDBStatusAndStoresThem() => Sissle.Run(typeof(DatabaseTests), nameof(Maintenance), withS3: true);

        static void Maintenance() => Ui.Run(() =>
        {
            string bucket = Bucket("top.txt");
            var form = Sissle.Start();
            Recover(form, bucket);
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
                Sissle.Pump(3000);
                Console.Error.WriteLine("SHOWN " + string.Join(" ;; ", shown));
                foreach (string r in Query("select * from S3Bucket")) Console.Error.WriteLine("S3B " + r);
                Console.Error.WriteLine("SEEN " + string.Join(" ;; ", boxes.Seen));
            }
            Assert.Equal(new[] { bucket, "** Non Sissle **", "** S3Fox **", "** DBUninitialised **" }, shown.Take(4));
            Assert.Equal(new[] { "Non Sissle|S3Fox" }, Query("select sissleBucket, bucketApplication from S3Bucket where name='" + bucket + "'"));
            foreach (string r in Query("select * from DBBucket")) Console.Error.WriteLine("DBB " + r);
            foreach (string r in Query("select * from Directory")) Console.Error.WriteLine("DIR " + r);
            form.Close();
            throw new Exception("explore");
        });
    }
}
