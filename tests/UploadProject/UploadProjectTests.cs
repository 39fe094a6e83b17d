using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Tests.Common;
using Xunit;

namespace Tests.UploadProject
{
    /// <summary>A pyftpdlib server on 127.0.0.1 with a user and a writable folder, a project file,
    /// and the explorer stand-in on PATH recording the mail it is asked for.</summary>
    public sealed class FtpServer : IDisposable
    {
        public const string User = "tester", Pass = "secret";
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
        public readonly string Root, Project, MailLog;
        public readonly byte[] Bytes = new byte[200 * 1024];
        public readonly int Port;
        readonly Process server;

        static string SourceFolder([System.Runtime.CompilerServices.CallerFilePath] string file = "") => Path.GetDirectoryName(file);

        public FtpServer()
        {
            Root = Path.Combine(Dir, "ftp");
            Directory.CreateDirectory(Root);
            Project = Path.Combine(Dir, "Haus.pro");
            new Random(1).NextBytes(Bytes);
            File.WriteAllBytes(Project, Bytes);
            MailLog = Path.Combine(Dir, "mail.log");
            Environment.SetEnvironmentVariable("EXPLORER_STUB_LOG", MailLog);
            string explorer = Path.GetFullPath(Path.Combine(SourceFolder(), "../../stubs/explorer"));
            Environment.SetEnvironmentVariable("PATH", explorer + ":" + Environment.GetEnvironmentVariable("PATH"));

            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i 127.0.0.1 -p {Port} -u {User} -P {Pass} -d {Root} -w")
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new Exception("FTP server did not start");
        }

        public void Dispose() { server.Kill(); server.WaitForExit(); Directory.Delete(Dir, true); }
    }

    public class UploadProjectTests : IClassFixture<FtpServer>
    {
        const string ConnectionFailed = "Fehler bei Verbindung|Verbindung zum ftp Server fehlgeschlagen!\nBitte überprüfen Sie Ihre Interneteinstellungen und starten Sie das Programm neu!";
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly FtpServer ftp;
        readonly string today = DateTime.Now.ToString("yyyyMMdd");

        public UploadProjectTests(FtpServer ftp)
        {
            this.ftp = ftp;
            SetProject(ftp.Project);
            using (var k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GalvaRix\ARCHline.XP2008\Environment Params"))
                k.SetValue("DRAWINGDIR", ftp.Dir);
        }

        static void SetProject(string path)
        {
            using (var k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\GalvaRix\ARCHline.XP2009\CurrentProject"))
                k.SetValue("", path);
        }

        static T Get<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

        /// <summary>Form1 shown (so that it loads) and pointed at the test's FTP server.</summary>
        global::UploadProject.Form1 Open()
        {
            var f = new global::UploadProject.Form1();
            f.Show();
            Get<TextBox>(f, "tbServer").Text = "127.0.0.1:" + ftp.Port;
            Get<TextBox>(f, "tbUser").Text = FtpServer.User;
            Get<TextBox>(f, "tbPass").Text = FtpServer.Pass;
            return f;
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++) { Application.DoEvents(); Thread.Sleep(20); }
            Assert.True(done(), "timed out");
        }

        [Fact]
        public void StartShowsTheCurrentProjectItsSizeAndTheUserFolder() => Ui.Run(() =>
        {
            using (var f = new global::UploadProject.Form1())
            {
                f.Show();
                Assert.Equal("Haus", Get<TextBox>(f, "tbProject").Text);
                Assert.Equal("200 KB", Get<Label>(f, "lFileSize").Text);
                Assert.Equal(Environment.UserName, Get<TextBox>(f, "tbDirectory").Text);
                Assert.Equal("localhost", Get<TextBox>(f, "tbServer").Text);
                Assert.False(Get<Button>(f, "btStart").Enabled);
                Assert.Equal("Bitte geben Sie Notizen zum Projekt ein!", Get<Label>(f, "lUploaded").Text);
            }
        });

        [Fact]
        public void StartWithoutAProjectAsksForOne() => Ui.Run(() =>
        {
            SetProject(Path.Combine(ftp.Dir, "gone.pro"));
            using (var boxes = new ModalAnswerer(DialogResult.Cancel))
            using (var f = new global::UploadProject.Form1())
            {
                f.Show();
                Assert.Equal(new[] { "Projekt wählen" }, boxes.Seen);
                Assert.Equal("0.00 MB", Get<Label>(f, "lFileSize").Text);
                Get<TextBox>(f, "tbNote").Text = "x";   // a note alone starts no upload without a project
                Assert.False(Get<Button>(f, "btStart").Enabled);
            }
            // no drawing folder set for the user nor for the machine
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\GalvaRix\ARCHline.XP2008\Environment Params", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\GalvaRix\ARCHline.XP2008\Environment Params", false);
            using (var boxes = new ModalAnswerer(DialogResult.Cancel))
            using (var f = new global::UploadProject.Form1())
            {
                f.Show();
                Assert.Equal(new[] { "Projekt wählen" }, boxes.Seen);
            }
        });

