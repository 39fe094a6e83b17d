using System.IO;
using EnterpriseDT.Net.Ftp;

namespace UploadProject {
    /// <summary>
    /// Lädt eine Datei unter ihrem Namen in das aktuelle Verzeichnis der ftp Verbindung hoch (läuft im eigenen Thread).
    /// Fortschritt und Ende meldet die Verbindung über ihre Events BytesTransferred und Uploaded.
    /// </summary>
    public class Uploader {
        private FTPConnection ftp;
        private string file;

        public Uploader(FTPConnection ftp, string file) {
            this.ftp = ftp;
            this.file = file;
        }

        public void DoUpload() {
            ftp.UploadFile(file, Path.GetFileName(file));
        }
    }
}
