using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Tests.Common;
using Xunit;

namespace Tests.ChangeSerial
{
    /// <summary>The ARCHline stand-in's install, seeded once into the test run's own registry.</summary>
    public class ArchlineInstall
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "archline-" + Guid.NewGuid().ToString("N"));
        public readonly string Log;
        public ArchlineInstall()
        {
            Program.Seed(Dir);
            Log = Path.Combine(Dir, "started.log");
            Environment.SetEnvironmentVariable("ARCHLINE_STUB_LOG", Log);
        }
    }

    public class ChangeSerialTests : IClassFixture<ArchlineInstall>
    {
        const string Serial = "ABCD1234EFGH5678";
        readonly ArchlineInstall install;

        public ChangeSerialTests(ArchlineInstall install)
        {
            this.install = install;
            using (var k = Registry.CurrentUser.CreateSubKey(@"Software\GalvaRix"))
            {
                k.SetValue("Serials2009", "1111222233334444,5555666677778888");
                k.SetValue("Serials2008", "8888777766665555");
                k.SetValue("UserName", "Anna");
                k.SetValue("Company", "Studio A");
            }
            File.Delete(install.Log);
        }

        static T Get<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

        static string HklmSerial(string version)
        {
            using (var k = Registry.LocalMachine.OpenSubKey(@"Software\GalvaRix\ARCHline.XP" + version))
                return (string)k.GetValue("Serial");
        }

        [Fact]
        public void StartShowsVersionPathSerialsAndUser() => Ui.Run(() =>
        {
            using (var f = new global::ChangeSerial.Form1())
            {
                var versions = Get<ComboBox>(f, "cbVersion");
                Assert.Equal(new[] { "2009", "2008", "2007", "2006" }, versions.Items.Cast<string>());
                Assert.Equal(install.Dir + "\\exe\\ARCHlineXP2009.exe", Get<TextBox>(f, "tbPath").Text);
                var serials = Get<ComboBox>(f, "tbSerial");
                Assert.Equal(new[] { "1111222233334444", "5555666677778888" }, serials.Items.Cast<string>());
                Assert.Equal("1111222233334444", serials.Text);
                Assert.Equal("Anna", Get<TextBox>(f, "tbName").Text);
                Assert.Equal("Studio A", Get<TextBox>(f, "tbCompany").Text);

                versions.SelectedIndex = 1;
                Assert.Equal(install.Dir + "\\exe\\ARCHlineXP2008.exe", Get<TextBox>(f, "tbPath").Text);
                Assert.Equal(new[] { "8888777766665555" }, serials.Items.Cast<string>());
            }
        });

        [Fact]
        public void BrowseOpensTheFileDialogForTheVersionsExe() => Ui.Run(() =>
        {
            using (var f = new global::ChangeSerial.Form1())
            using (var boxes = new ModalAnswerer(DialogResult.Cancel))
            {
                f.Show();
                Get<Button>(f, "btSearch").PerformClick();
                Assert.Single(boxes.Seen);
                Assert.Equal(install.Dir + "\\exe\\ARCHlineXP2009.exe", Get<TextBox>(f, "tbPath").Text);
            }
        });

        [Fact]
        public void OkStoresTheSerialAndRemembersItWithTheUser() => Ui.Run(() =>
        {
            using (var f = new global::ChangeSerial.Form1())
            using (var boxes = new ModalAnswerer(DialogResult.No))
            {
                f.Show();
                Get<ComboBox>(f, "tbSerial").Text = Serial;
                Get<TextBox>(f, "tbName").Text = "Bela";
                Get<Button>(f, "btOK").PerformClick();

                Assert.Equal(Serial, HklmSerial("2009"));
                Assert.Equal(new[] { "Serial number changed|The serial number has been stored. Do you want to start ARCHline.XP now?" }, boxes.Seen);
                Assert.False(File.Exists(install.Log));   // no installer for 2009, and "No" starts nothing
                using (var k = Registry.CurrentUser.OpenSubKey(@"Software\GalvaRix"))
                {
                    Assert.Equal("1111222233334444,5555666677778888," + Serial, k.GetValue("Serials2009"));
                    Assert.Equal("Bela", k.GetValue("UserName"));
                }
            }
        });

        [Fact]
        public void OkForAnOldVersionRunsTheInstallerAndStartsArchline() => Ui.Run(() =>
        {
            using (var f = new global::ChangeSerial.Form1())
            using (var boxes = new ModalAnswerer(DialogResult.Yes))
            {
                f.Show();
                Get<ComboBox>(f, "cbVersion").SelectedIndex = 1;
                Get<ComboBox>(f, "tbSerial").Text = Serial;
                Get<Button>(f, "btOK").PerformClick();

                Assert.Equal(Serial, HklmSerial("2008"));
                for (int i = 0; i < 100 && File.ReadAllLines(install.Log).Length < 2; i++) Thread.Sleep(100);
                string[] started = File.ReadAllLines(install.Log);
                Assert.EndsWith(".exe #$file ARCHlineXP2008.exe #$company Studio A #$user Anna #$password " + Serial, started[0]);
                Assert.Equal("ARCHlineXP2008.exe ", started[1]);
                using (var k = Registry.CurrentUser.OpenSubKey(@"Software\GalvaRix"))   // "Yes" remembers the serial too
                {
                    Assert.Equal("8888777766665555," + Serial, k.GetValue("Serials2008"));
                    Assert.Equal("1111222233334444,5555666677778888", k.GetValue("Serials2009"));
                }
            }
        });

        [Fact]
        public void OkRefusesASerialThatIsNot16CharactersLong() => Ui.Run(() =>
        {
            string before = HklmSerial("2009");
            using (var f = new global::ChangeSerial.Form1())
            using (var boxes = new ModalAnswerer(DialogResult.OK))
            {
                f.Show();
                Get<ComboBox>(f, "tbSerial").Text = "SHORT";
                Get<Button>(f, "btOK").PerformClick();
                Assert.Equal(new[] { "Error|The serial number must be 16 characters long." }, boxes.Seen);
                Assert.Equal(before, HklmSerial("2009"));
            }
        });

        [Fact]
        public void OkRefusesWhileArchlineRuns() => Ui.Run(() =>
        {
            // Mono names a managed process "mono-sgen", so a running ARCHline is played by a native program under its name.
            string exe = Path.Combine(install.Dir, "ARCHlineXP2009.exe");
            File.Copy("/bin/sleep", exe, true);
            var running = Process.Start(new ProcessStartInfo(exe, "30") { UseShellExecute = false });
            try
            {
                for (int i = 0; i < 50 && Process.GetProcessesByName("ARCHlineXP2009").Length == 0; i++) Thread.Sleep(100);
                string before = HklmSerial("2009");
                using (var f = new global::ChangeSerial.Form1())
                using (var boxes = new ModalAnswerer(DialogResult.OK))
                {
                    f.Show();
                    Get<ComboBox>(f, "tbSerial").Text = Serial;
                    Get<Button>(f, "btOK").PerformClick();
                    Assert.Equal(new[] { "Error|ARCHline.XP is running. Please quit ARCHline.XP first." }, boxes.Seen);
                    Assert.Equal(before, HklmSerial("2009"));
                }
            }
            finally { running.Kill(); }
        });

        [Fact]
        public void CancelQuits() => Ui.Run(() =>
        {
            var f = new global::ChangeSerial.Form1();
            var click = new System.Windows.Forms.Timer { Interval = 200 };
            click.Tick += (s, e) => { click.Stop(); Get<Button>(f, "btCancel").PerformClick(); };
            click.Start();
            Application.Run(f);   // returns only once Cancel has ended the program's message loop
            Assert.False(f.Visible);
        });
    }
}
