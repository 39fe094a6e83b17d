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
            var s3 = S3();
            s3.createBucket(bucket, "US", null).RespConnectionClose();
            foreach (string k in keys) s3.UploadFile(bucket, k, k.EndsWith("/") ? null : MakeFile(k), Kept, null);
            var form = Start();
            ShowS3(form, "/$/");
            return form;
        }

        /// <summary>The program's S3 client pointed at the test's S3 server.</summary>
        static AWSAuthConnection S3()
        {
            global::S3Transfer.Properties.Settings.Default.S3Host = "127.0.0.1";
            global::S3Transfer.Properties.Settings.Default.S3Port = Sissle.S3Port;
            return new AWSAuthConnection();
        }

        /// <summary>Boxes shown by the program, answered OK (the transfer threads report failures in message boxes).</summary>
        static ModalAnswerer boxes;

        static AmazonS3Transfer Start()
        {
            var form = Sissle.Start();
            boxes = new ModalAnswerer(DialogResult.OK);
            return form;
        }

        static string MakeFile(string key)
        {
            string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(f, "content of " + key);
            return f;
        }

        /// <summary>Waits until the form's controls are unlocked (no pane loading, no transfer running).</summary>
        static void Idle(AmazonS3Transfer form) => Sissle.WaitFor(() => !Sissle.Field<bool>(form, "controlsLocked"), 60);

        static void Press(AmazonS3Transfer form, string button) { Idle(form); Sissle.Click(form, button); }

        static void ShowS3(AmazonS3Transfer form, string path)
        {
            Idle(form);
            form.S3RemoteFileSystem.NewFolderView(path, FileSystemListView.FileSystem.S3);
            Sissle.WaitFor(() => form.S3RemoteFileSystem.CurrentDir == path && form.S3RemoteFileSystem.ArrFolderItems != null);
            Idle(form);
        }

        static void ShowLocal(AmazonS3Transfer form, string path)
        {
            Idle(form);
            form.LocalFileSystem.NewFolderView(path, FileSystemListView.FileSystem.Shell);
            Idle(form);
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
            Ready(form);
            var tranny = form.Tranny;
            if (check != null) foreach (ListViewItem it in Sissle.Field<ListView>(tranny, "listView").Items) it.Checked = check(it);
            Sissle.Click(tranny, "continueButton");
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Ui.Pump(300);
        }

        /// <summary>Waits until the transfer window lists the proposed work.</summary>
        static void Ready(AmazonS3Transfer form)
        {
            Sissle.WaitFor(() => form.Tranny != null && Sissle.Field<Button>(form.Tranny, "continueButton").Enabled, 60);
        }

        static string Status(AmazonS3Transfer form) => Sissle.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text;

        static List<string> Keys(string bucket) =>
            new AWSAuthConnection().listBucket(bucket, "", "", 0, "", null).Entries.Cast<ListEntry>().Select(e => e.Key).ToList();

        static readonly DateTime Kept = new DateTime(2020, 1, 2, 3, 4, 6, DateTimeKind.Utc);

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
            string dir = Dir("a.txt", "b.png", "skip.txt", "sub/b.txt");
            var form = StartWith("up1", "dest/");
            ShowLocal(form, dir);
            Press(form, "uploadButton");
            Assert.Equal("No Bucket Selected", Status(form));
            ShowS3(form, "/$/up1/dest/");
            Press(form, "uploadButton");
            Assert.Equal("Select Something to Transfer", Status(form));
            Select(form.LocalFileSystem, "a.txt", "b.png", "skip.txt", "sub");
            Press(form, "uploadButton");
            Continue(form, it => !it.Text.Contains("skip"));
            var keys = Keys("up1");
            Assert.Contains("dest/a.txt", keys);
            Assert.Contains("dest/sub/b.txt", keys);
            Assert.Contains("dest/sub/", keys);
            string back = Path.Combine(dir, "back"); DateTime date = DateTime.MinValue;
            new AWSAuthConnection().DownloadFile("up1", "dest/a.txt", back, ref date);
            Assert.Equal("local a.txt", File.ReadAllText(back));
            Assert.Equal("text/plain", new AWSAuthConnection().GetMetadata("up1", "dest/a.txt")["content-type"]);   // contenttype.xml
            Assert.Equal("image/png", new AWSAuthConnection().GetMetadata("up1", "dest/b.png")["content-type"]);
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
            Press(form, "downloadButton");
            Ready(form);
            new AWSAuthConnection().delete("dn1", "gone.txt", null).RespConnectionClose();
            var t = form.Tranny;
            Sissle.Click(t, "continueButton");
            Sissle.WaitFor(() => Sissle.Field<Button>(t, "continueButton").Text == "Retry", 60);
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
            string dir = Dir(Enumerable.Range(0, 8).Select(i => "m" + i + ".txt").ToArray());
            var form = StartWith("ap1");
            ShowLocal(form, dir);
            ShowS3(form, "/$/ap1/");
            Select(form.LocalFileSystem, "m1.txt");
            Press(form, "uploadButton");
            Ready(form);
            Sissle.Click(form.Tranny, "abortButton");
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Assert.Empty(Keys("ap1"));
            Ui.Pump(500);
            Select(form.LocalFileSystem, Enumerable.Range(0, 8).Select(i => "m" + i + ".txt").ToArray());
            Press(form, "uploadButton");
            Ready(form);
            var t = form.Tranny;
            Sissle.Click(t, "continueButton");
            Sissle.Click(t, "pauseButton");
            Ui.Pump(1500);
            int held = Keys("ap1").Count;
            Ui.Pump(1000);
            Assert.True(held < 8);
            Assert.Equal(held, Keys("ap1").Count);
            Sissle.Click(t, "pauseButton");
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Assert.Equal(8, Keys("ap1").Count);
            form.Close();
        });

        [Fact]
        public void DeleteS3ObjectsAndFoldersThenTheBucket() => Sissle.Run(typeof(TransferTests), nameof(DeleteRemote), withS3: true);

        static void DeleteRemote() => Ui.Run(() =>
        {
            var form = StartWith("del1", "f/", "f/g/x.txt", "f/y.txt", "keep.txt", "z.txt", "m/", "m/a.txt", "m/b.log");
            Select(form.S3RemoteFileSystem, "del1");
            Press(form, "remoteDeleteBtn");
            Assert.Equal("Use Delete Bucket", Status(form));
            ShowS3(form, "/$/del1/");
            Sissle.Field<TextBox>(form, "incexcTextBox").Text = "*.txt";   // b.log is left out, so its folder stays
            Select(form.S3RemoteFileSystem, "f", "m", "z.txt");
            Press(form, "remoteDeleteBtn");
            Continue(form);
            Assert.Equal(new[] { "keep.txt", "m/", "m/b.log" }, Keys("del1").OrderBy(k => k, StringComparer.Ordinal));
            Sissle.Field<TextBox>(form, "incexcTextBox").Text = "";
            ShowS3(form, "/$/");
            Select(form.S3RemoteFileSystem, "del1");
            Press(form, "deleteBucket");
            Continue(form);
            Assert.Contains("Delete Bucket", boxes.Seen);
            var buckets = new AWSAuthConnection().listAllMyBuckets(null).Buckets.Cast<Bucket>().Select(b => b.Name).ToList();
            Assert.DoesNotContain("del1", buckets);
            form.Close();
        });

        [Fact]
        public void DeleteLocalFilesAndFolders() => Sissle.Run(typeof(TransferTests), nameof(DeleteLocal), withS3: true);

        static void DeleteLocal() => Ui.Run(() =>
        {
            string dir = Dir("a.txt", "keep.txt", "sub/deep/b.txt");
            var form = Start();
            ShowLocal(form, dir);
            Press(form, "localDeleteBtn");
            Assert.Equal("Select Something to Delete", Status(form));
            Select(form.LocalFileSystem, "a.txt", "sub");
            Press(form, "localDeleteBtn");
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
            Press(form, "searchBtn");
            Ready(form);
            var lines = Lines(form.Tranny).Where(l => !l.EndsWith("/")).ToList();
            Assert.Equal(2, lines.Count);
            Assert.Contains(lines, l => l.EndsWith("a.txt"));
            Assert.Contains(lines, l => l.EndsWith("bee.bin"));
            Continue(form);
            form.Close();
        });

        /// <summary>The lines of the transfer window as "name:operation".</summary>
        static List<string> Ops(TransferStatus t) =>
            Sissle.Field<ListView>(t, "listView").Items.Cast<ListViewItem>().Select(i => Path.GetFileName(i.Text.TrimEnd('/', '\\')) + ":" + i.SubItems[1].Text).ToList();

        [Fact]
        public void SynchroniseDecidesByPresenceAndDateInEachMode() => Sissle.Run(typeof(TransferTests), nameof(Synch), withS3: true);

        static void Synch() => Ui.Run(() =>
        {
            var cases = new[]
            {
                (Syncher.SynchTypes.RealsSynch, true, "both.txt:Uploading File,loc.txt:Uploading File,rem.txt:Downloading File,s0:Downloading Folder"),
                (Syncher.SynchTypes.LocalMaster, true, "both.txt:Uploading File,loc.txt:Uploading File"),
                (Syncher.SynchTypes.RemoteMaster, true, "rem.txt:Downloading File,s2:Downloading Folder"),
                (Syncher.SynchTypes.LocalMaster, false, "both.txt:Uploading File,loc.txt:Uploading File,rem.txt:Remote Delete File"),
                (Syncher.SynchTypes.RemoteMaster, false, "both.txt:Downloading File,ldir:Local Delete Folder,loc.txt:Local Delete File,rem.txt:Downloading File,s4:Downloading Folder,sub:Local Delete Folder,y.txt:Local Delete File,z.txt:Local Delete File"),
            };
            var names = Enumerable.Range(0, cases.Length).Select(i => "s" + i).ToArray();
            string dir = Dir(names.SelectMany(f => new[] { f + "/both.txt", f + "/loc.txt" }).Concat(new[] { "s4/ldir/y.txt", "s4/ldir/sub/z.txt" }).ToArray());
            var form = StartWith("sy1", names.SelectMany(f => new[] { f + "/both.txt", f + "/rem.txt" }).ToArray());
            ShowLocal(form, dir);
            for (int i = 0; i < cases.Length; i++)
            {
                OptionsSpace.Options.SynchType = cases[i].Item1;
                OptionsSpace.Options.InhibitRemoteDeletesSynching = OptionsSpace.Options.InhibitLocalDeletesSynching = cases[i].Item2;
                OptionsSpace.Options.InhibitForceOverwriteLocalOld = OptionsSpace.Options.InhibitForceOverwriteRemoteOld = cases[i].Item2;
                ShowS3(form, "/$/sy1/");
                Select(form.LocalFileSystem, names[i]);
                Select(form.S3RemoteFileSystem, names[i]);
                Press(form, "Synchronise");
                Ready(form);
                var ops = Ops(form.Tranny);
                Assert.Equal(cases[i].Item3, string.Join(",", ops.OrderBy(o => o, StringComparer.Ordinal)));
                int folder = ops.FindIndex(o => o.Contains("Downloading Folder"));    // the folder comes before its files
                Assert.True(folder < 0 || folder < ops.FindIndex(o => o.Contains("Downloading File")));
                Continue(form);
            }
            Assert.Equal(new[] { "both.txt", "rem.txt" }, Directory.GetFileSystemEntries(Path.Combine(dir, "s4")).Select(Path.GetFileName).OrderBy(n => n));   // ldir went too
            Assert.Equal("content of s4/both.txt", File.ReadAllText(Path.Combine(dir, "s4", "both.txt")));
            Assert.DoesNotContain("s3/rem.txt", Keys("sy1"));
            Assert.Contains("s1/rem.txt", Keys("sy1"));
            form.Close();
        });

        static byte[] Bytes(int n, int seed) { var b = new byte[n]; new Random(seed).NextBytes(b); return b; }

        static void Put(string bucket, string key, byte[] content)
        {
            string f = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllBytes(f, content);
            new AWSAuthConnection().UploadFile(bucket, key, f, Kept, null);
        }

        static string[] StateFolders() => Directory.Exists("temp") ? Directory.GetDirectories("temp") : new string[0];

        [Fact]
        public void SegmentedDownloadFetchesTheFileInPieces() => Sissle.Run(typeof(TransferTests), nameof(Segmented), withS3: true);

        static void Segmented() => Ui.Run(() =>
        {
            string dir = Dir();
            var form = StartWith("sg1");
            Put("sg1", "big.bin", Bytes(5000, 1));
            OptionsSpace.Options.SplitSize = 1000;
            ShowLocal(form, dir);
            ShowS3(form, "/$/sg1/");
            Select(form.S3RemoteFileSystem, "big.bin");
            Press(form, "rangeButton");
            Continue(form);
            Assert.Equal(Bytes(5000, 1), File.ReadAllBytes(Path.Combine(dir, "big.bin")));
            Assert.Equal(Kept, File.GetLastWriteTimeUtc(Path.Combine(dir, "big.bin")));
            Assert.Empty(StateFolders());
            form.Close();
        });

        [Fact]
        public void AStoppedSegmentedDownloadIsResumedFromRetryDownload() => Sissle.Run(typeof(TransferTests), nameof(Resume), withS3: true);

        static void Resume() => Ui.Run(() =>
        {
            string dir = Dir();
            var form = StartWith("rs1");
            boxes.Dispose();
            boxes = new ModalAnswerer(f => { return f.Text == "Amazon S3 Recovery Procedure" ? DialogResult.No : f.Text == "Amazon S3 Network Error" ? DialogResult.Cancel : DialogResult.OK; });
            Press(form, "retryDownloadToolStripMenuItem");   // before any segmented download there is none to choose
            Assert.Equal(new[] { new DlgChooseRecoveryRangeDownloads().Text }, boxes.Seen);
            Put("rs1", "big.bin", Bytes(40000, 2));
            OptionsSpace.Options.SplitSize = 100;
            OptionsSpace.Options.Repeats = 1;
            ShowLocal(form, dir);
            ShowS3(form, "/$/rs1/");
            Select(form.S3RemoteFileSystem, "big.bin");
            Press(form, "rangeButton");
            Ready(form);
            Sissle.Click(form.Tranny, "continueButton");
            // the object changes while its pieces are fetched: the next piece fails, the download stops
            Sissle.WaitFor(() => StateFolders().Any(d => Directory.GetFiles(d).Any(f => !f.EndsWith("splits.txt") && new FileInfo(f).Length > 0)));
            Put("rs1", "big.bin", Bytes(40000, 3));
            Sissle.WaitFor(() => form.Tranny == null, 60);
            Assert.Single(StateFolders());
            Put("rs1", "big.bin", Bytes(40000, 2));
            Press(form, "retryDownloadToolStripMenuItem");
            Sissle.WaitFor(() => form.Tranny == null && !StateFolders().Any(), 60);
            Assert.Contains(new DlgRecover().Text, boxes.Seen);
            Assert.Equal(Bytes(40000, 2), File.ReadAllBytes(Path.Combine(dir, "big.bin")));
            form.Close();
        });

        [Fact]
        public void DroppingLocalItemsOnTheS3PaneUploadsThemWithoutPreview() => Sissle.Run(typeof(TransferTests), nameof(Drop), withS3: true);

        static void Drop() => Ui.Run(() =>
        {
            string dir = Dir("d.txt", "df/e.txt");
            string bucket = "dd" + Guid.NewGuid().ToString("N").Substring(0, 8);    // a new one for each start
            var form = StartWith(bucket);
            ShowS3(form, "/$/" + bucket + "/");
            // the drag source plays the desktop shell: pressed, it drags the two local items, dropped on the S3 pane by xdotool
            var shell = new Form { TopMost = true, StartPosition = FormStartPosition.Manual, Bounds = new System.Drawing.Rectangle(950, 750, 300, 200) };
            shell.MouseDown += (s, e) => shell.DoDragDrop(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dir, "d.txt"), Path.Combine(dir, "df") }), DragDropEffects.Copy);
            shell.Show();
            Ui.Pump(300);
            var at = shell.PointToScreen(new System.Drawing.Point(100, 80));
            var to = form.S3RemoteFileSystem.PointToScreen(new System.Drawing.Point(60, 60));
            System.Diagnostics.Process.Start("xdotool", $"mousemove {at.X} {at.Y} sleep 0.3 mousedown 1 sleep 0.3 mousemove {at.X - 30} {at.Y - 20} sleep 0.3 " +
                $"mousemove {to.X} {to.Y} sleep 0.3 mousemove {to.X + 10} {to.Y + 10} sleep 0.5 mouseup 1");
            Sissle.WaitFor(() => Keys(bucket).Count == 3, 60);
            Assert.Null(form.Tranny);
            Assert.Equal(new[] { "d.txt", "df/", "df/e.txt" }, Keys(bucket));
            Sissle.WaitFor(() => Sissle.Field<Panel>(form, "TransferCommandPanel").Enabled, 20);   // the window unlocks after the drop
            Assert.False(Sissle.Field<bool>(form, "controlsLocked"));
            Assert.Empty(boxes.Seen);
            form.Close();
        });

        [Fact]
        public void DraggingS3ItemsOutDownloadsThemForTheDropTarget() => Sissle.Run(typeof(TransferTests), nameof(DragOut), withS3: true);

        static void DragOut() => Ui.Run(() =>
        {
            string dest = Dir();
            var form = StartWith("do1", "o.txt");
            ShowS3(form, "/$/do1/");
            Select(form.S3RemoteFileSystem, "o.txt");
            // the drop target plays the desktop shell: it asks for the file list and moves the files away
            var shell = new Form { AllowDrop = true, TopMost = true, StartPosition = FormStartPosition.Manual, Bounds = new System.Drawing.Rectangle(950, 750, 300, 200) };
            shell.DragEnter += (s, e) => e.Effect = DragDropEffects.Move;
            shell.DragOver += (s, e) => e.Effect = DragDropEffects.Move;
            shell.DragDrop += (s, e) => { foreach (string f in (string[])e.Data.GetData(DataFormats.FileDrop)) File.Move(f, Path.Combine(dest, Path.GetFileName(f))); };
            shell.Show();
            Ui.Pump(300);
            var pane = form.S3RemoteFileSystem;
            var at = pane.PointToScreen(pane.Items[pane.SelectedIndices[0]].GetBounds(ItemBoundsPortion.Label).Location);
            var to = shell.PointToScreen(new System.Drawing.Point(100, 80));
            // the button stays down while the pointer moves to the target; Shift is held as well, for Mono's drag
            // reports only the modifier keys to QueryContinueDrag, and its release lets the form drop
            System.Diagnostics.Process.Start("xdotool", $"mousemove {at.X + 8} {at.Y + 6} sleep 0.3 mousedown 1 sleep 0.3 keydown shift sleep 0.3 " +
                $"mousemove {at.X + 40} {at.Y + 20} sleep 0.3 mousemove {to.X} {to.Y} sleep 0.3 mousemove {to.X + 10} {to.Y + 10} sleep 0.5 keyup shift sleep 0.3 mousemove {to.X + 20} {to.Y + 20} sleep 0.5 mouseup 1");
            Sissle.WaitFor(() => File.Exists(Path.Combine(dest, "o.txt")), 60);
            Assert.Equal("content of o.txt", File.ReadAllText(Path.Combine(dest, "o.txt")));
            form.Close();
        });

        static List<string> Query(string sql)
        {
            var rows = new List<string>();
            using (var db = new Mono.Data.Sqlite.SqliteConnection("Data Source=sissleDataBase.db"))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                using (var r = cmd.ExecuteReader()) while (r.Read()) rows.Add(r.GetValue(0).ToString());
            }
            return rows;
        }

        [Fact]
        public void UploadWritesDirectoryRowsWhenTheDBIsOkAndANonSissleBucketIsRefused() => Sissle.Run(typeof(TransferTests), nameof(UploadDBAndNonSissle), withS3: true);

        static void UploadDBAndNonSissle() => Ui.Run(() =>
        {
            string dir = Dir("r.txt", "rf/s.txt");
            var form = StartWith("ns1");
            string click = null;
            boxes.Dispose();
            boxes = new ModalAnswerer(f =>
            {
                if (f is DlgDBMaintainence d)
                {
                    foreach (ListViewItem i in d.ChoiceBox.Items) i.Selected = i.Text == "ns1";
                    if (click != null) Sissle.Click(d, click);
                }
                return DialogResult.OK;
            });
            Sissle.Click(form, "recoverDBToolStripMenuItem");       // Options → Recover DB: the bucket's DB is OK
            Sissle.WaitFor(() => Query("select name from DBBucket where dBStatus=1").Contains("ns1"), 60);
            ShowLocal(form, dir);
            ShowS3(form, "/$/ns1/");
            Select(form.LocalFileSystem, "r.txt", "rf");
            Press(form, "uploadButton");
            Continue(form);
            Sissle.WaitFor(() => Query("select name from Directory where dbId > 0").Contains("s.txt"), 30);
            Assert.Equal(new[] { "ns1", "r.txt", "rf", "s.txt" }, Query("select name from Directory where dbId > 0 order by name"));
            click = "nonSissleBtn";                                  // Options → Maintenance DB: the bucket is made non Sissle
            Press(form, "maintenanceDBToolStripMenuItem");
            Sissle.WaitFor(() => Query("select sissleBucket from S3Bucket where name='ns1'").Contains("NonSissle"));
            ShowS3(form, "/$/ns1/");
            Select(form.LocalFileSystem, "r.txt");
            Press(form, "uploadButton");
            Assert.Equal("Trying to write to a non Sissle bucket", Status(form));
            Assert.Null(form.Tranny);
            Assert.Equal(new[] { "r.txt", "rf/", "rf/s.txt" }, Keys("ns1"));
            form.Close();
        });
    }
}