using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.amazon.s3;
using S3Transfer.Forms;
using Tests.Common;
using WindowForms;
using Xunit;

namespace Tests.S3Transfer
{
    /// <summary>The transfer jobs run from the main form's panes and buttons, answered in the transfer window.</summary>
    public class TransferTests
    {
        /// <summary>Starts the form with a new bucket holding the given keys ("a/" makes a folder marker).</summary>
        static AmazonS3Transfer StartWith(string bucket, params string[] keys)
        {
            var form = Sissle.Start();
            var s3 = new AWSAuthConnection();
            s3.createBucket(bucket, "US", null).RespConnectionClose();
            foreach (string k in keys) s3.UploadFile(bucket, k, k.EndsWith("/") ? null : MakeFile(k), Kept, null);
            ShowS3(form, "/$/");
            return form;
        }

        static string MakeFile(string key)
        {
            string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(f, "content of " + key);
            return f;
        }

        static void ShowS3(AmazonS3Transfer form, string path)
        {
            form.S3RemoteFileSystem.NewFolderView(path, FileSystemListView.FileSystem.S3);
            Sissle.WaitFor(() => form.S3RemoteFileSystem.CurrentDir == path && form.S3RemoteFileSystem.ArrFolderItems != null);
            Sissle.Pump(300);
        }

        static void ShowLocal(AmazonS3Transfer form, string path)
        {
            form.LocalFileSystem.NewFolderView(path, FileSystemListView.FileSystem.Shell);
            Sissle.Pump(200);
        }

        /// <summary>Selects the pane's items of the given names.</summary>
        static void Select(FileSystemListView pane, params string[] names)
        {
            pane.SelectedIndices.Clear();
            for (int i = 0; i < pane.ArrFolderItems.Count; i++)
                if (names.Contains(((BaseFileSystem.IBaseFolderItem)pane.ArrFolderItems[i]).Name)) pane.SelectedIndices.Add(i);
            Assert.Equal(names.Length, pane.SelectedIndices.Count);
        }

        /// <summary>Waits for the transfer window's list, lets check decide each line, presses Continue, waits until the work is over.</summary>
        static void Continue(AmazonS3Transfer form, Func<ListViewItem, bool> check = null)
        {
            Sissle.WaitFor(() => form.Tranny != null && Sissle.Field<Button>(form.Tranny, "continueButton").Enabled, 60);
            var tranny = form.Tranny;
            if (check != null) foreach (ListViewItem it in Sissle.Field<ListView>(tranny, "listView").Items) it.Checked = check(it);
            Sissle.Click(tranny, "continueButton");
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Sissle.Pump(300);
        }

        static string Status(AmazonS3Transfer form) => Sissle.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text;

        static List<string> Keys(string bucket) =>
            new AWSAuthConnection().listBucket(bucket, "", "", 0, "", null).Entries.Cast<ListEntry>().Select(e => e.Key).ToList();

        static readonly DateTime Kept = new DateTime(2020, 1, 2, 3, 4, 6, DateTimeKind.Utc);

        static void Log(string what) => File.AppendAllText("/tmp/h6/log.txt", what + "\n");

        static string Dir(params string[] files)
        {
            string dir = Child.NewFolder();
            foreach (string f in files)
            {
                string path = Path.Combine(dir, f);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (!f.EndsWith("/")) File.WriteAllText(path, "local " + f);
            }
            return dir;
        }

        static List<string> Lines(TransferStatus t) =>
            Sissle.Field<ListView>(t, "listView").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();

        [Fact]
        public void UploadSendsTheCheckedFilesAndFoldersIntoTheS3Folder() => Sissle.Run(typeof(TransferTests), nameof(Upload), withS3: true);

        static void Upload() => Ui.Run(() =>
        {
            string dir = Dir("a.txt", "skip.txt", "sub/b.txt");
            var form = StartWith("up1", "dest/");
            ShowLocal(form, dir);
            Sissle.Click(form, "uploadButton");
            Assert.Equal("No Bucket Selected", Status(form));
            ShowS3(form, "/$/up1/dest/");
            Sissle.Click(form, "uploadButton");
            Assert.Equal("Select Something to Transfer", Status(form));
            Select(form.LocalFileSystem, "a.txt", "skip.txt", "sub");
            Sissle.Click(form, "uploadButton");
            Continue(form, it => { Log("upline " + it.Text); return !it.Text.Contains("skip"); });
            var keys = Keys("up1");
            Log("up keys " + string.Join(",", keys));
            Assert.Contains("dest/a.txt", keys);
            Assert.Contains("dest/sub/b.txt", keys);
            Assert.DoesNotContain("dest/skip.txt", keys);
            form.Close();
        });

        [Fact]
        public void DownloadKeepsTheDateAndAFailedFileIsListedForRetry() => Sissle.Run(typeof(TransferTests), nameof(Download), withS3: true);

        static void Download() => Ui.Run(() =>
        {
            string dir = Dir();
            var form = StartWith("dn1", "f/x.txt", "top.txt", "gone.txt");
            ShowLocal(form, dir);
            ShowS3(form, "/$/dn1/");
            Select(form.S3RemoteFileSystem, "f", "top.txt", "gone.txt");
            Sissle.Click(form, "downloadButton");
            Sissle.WaitFor(() => form.Tranny != null && Sissle.Field<Button>(form.Tranny, "continueButton").Enabled, 60);
            new AWSAuthConnection().delete("dn1", "gone.txt", null).RespConnectionClose();
            var t = form.Tranny;
            Sissle.Click(t, "continueButton");
            Sissle.WaitFor(() => Sissle.Field<Button>(t, "continueButton").Text == "Retry", 60);
            Log("dn retry " + string.Join(",", Lines(t)) + " files " + string.Join(",", Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories)));
            Assert.Equal("content of top.txt", File.ReadAllText(Path.Combine(dir, "top.txt")));
            Assert.Equal(Kept, File.GetLastWriteTimeUtc(Path.Combine(dir, "top.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "f", "x.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "gone.txt")));
            Assert.Single(Lines(t));
            new AWSAuthConnection().UploadFile("dn1", "gone.txt", MakeFile("gone.txt"), Kept, null);
            Sissle.Click(t, "continueButton");
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Assert.True(File.Exists(Path.Combine(dir, "gone.txt")));
            form.Close();
        });

