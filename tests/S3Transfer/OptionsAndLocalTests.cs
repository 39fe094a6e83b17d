using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BaseFileSystem;
using Mono.Data.Sqlite;
using OptionsSpace;
using S3Transfer.Forms;
using Tests.Common;
using Xunit;

namespace Tests.S3Transfer
{
    public class OptionsAndLocalTests
    {
        static AmazonS3Transfer Ready(AmazonS3Transfer form)
        {
            Sissle.WaitFor(() => Sissle.Field<Panel>(form, "LocalPanel").Enabled);
            return form;
        }

        static List<string> Names(AmazonS3Transfer form) =>
            form.LocalFileSystem.ArrFolderItems.Cast<IBaseFolderItem>().Select(i => i.Name).ToList();

        static void Raise(Control c, string on, EventArgs e) =>
            c.GetType().GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

        // Types keys into the form: Xvfb has no window manager, so the form is given the input focus as one would,
        // and a real message loop runs (it pre-processes keys, which DoEvents does not).
        static void Type(Form form, string keys)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
            XCloseDisplay(display);
            SendKeys.Send(keys);
            var loop = new ApplicationContext();
            var timer = new Timer { Interval = 1500 };
            timer.Tick += (s, e) => { timer.Stop(); loop.ExitThread(); };
            timer.Start();
            Application.Run(loop);
        }

