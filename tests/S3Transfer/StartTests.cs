using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using S3Transfer.Forms;
using Tests.Common;
using Xunit;

namespace Tests.S3Transfer
{
    public class StartTests
    {
        static string Texts(Control c) => c.Text + "|" + string.Join("|", c.Controls.Cast<Control>().Select(Texts));

        [Fact]
        public void StartWithTheLicenceRefusedShowsOptionsThenAboutAndCloses() => Sissle.Run(typeof(StartTests), nameof(RefusedStart));

        static void RefusedStart() => Ui.Run(() =>
        {
            var form = new AmazonS3Transfer();
            var about = new List<string>();
            using (var boxes = new ModalAnswerer(f => { if (f is AboutWithLicensing) about.Add(Texts(f)); return DialogResult.Cancel; }))
            {
                Application.Run(form);   // as Main runs it: the form closes itself after About
                Assert.Contains("|Trial Period has expired. Please obtain a license", boxes.Seen);
                Assert.Equal(2, boxes.Seen.Count(s => s == new DlgOptionsForm().Text));
                Assert.Single(about);
                Assert.Contains("Not Registered", about[0]);
                Assert.False(LicenseStrings.RegStatus);
                Assert.True(form.IsDisposed || !form.Visible);
            }
            Assert.False(File.Exists("sissleDataBase.db"));
        });

        [Fact]
        public void LicensedStartOpensBothPanesAndCreatesTheDatabase() => Sissle.Run(typeof(StartTests), nameof(LicensedStart), withS3: true);

        static void LicensedStart() => Ui.Run(() =>
        {
            var form = Sissle.Start();
            Sissle.WaitFor(() => File.Exists("sissleDataBase.db"));
            Ui.Pump(1000);
            using (var db = new SqliteConnection("Data Source=sissleDataBase.db"))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = "select name from sqlite_master where type='table'";
                var tables = new List<string>();
                using (var r = cmd.ExecuteReader()) while (r.Read()) tables.Add(r.GetString(0));
                Assert.Subset(new HashSet<string>(tables), new HashSet<string> { "Directory", "DirectoryName", "DBBucket", "S3Bucket", "Batch" });
            }
            Assert.True(form.LocalFileSystem.Items.Count > 0);
            foreach (Control c in form.Controls) Assert.True(form.ClientRectangle.Contains(c.Bounds), c.Name + " " + c.Bounds);
            form.Close();
        });
    }
}