        [Fact]
        public void AbortInThePreviewTransfersNothingAndPauseHoldsTheWorkUntilResume() => Sissle.Run(typeof(TransferTests), nameof(AbortPause), withS3: true);

        static void AbortPause() => Ui.Run(() =>
        {
            string dir = Dir(Enumerable.Range(0, 40).Select(i => "m" + i + ".txt").ToArray());
            var form = StartWith("ap1");
            ShowLocal(form, dir);
            ShowS3(form, "/$/ap1/");
            Select(form.LocalFileSystem, "m1.txt");
            Sissle.Click(form, "uploadButton");
            Sissle.WaitFor(() => form.Tranny != null && Sissle.Field<Button>(form.Tranny, "continueButton").Enabled, 60);
            Sissle.Click(form.Tranny, "abortButton");
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Assert.Empty(Keys("ap1"));
            Sissle.Pump(500);
            Select(form.LocalFileSystem, Enumerable.Range(0, 40).Select(i => "m" + i + ".txt").ToArray());
            Sissle.Click(form, "uploadButton");
            Sissle.WaitFor(() => form.Tranny != null && Sissle.Field<Button>(form.Tranny, "continueButton").Enabled, 60);
            var t = form.Tranny;
            Sissle.Click(t, "continueButton");
            Sissle.Click(t, "pauseButton");
            Sissle.Pump(1500);
            int held = Keys("ap1").Count;
            Sissle.Pump(1000);
            Log("paused at " + held + " then " + Keys("ap1").Count);
            Assert.True(held < 40);
            Assert.Equal(held, Keys("ap1").Count);
            Sissle.Click(t, "pauseButton");
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Assert.Equal(40, Keys("ap1").Count);
            form.Close();
        });

        [Fact]
        public void DeleteS3ObjectsAndFoldersThenTheBucket() => Sissle.Run(typeof(TransferTests), nameof(DeleteRemote), withS3: true);

        static void DeleteRemote() => Ui.Run(() =>
        {
            var form = StartWith("del1", "f/", "f/g/x.txt", "f/y.txt", "keep.txt", "z.txt");
            Select(form.S3RemoteFileSystem, "del1");
            Sissle.Click(form, "remoteDeleteBtn");
            Assert.Equal("Use Delete Bucket", Status(form));
            ShowS3(form, "/$/del1/");
            Select(form.S3RemoteFileSystem, "f", "z.txt");
            Sissle.Click(form, "remoteDeleteBtn");
            Continue(form);
            Log("del keys " + string.Join(",", Keys("del1")));
            Assert.Equal(new[] { "keep.txt" }, Keys("del1"));
            ShowS3(form, "/$/");
            Select(form.S3RemoteFileSystem, "del1");
            using (var boxes = new ModalAnswerer(f => DialogResult.OK))
            {
                Sissle.Click(form, "deleteBucket");
                Continue(form);
                Log("delbucket seen " + string.Join(",", boxes.Seen));
            }
            var buckets = new AWSAuthConnection().listAllMyBuckets(null).Buckets.Cast<Bucket>().Select(b => b.Name).ToList();
            Assert.DoesNotContain("del1", buckets);
            form.Close();
        });

        [Fact]
        public void DeleteLocalFilesAndFolders() => Sissle.Run(typeof(TransferTests), nameof(DeleteLocal), withS3: true);

        static void DeleteLocal() => Ui.Run(() =>
        {
            string dir = Dir("a.txt", "keep.txt", "sub/deep/b.txt");
            var form = Sissle.Start();
            ShowLocal(form, dir);
            Sissle.Click(form, "localDeleteBtn");
            Assert.Equal("Select Something to Delete", Status(form));
            Select(form.LocalFileSystem, "a.txt", "sub");
            Sissle.Click(form, "localDeleteBtn");
            Continue(form);
            Assert.Equal(new[] { Path.Combine(dir, "keep.txt") }, Directory.GetFileSystemEntries(dir));
            form.Close();
        });

        [Fact]
        public void SearchListsTheS3ItemsTheMaskLetThrough() => Sissle.Run(typeof(TransferTests), nameof(Search), withS3: true);

        static void Search() => Ui.Run(() =>
        {
            var form = StartWith("se1", "d/a.txt", "d/b.log", "d/bee.bin", "top.dat");
            Sissle.Field<TextBox>(form, "incexcTextBox").Text = "*.txt;>^be";
            ShowS3(form, "/$/se1/");
            Select(form.S3RemoteFileSystem, "d", "top.dat");
            Sissle.Click(form, "searchBtn");
            Sissle.WaitFor(() => form.Tranny != null && Sissle.Field<Button>(form.Tranny, "continueButton").Enabled, 60);
            var lines = Lines(form.Tranny);
            Log("search " + string.Join(",", lines) + " incexc " + OptionsSpace.Options.IncOrExc);
            Assert.Equal(2, lines.Count);
            Assert.Contains(lines, l => l.EndsWith("a.txt"));
            Assert.Contains(lines, l => l.EndsWith("bee.bin"));
            Continue(form);
            form.Close();
        });
    }
}