        static SQLiteWrap.NET.SQLiteClient DbClient() =>
            (SQLiteWrap.NET.SQLiteClient)typeof(DBSqlSpace.DBMessageReciever).GetField("db", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        static int SqlCount(string sql)
        {
            using (var db = new SqliteConnection("Data Source=sissleDataBase.db"))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void OptionsAndDatabaseAreKeptForTheNextStart()
        {
            string cwd = Child.NewFolder();
            Sissle.Run(typeof(OptionsAndLocalTests), nameof(EnterCodesAndExit), true, cwd);
            Sissle.Run(typeof(OptionsAndLocalTests), nameof(NextStart), true, cwd);
        }

        // Options: codes typed, every tab opened, OK; then Exit saves the options and closes the database.
        static void EnterCodesAndExit() => Ui.Run(() =>
        {
            var form = Ready(Sissle.Start());
            var tabs = new List<string>();
            int tabCount = 0;
            using (var boxes = new ModalAnswerer(f =>
            {
                Sissle.Field<TextBox>(f, "AcessKey").Text = " AKIDTYPED ";
                Sissle.Field<TextBox>(f, "SecretAccessKey").Text = "typed-secret";
                var tc = Sissle.Field<TabControl>(f, "tabControl");
                tabCount = tc.TabCount;
                foreach (TabPage p in tc.TabPages) { tc.SelectedTab = p; Application.DoEvents(); if (p.Visible) tabs.Add(p.Name); }
                tc.SelectedIndex = 0;
                Sissle.Click(f, "accessCodesOk");
                return f.DialogResult;
            }))
                Sissle.Click(form, "optionsToolStripMenuItem1");
            Assert.Equal(7, tabCount);
            Assert.Equal(tabCount, tabs.Distinct().Count());
            Assert.Equal("AKIDTYPED", Options.AwsAccessKeyId);
            Assert.NotEqual("", global::S3Transfer.Properties.Settings.Default.AccessID);
            Assert.DoesNotContain("AKIDTYPED", global::S3Transfer.Properties.Settings.Default.AccessID);

            Sissle.WaitFor(() => SqlCount("select count(*) from sqlite_master where name='S3Bucket'") == 1);
            Options.DeleteBatchSize = 77;
            Sissle.Click(Ready(form), "exitToolStripMenuItem");
            Sissle.WaitFor(() => form.IsDisposed);
            Assert.ThrowsAny<Exception>(() => DbClient().Execute("select 1"));   // closed
        });

        static void NextStart() => Ui.Run(() =>
        {
            using (var db = new SqliteConnection("Data Source=sissleDataBase.db"))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = "insert into DirectoryName (name, dbId) values ('kept', 0)";
                cmd.ExecuteNonQuery();
            }
            LicenseStrings.RegStatus = true;
            var form = new AmazonS3Transfer();
            Assert.Equal("AKIDTYPED", Options.AwsAccessKeyId);
            Assert.Equal("typed-secret", Options.AwsSecretAccessKey);
            Assert.Equal(77, Options.DeleteBatchSize);
            form.Show();
            Sissle.WaitFor(() => DbClient() != null);   // opened; a database found wanting would be made new right after
            Ui.Pump(1000);
            Assert.Equal(1, SqlCount("select count(*) from DirectoryName where name='kept'"));
            form.Close();
        });

        [Fact]
        public void OptionsRefuseFaultyCryptoAndNastyInput() => Sissle.Run(typeof(OptionsAndLocalTests), nameof(OptionsRefused), withS3: true);

        static void OptionsRefused() => Ui.Run(() =>
        {
            var form = Ready(Sissle.Start());
            ModalAnswerer again = null;
            using (var boxes = new ModalAnswerer(f =>
            {
                if (!(f is DlgOptionsForm)) { again = again ?? new ModalAnswerer(DialogResult.No); return DialogResult.OK; }
                Sissle.Field<CheckBox>(f, "rc4EncryptionCheckBox").Checked = true;
                Sissle.Field<RadioButton>(f, "rijndaelRadio").Checked = true;
                Sissle.Field<TextBox>(f, "passwordTextBox").Text = "short";
                Sissle.Field<TextBox>(f, "ivTextBox").Text = "short";
                Sissle.Click(f, "accessCodesOk");
                return f.DialogResult;
            }))
                Sissle.Click(form, "optionsToolStripMenuItem1");
            using (again)
                Assert.Equal(new[] { new DlgOptionsForm().Text }, again.Seen);   // shown again to correct, then cancelled
            Assert.False(Options.Encryption);

            using (var boxes = new ModalAnswerer(f =>
            {
                if (!(f is DlgOptionsForm)) return DialogResult.OK;
                Sissle.Field<TextBox>(f, "AcessKey").Text = "AKIDNASTY";
                Sissle.Field<TextBox>(f, "numericBalls").Text = "99999999999";
                Sissle.Click(f, "accessCodesOk");
                return f.DialogResult;
            }))
            {
                Sissle.Click(form, "optionsToolStripMenuItem1");
                Assert.Contains("Illegal Input|You entered some nasty input text. I am reverting to stored options. Try again ! Carefully !!", boxes.Seen);
            }
            Assert.Equal("", Options.AwsAccessKeyId);   // the stored codes of a new folder: none
            form.Close();
        });

        [Fact]
        public void LocalPaneBrowsesTheDisk() => Sissle.Run(typeof(OptionsAndLocalTests), nameof(Browse), withS3: true);

        static void Browse() => Ui.Run(() =>
        {
            string cwd = Directory.GetCurrentDirectory();
            Directory.CreateDirectory("sub");
            File.WriteAllText("sub/inner.txt", "x");
            var form = Ready(Sissle.Start());
            var list = form.LocalFileSystem;
            Assert.Contains("/", Names(form));   // the My Computer root: the file-system roots and home

            form.LocalFolderTextBox.Text = cwd;
            using (var boxes = new ModalAnswerer(DialogResult.OK))
                Sissle.Click(form, "localFolderDialogBtn");
            Assert.Equal(cwd + "\\", list.CurrentDir);   // the program's folder paths end in a backslash
            Assert.Contains("sub", Names(form));

            list.SelectedIndices.Add(Names(form).IndexOf("sub"));
            Raise(list, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(new[] { "inner.txt" }, Names(form));
            Assert.Equal(cwd + "/sub\\", form.LocalFolderTextBox.Text);

            File.WriteAllText("sub/new.txt", "x");
            Sissle.Click(form, "localRefreshBtn");
            Assert.Contains("new.txt", Names(form));

            Sissle.Click(form, "upLocalBtn");
            Assert.Equal(cwd + "\\", list.CurrentDir);
            for (int i = 0; i < 20 && !list.CurrentDir.StartsWith("::"); i++) Sissle.Click(form, "upLocalBtn");
            Assert.Contains("/", Names(form));

            form.LocalFolderTextBox.Text = cwd;
            using (new ModalAnswerer(DialogResult.OK))
                Sissle.Click(form, "localFolderDialogBtn");
            list.SelectedIndices.Add(Names(form).IndexOf("sub"));
            Directory.Delete("sub", true);   // gone since it was listed; its listing fails and no repeat is asked
            using (new ModalAnswerer(DialogResult.Cancel))
                Raise(list, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal(cwd + "/sub\\", list.CurrentDir);
            Assert.Empty(Names(form));   // not the list of the folder before
            form.Close();
        });

        [Fact]
        public void LocalMakeFolderFromButtonAndMenu() => Sissle.Run(typeof(OptionsAndLocalTests), nameof(MakeFolder), withS3: true);

        static void MakeFolder() => Ui.Run(() =>
        {
            var form = Ready(Sissle.Start());
            form.LocalFolderTextBox.Text = Directory.GetCurrentDirectory();
            using (new ModalAnswerer(DialogResult.OK))
                Sissle.Click(form, "localFolderDialogBtn");

            Sissle.Field<TextBox>(form, "LocalMkDirTextBox").Text = "made";
            Sissle.Click(form, "LocalMkDirButton");
            Assert.True(Directory.Exists("made"));
            Assert.Contains("made", Names(form));

            Sissle.Field<TextBox>(form, "LocalMkDirTextBox").Text = "bad:name";
            Sissle.Click(form, "LocalMkDirButton");
            Assert.Equal("Illegal Name", Sissle.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text);
            Assert.False(Directory.Exists("bad:name"));

            using (new ModalAnswerer(f => { Sissle.Field<TextBox>(f, "folderTextBox").Text = "viaMenu"; return DialogResult.OK; }))
                Sissle.Click(form, "localMkDirToolStripMenuItem");
            Assert.True(Directory.Exists("viaMenu"));
            Assert.Contains("viaMenu", Names(form));
            form.Close();
        });

        [Fact]
        public void ViewsSortAndSelectAll() => Sissle.Run(typeof(OptionsAndLocalTests), nameof(Views), withS3: true);

        static void Views() => Ui.Run(() =>
        {
            foreach (var n in new[] { "b.txt", "c.txt", "a.txt" }) File.WriteAllText(n, n);
            var form = Ready(Sissle.Start());
            var list = form.LocalFileSystem;
            form.LocalFolderTextBox.Text = Directory.GetCurrentDirectory();
            using (new ModalAnswerer(DialogResult.OK))
                Sissle.Click(form, "localFolderDialogBtn");

            Sissle.Click(form, "localLargeToolStripMenuItem");
            Assert.Equal(View.LargeIcon, list.View);
            Sissle.Click(form, "localSmallIconsToolStripMenuItem");
            Assert.Equal(View.SmallIcon, list.View);
            Assert.False(Sissle.Field<ToolStripMenuItem>(form, "localLargeToolStripMenuItem").Checked);
            Sissle.Click(form, "localDetailsToolStripMenuItem");
            Assert.Equal(View.Details, list.View);

            Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
            var files = Names(form).Where(n => n.EndsWith(".txt")).ToList();
            Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, files);
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "c.txt", "b.txt", "a.txt" }, Names(form).Where(n => n.EndsWith(".txt")));

            list.Focus();
            Type(form, "^a");
            Assert.Equal(list.VirtualListSize, list.SelectedIndices.Count);
            form.Close();
        });

        [Fact]
        public void ResetUnlocksAStuckWindow() => Sissle.Run(typeof(OptionsAndLocalTests), nameof(Reset), withS3: true);

        static void Reset() => Ui.Run(() =>
        {
            var form = Ready(Sissle.Start());
            form.LockControls(false);   // a stuck operation leaves the controls locked
            using (var boxes = new ModalAnswerer(DialogResult.OK))
            {
                Sissle.Click(form, "resetToolStripMenuItem");
                Assert.Contains("Remote Operation failed|Operation Stopped", boxes.Seen);
            }
            Assert.True(Sissle.Field<Panel>(form, "LocalPanel").Enabled);
            Assert.False(form.LocalFileSystem.DisableControl);
            form.Close();
        });
    }
}
