/*
 * Lets the user pick a project file, then uploads it over FTP into a per-user and per-day folder,
 * with an optional note, progress display and a mail to support at the end. On load the project
 * path comes from the registry or a file dialog, and the size label and Start button follow it.
 * The note and directory text handlers decide whether Start is enabled. Start either connects,
 * prepares the remote folders, uploads the note and hands the project file to an Uploader on a
 * worker thread, or, while an upload runs, cancels it. The two FTP event handlers report progress
 * and finish the run; the flags uploadRunning and uploadCanceled link Start with them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;
using ComponentFactory.Krypton.Toolkit;
using EnterpriseDT.Net.Ftp;

namespace UploadProject {
    public partial class Form1 : KryptonForm {

        #region Editor
        public Form1() {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void Form1_Load(object sender, EventArgs e) {
            bpUpload.Minimum = 0;
            bpUpload.Maximum = 100;

            // The path must be resolved before the size label and the path box can show it.
            GetActualProject();
            // Setting this raises tbDirectory_TextChanged, which may enable Start and clear the
            // status label; the next lines then override both.
            tbDirectory.Text = Environment.UserName;
            uploadRunning = false;
            uploadCanceled = false;
            // Start stays disabled until a note is typed, even if a valid project was found.
            btStart.Enabled = false;
            lUploaded.Text = "Bitte geben Sie Notizen zum Projekt ein!";
        }

        /// <summary>
        /// Holt das vorausgewählte Projekt oder das zuletzt verwendete aus der Registry.
        /// </summary>
        private void GetActualProject() {
            RegistryKey key = null;

            try {
                // Reads the key's default value; any failure, such as a missing key, leaves the
                // path empty.
                key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\GalvaRix\\ARCHline.XP2009\\CurrentProject");
                actProject = key.GetValue("", "").ToString();

            } catch (Exception) {
                actProject = "";
            }

            // Sonst das Öffnen neuer Dokumente versuchen
            if (!File.Exists(actProject)) {
                // Only prompts when the stored path does not name an existing file; cancelling
                // then keeps the empty or stale path, and ShowFileSize disables Start.
                actProject = OpenProject();
            }

            ShowFileSize();
            AdjustPath();
        }

        /// <summary>
        /// Aktion zum Wählen eines Dokuments (Projekt/Puck/Zeichnung)
        /// </summary>
        private void btChooseProject_Click(object sender, EventArgs e) {
            actProject = OpenProject();
            ShowFileSize();
            AdjustPath();
            // Re-runs the note check so Start reflects the new project together with the current
            // note.
            tbNote_TextChanged(this, e);
        }

        /// <summary>
        /// Öffnet ein Open-File Dialog und gibt den aktuell gewählten Pfad zurück. Wird keine Auswahl getroffen, dann 
        /// wird das alte Projekt verwendet oder ein leerer String, wenn es noch kein Projekt gibt.
        /// </summary>
        /// <returns></returns>
        private string OpenProject() {
            string path = "";
            RegistryKey key = null;
            RegistryKey key2 = null;

            // Looks for the drawing directory under the current user first, then under the local
            // machine, and finally falls back to the drive root.
            key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\GalvaRix\\ARCHline.XP2008\\Environment Params");
            try {
                path = key.GetValue("DRAWINGDIR").ToString();
            }
            catch (Exception) {
            }

            if (path.Length == 0) {
                key2 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GalvaRix\\ARCHline.XP2008\\Environment Params");
                path = Convert.ToString(key2?.GetValue("DRAWINGDIR"));
            }
            if (path.Length == 0) {
                path = "C:\\";
            }
            // Strips a "%s" placeholder that may be stored in the registered directory.
            path = path.Replace("%s", "");
            ofdProject.InitialDirectory = path;

            ofdProject.Filter = "ARCHline.XP Projekt (*.pro)|*.pro|ARCHline.XP Zeichnung (*.asc)|*.asc|Alle Dateien (*.*)|*.*";
            if (ofdProject.ShowDialog() == DialogResult.OK) {
                path = ofdProject.FileName;
            }
            else {
                // On cancel the previous project stays selected, or the empty string if there was
                // none.
                path = actProject;
            }
            return path;
        }

        /// <summary>
        /// Stellt die Anzeige des Pfades abhängig von der Checkbox ein.
        /// </summary>
        private void AdjustPath() {
            if (cbShowFullPath.Checked) {
                tbProject.Text = actProject;
            } else {
                // For "C:\Daten\Haus.pro" the box shows only "Haus".
                tbProject.Text = System.IO.Path.GetFileNameWithoutExtension(actProject);
            }
        }

        private void cbShowFullPath_CheckedChanged(object sender, EventArgs e) {
            AdjustPath();
        }

        /// <summary>
        /// Stores the byte count in UploadFileSize for the progress handler and shows it in KB,
        /// switching to MB above 1024 KB; for 3,145,728 bytes this gives 3072 KB, shown as 3 MB.
        /// </summary>
        private void ShowFileSize() {
            double size;
            FileInfo f = null;
            if (File.Exists(actProject)) {
                f = new FileInfo(actProject);
                UploadFileSize = f.Length;
                size = Math.Round(UploadFileSize / 1024, 2);
                lFileSize.Text = size.ToString() + " KB";
                if (size > 1024) {
                    size = Math.Round(size / 1024, 2);
                    lFileSize.Text = size.ToString() + " MB";
                }
                // Start is enabled exactly when the project file exists.
                btStart.Enabled = true;

            } else {
                lFileSize.Text = "0.00 MB";
                btStart.Enabled = false;
            }

        }

        /// <summary>
        /// Lists the current remote directory and reports whether it holds a directory named
        /// fileName.
        /// </summary>
        private bool RemoteFileExists(string fileName, bool directory) {
            int num;
            FTPFile[] fileInfos = null;
            try {
                fileInfos = this.ftp.GetFileInfos();
            }
            catch (IOException) {
                // If listing fails, the connect mode is flipped between active and passive and one
                // reconnect is tried.
                if (this.ftp.ConnectMode == FTPConnectMode.ACTIVE) {
                    this.ftp.ConnectMode = FTPConnectMode.PASV;
                }
                else {
                    this.ftp.ConnectMode = FTPConnectMode.ACTIVE;
                }
                try {
                    this.ftp.Connect();
                    fileInfos = this.ftp.GetFileInfos();
                }
                catch (IOException) {
                    MessageBox.Show("Verbindung zum ftp Server fehlgeschlagen!\nBitte überprüfen Sie Ihre Interneteinstellungen und starten Sie das Programm neu!", "Fehler bei Verbindung", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // A second failure ends the whole process instead of returning.
                    Application.Exit();
                    Environment.Exit(0);
                }
            }
            bool existiert = false;
            for (num = 0; num < fileInfos.Length; num++) {
                if (fileInfos[num].Name.Equals(fileName) && fileInfos[num].Dir)
                    existiert = true;

            }

            return existiert;
        }

        private void btStart_Click(object sender, EventArgs e) {
            string start_dir = null;
            string date = null;
            string notepath = null;
            Thread oThread = null;
            Uploader oUp = null;
            // While an upload runs the button acts as Cancel: the flag tells UploadFinishedHandler
            // to delete the partial remote file.
            if (this.uploadRunning) {
                this.uploadCanceled = true;
                this.ftp.CancelTransfer();
                this.btStart.Text = "Upload starten";
                this.btStart.Enabled = true;

            }
            else {
                this.lUploaded.Text = "Upload wird vorbereitet...";
                // Repaints the form so the status text appears before the blocking connect.
                base.Update();
                this.bpUpload.Value = 0;
                this.btStart.Enabled = false;
                this.ftp = new FTPConnection();
                FTPConnection.LogLevel = EnterpriseDT.Util.Debug.LogLevel.Fatal;
                this.ftp.ServerAddress = this.tbServer.Text;
                this.ftp.UserName = this.tbUser.Text;
                this.ftp.Password = this.tbPass.Text;
                // 0x4000 is 16384, so progress events come roughly every 16 KB and the buffer has
                // the same size.
                this.ftp.TransferNotifyInterval = 0x4000L;
                this.ftp.TransferBufferSize = 0x4000;
                this.ftp.AutoLogin = true;
                this.ftp.TransferType = FTPTransferType.BINARY;
                if (this.cbPassive.Checked) {
                    this.ftp.ConnectMode = FTPConnectMode.PASV;
                }
                else {
                    this.ftp.ConnectMode = FTPConnectMode.ACTIVE;
                }
                try {
                    // Connection errors are not reported here; the IsConnected check below
                    // decides.
                    this.ftp.Connect();
                }
                catch (Exception) {
                }
                if (!this.ftp.IsConnected) {
                    MessageBox.Show("Verbindung zum ftp Server fehlgeschlagen!\nBitte überprüfen Sie Ihre Interneteinstellungen und starten Sie das Programm neu!", "Fehler bei Verbindung", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.lUploaded.Text = "Fehler bei Verbindung!";
                }
                else {
                    // Encodes the directory name and turns every % into _, so "Büro 1" becomes
                    // "B_c3_bcro+1".
                    start_dir = HttpUtility.UrlEncode(this.tbDirectory.Text);
                    start_dir = start_dir.Replace("%", "_");
                    if (!this.RemoteFileExists(start_dir, true)) {
                        this.ftp.CreateDirectory(start_dir);
                    }
                    this.ftp.ChangeWorkingDirectory(start_dir);
                    // A second folder named by the date as eight digits, year, month, day, keeps
                    // each day's uploads apart.
                    DateTime today = DateTime.Now;
                    date = today.ToString("yyyyMMdd");
                    if (!this.RemoteFileExists(date, true)) {
                        this.ftp.CreateDirectory(date);
                    }
                    this.ftp.ChangeWorkingDirectory(date);
                    if (this.tbNote.Text.Length > 0) {
                        // The note goes through a temporary local file, is uploaded as
                        // readme-<project name>.txt and the temporary file is then removed.
                        notepath = Path.GetTempFileName();
                        File.WriteAllText(notepath, this.tbNote.Text);
                        this.ftp.UploadFile(notepath, "readme-" + Path.GetFileNameWithoutExtension(this.actProject) + ".txt");
                        File.Delete(notepath);
                    }
                    // The handlers are attached only after the note upload, so that transfer does
                    // not drive the progress bar or the finish handler.
                    this.ftp.BytesTransferred += new BytesTransferredHandler(this.BytesTransferedHandler);
                    this.ftp.Uploaded += new FTPFileTransferEventHandler(this.UploadFinishedHandler);
                    oUp = new Uploader(this.ftp, this.actProject);
                    // The project upload runs on its own thread so the form stays responsive and
                    // the button can cancel.
                    oThread = new Thread(new ThreadStart(oUp.DoUpload));
                    oThread.Start();
                    this.uploadRunning = true;
                    this.uploadCanceled = false;
                    this.btStart.Text = "Upload abbrechen";
                    this.btStart.Enabled = true;
                }
            }
        }

        private void UploadFinishedHandler(object sender, FTPFileTransferEventArgs e) {
            if (this.uploadCanceled) {
                // Removes the partial file by name from the current remote directory, which is the
                // date folder.
                this.ftp.DeleteFile(Path.GetFileName(this.actProject));
                lUploaded.Text = "Upload abgebrochen.";

            } else {
                lUploaded.Text = "Upload fertiggestellt.";
                // The support mail is only prepared after an upload that was not cancelled.
                SendMail();
            }
            this.bpUpload.Value = 0;
            this.uploadRunning = false;
            this.btStart.Text = "Upload starten";
            // Each run closes its connection; the next Start creates a new FTPConnection.
            this.ftp.Close();
        }

        private void BytesTransferedHandler(object sender, BytesTransferredEventArgs e) {
            int percent;
            string actText = null;
            // Uses the size from ShowFileSize; 512 KB sent of 2048 KB gives 25 percent.
            percent = (int)Math.Round(e.ByteCount * 100 / UploadFileSize, 0);
            bpUpload.Value = percent;
            actText = String.Format("Fortschritt: {0:N} von {1:N} KB ({2:N0}%)", e.ByteCount / 1024, UploadFileSize / 1024, percent);
            lUploaded.Text = actText;
        }

        /// <summary>
        /// Prüft, ob die angegebene Anwendung in einem anderen Prozess läuft
        /// </summary>
        private bool SwitchToApplication(string appName) {
            // Returns true if any process with this name other than the current one is running.
            foreach (Process process in Process.GetProcessesByName(appName)) {
                if (process.Id != Process.GetCurrentProcess().Id) {
                    return true;
                }
            }
            return false;
        }



        private void btExit_Click(object sender, EventArgs e) {
            Application.Exit();
        }

        private void btEditServer_Click(object sender, EventArgs e) {
            // FTP Server bearbeiten

            tbServer.ReadOnly = false;
            tbUser.ReadOnly = false;
            tbPass.ReadOnly = false;
            cbPassive.Enabled = true;
            // Start is re-enabled when the project file exists, regardless of the note.
            btStart.Enabled = File.Exists(actProject);


        }

        private void tbNote_TextChanged(object sender, EventArgs e) {
            if (tbNote.Text.Length > 0) {
                // Start needs both a non-empty note and an existing project file.
                btStart.Enabled = File.Exists(actProject);
            } else {
                btStart.Enabled = false;
            }

            if (tbNote.Text.Length > 0) {
                lUploaded.Text = "";
            } else {
                lUploaded.Text = "Bitte geben Sie Notizen zum Projekt ein!";
            }
            

        }

        private void btHelp_Click(object sender, EventArgs e) {
            help dlg = new help();
            // Loads the help page from the application's startup directory into the help dialog.
            dlg.helpBrowser.Navigate("file://" + Application.StartupPath + "\\UploadHelp.html");
            dlg.ShowDialog();
        }

        private void tbDirectory_TextChanged(object sender, EventArgs e) {
            if (tbDirectory.Text.Length > 0) {
                // Start needs a non-empty directory name and an existing project file.
                btStart.Enabled = File.Exists(actProject);
            } else {
                btStart.Enabled = false;
            }

            if (tbDirectory.Text.Length > 0) {
                lUploaded.Text = "";
            } else {
                lUploaded.Text = "Bitte geben Sie ein Verzeichnis ein!";
            }

        }

        /// <summary>
        /// Holt den mail Client des Benutzers und erstellt eine Nachricht
        /// </summary>
        private void SendMail() {
            Process p;
            string tempDir = null;
            string notiz = null;
            try {

                // Builds the same directory name as btStart_Click so the mail names the remote
                // folder.
                tempDir = HttpUtility.UrlEncode(tbDirectory.Text);
                tempDir = tempDir.Replace("%", "_");

                // Eingabe Text umwandeln
                notiz = tbNote.Text.Replace("\"", "%22").Replace("\n", "%0D%0A");

                p = new Process();
                // Starting explorer with the mailto link opens the user's default mail client with
                // subject and body filled in.
                p.StartInfo.FileName = "explorer";
                p.StartInfo.Arguments = "\"mailto:Customer Support <support@project-support.example>?subject=ARCHline Project Upload&body=Projekt " + tbProject.Text + " wurde von " + tbDirectory.Text.Replace("\"", "%22") + " (Verzeichnis: " + tempDir + ") hochgeladen.%0D%0A%0D%0ANotiz:%0D%0A" + notiz + "\"";
                p.StartInfo.UseShellExecute = false;
                // Blocks until explorer exits; any failure while building or starting the mail is
                // ignored.
                Process.Start(p.StartInfo).WaitForExit();

            } catch (Exception) {
            } 

         


        }

        #endregion
    }

}