        [Fact]
        public void ChooseProjectTakesTheFileFromTheDialog() => Ui.Run(() =>
        {
            string other = Path.Combine(ftp.Dir, "Garage.asc");
            File.WriteAllBytes(other, new byte[3 * 1024 * 1024]);
            using (var f = Open())
            {
                var dialog = (FileDialog)typeof(global::UploadProject.Form1).GetField("ofdProject", Hidden).GetValue(f);
                using (var boxes = new ModalAnswerer(d =>
                {   // types the file name into Mono's file dialog and presses its Open button
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Hidden).GetValue(dialog)).Text = other;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Hidden).GetValue(dialog)).PerformClick();
                    return DialogResult.OK;
                }))
                {
                    Get<Button>(f, "btChooseProject").PerformClick();
                    Assert.Single(boxes.Seen);
                }
                Assert.Equal("Garage", Get<TextBox>(f, "tbProject").Text);
                Assert.Equal("3 MB", Get<Label>(f, "lFileSize").Text);
            }
        });

        [Fact]
        public void ShowFullPathSwitchesBetweenPathAndName() => Ui.Run(() =>
        {
            using (var f = Open())
            {
                var full = Get<CheckBox>(f, "cbShowFullPath");
                full.Checked = true;
                Assert.Equal(ftp.Project, Get<TextBox>(f, "tbProject").Text);
                full.Checked = false;
                Assert.Equal("Haus", Get<TextBox>(f, "tbProject").Text);
            }
        });

        [Fact]
        public void EditServerUnlocksTheServerFields() => Ui.Run(() =>
        {
            using (var f = Open())
            {
                Assert.True(Get<TextBox>(f, "tbServer").ReadOnly);
                Get<Button>(f, "btEditServer").PerformClick();
                Assert.False(Get<TextBox>(f, "tbServer").ReadOnly || Get<TextBox>(f, "tbUser").ReadOnly || Get<TextBox>(f, "tbPass").ReadOnly);
                Assert.True(Get<CheckBox>(f, "cbPassive").Enabled);
                Assert.True(Get<Button>(f, "btStart").Enabled);
            }
        });

        [Fact]
        public void UploadSendsTheNoteAndTheProjectAndOpensTheMail() => Ui.Run(() =>
        {
            using (var f = Open())
            {
                var status = Get<Label>(f, "lUploaded");
                var seen = new List<string>();
                status.TextChanged += (s, e) => seen.Add(status.Text);
                Get<TextBox>(f, "tbNote").Text = "Bitte \"Dach\" prüfen";
                Get<Button>(f, "btStart").PerformClick();
                WaitFor(() => status.Text == "Upload fertiggestellt.");

                string remote = Path.Combine(ftp.Root, Environment.UserName, today);
                Assert.Equal("Bitte \"Dach\" prüfen", File.ReadAllText(Path.Combine(remote, "readme-Haus.txt")));
                Assert.Equal(ftp.Bytes, File.ReadAllBytes(Path.Combine(remote, "Haus.pro")));
                Assert.True(seen.Count(t => t.StartsWith("Fortschritt: ")) > 1);
                Assert.Contains("Fortschritt: 200.00 von 200.00 KB (100%)", seen);
                Assert.Equal(0, Get<ProgressBar>(f, "bpUpload").Value);
                Assert.Equal("Upload starten", Get<Button>(f, "btStart").Text);
                Assert.Contains("mailto:Customer Support <support@project-support.example>?subject=ARCHline Project Upload&body=Projekt Haus wurde von "
                    + Environment.UserName + " (Verzeichnis: " + Environment.UserName + ") hochgeladen.%0D%0A%0D%0ANotiz:%0D%0ABitte %22Dach%22 prüfen",
                    File.ReadAllLines(ftp.MailLog));
            }
        });

        [Fact]
        public void CancelStopsTheUploadAndDeletesTheRemoteFile() => Ui.Run(() =>
        {
            string big = Path.Combine(ftp.Dir, "Gross.pro");   // large enough that the upload runs for a while at local speed
            using (var file = File.Create(big)) file.SetLength(256L << 20);
            SetProject(big);
            using (var f = Open())
            {
                Get<CheckBox>(f, "cbPassive").Checked = false;   // active mode this time
                Get<TextBox>(f, "tbDirectory").Text = "Jörg M";
                Get<TextBox>(f, "tbNote").Text = "Abbruch";
                var start = Get<Button>(f, "btStart");
                var status = Get<Label>(f, "lUploaded");
                var middle = new System.Drawing.Point(start.Width / 2, start.Height / 2);
                Ui.Pointer(start, middle);
                Assert.Equal("Upload abbrechen", start.Text);
                WaitFor(() => status.Text.StartsWith("Fortschritt: "));
                Ui.Pointer(start, middle);
                WaitFor(() => status.Text == "Upload abgebrochen.");
                Ui.Pump(1000);   // no second upload follows

                string remote = Path.Combine(ftp.Root, "J_c3_b6rg+M", today);
                Assert.True(File.Exists(Path.Combine(remote, "readme-Gross.txt")));
                Assert.False(File.Exists(Path.Combine(remote, "Gross.pro")));
                Assert.Equal("Upload abgebrochen.", status.Text);
                Assert.Equal("Upload starten", start.Text);
                Assert.DoesNotContain(File.Exists(ftp.MailLog) ? File.ReadAllLines(ftp.MailLog) : new string[0], l => l.Contains("Jörg"));
            }
        });

        [Fact]
        public void EmptyNoteOrFolderDisablesStart() => Ui.Run(() =>
        {
            using (var f = Open())
            {
                var start = Get<Button>(f, "btStart");
                var note = Get<TextBox>(f, "tbNote");
                note.Text = "x";
                Assert.True(start.Enabled);
                note.Text = "";
                Assert.False(start.Enabled);
                Assert.Equal("Bitte geben Sie Notizen zum Projekt ein!", Get<Label>(f, "lUploaded").Text);
                note.Text = "x";
                Get<TextBox>(f, "tbDirectory").Text = "";
                Assert.False(start.Enabled);
                Assert.Equal("Bitte geben Sie ein Verzeichnis ein!", Get<Label>(f, "lUploaded").Text);
            }
        });

        [Fact]
        public void WrongPasswordOrServerShowsTheConnectionFailure() => Ui.Run(() =>
        {
            using (var f = Open())
            using (var boxes = new ModalAnswerer(DialogResult.OK))
            {
                Get<TextBox>(f, "tbPass").Text = "wrong";
                Get<TextBox>(f, "tbNote").Text = "x";
                Get<Button>(f, "btStart").PerformClick();
                Assert.Equal("Fehler bei Verbindung!", Get<Label>(f, "lUploaded").Text);

                var closed = new TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                Get<TextBox>(f, "tbServer").Text = "127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
                closed.Stop();
                Get<TextBox>(f, "tbPass").Text = FtpServer.Pass;
                Get<TextBox>(f, "tbNote").Text = "xy";
                Get<Button>(f, "btStart").PerformClick();
                Assert.Equal(new[] { ConnectionFailed, ConnectionFailed }, boxes.Seen);
            }
        });

        [Fact]
        public void HelpOpensTheHelpWindow() => Ui.Run(() =>
        {
            using (var f = Open())
            using (var boxes = new ModalAnswerer(DialogResult.Cancel))
            {
                Get<Button>(f, "btHelp").PerformClick();
                Assert.Equal(new[] { "Hilfe zum Projekt-Upload" }, boxes.Seen);
            }
        });

        [Fact]
        public void ExitEndsTheProgram() => Ui.Run(() =>
        {
            var f = new global::UploadProject.Form1();
            var click = new System.Windows.Forms.Timer { Interval = 200 };
            click.Tick += (s, e) => { click.Stop(); Get<Button>(f, "btExit").PerformClick(); };
            click.Start();
            Application.Run(f);   // returns only once Exit has ended the program's message loop
            Assert.False(f.Visible);
        });
    }
}
