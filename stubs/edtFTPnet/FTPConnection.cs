// Stand-in for edtFTPnet's FTPConnection (EnterpriseDT.Net.Ftp), which is not here. It is not edtFTPnet:
// it hands the work on to the NuGet package FluentFTP. ServerAddress may carry a port ("host:port", else 21).
// Failures come out as IOException. The events are raised on the thread that made the connection when that is
// a UI (STA) thread, through a hidden control made there, and the transfer waits until the handler has run, so that
// the window keeps up with it (a click on Cancel is handled while the upload runs); else on the thread that transfers.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EnterpriseDT.Util.Debug;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
    public class FTPConnection
    {
        readonly Control owner;
        FtpClient client;
        volatile bool cancel;

        /// <summary>Kept only: FluentFTP writes no log, and failures reach the caller as exceptions.</summary>
        public static LogLevel LogLevel { get; set; } = LogLevel.Fatal;

        public string ServerAddress { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>BytesTransferred is raised each time this many more bytes have gone, and at the end.</summary>
        public long TransferNotifyInterval { get; set; } = 4096;
        public int TransferBufferSize { get; set; } = 4096;
        /// <summary>Kept only: FluentFTP logs in on every Connect.</summary>
        public bool AutoLogin { get; set; } = true;
        public FTPTransferType TransferType { get; set; } = FTPTransferType.BINARY;
        public FTPConnectMode ConnectMode { get; set; } = FTPConnectMode.PASV;

        public FTPConnection()
        {
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA) return;
            owner = new Control();
            _ = owner.Handle;   // the handle ties the control to this thread
        }

        public event BytesTransferredHandler BytesTransferred;
        public event FTPFileTransferEventHandler Uploaded;

        public bool IsConnected => client != null && client.IsConnected;

        /// <summary>Connects and logs in; a second call drops the old connection and makes a new one.</summary>
        public void Connect()
        {
            if (client != null) client.Dispose();
            client = null;
            string host = ServerAddress;
            int port = 21, colon = host.LastIndexOf(':');
            if (colon > 0 && int.TryParse(host.Substring(colon + 1), out int p)) { port = p; host = host.Substring(0, colon); }
            var c = new FtpClient(host, UserName, Password, port);
            c.Config.DataConnectionType = ConnectMode == FTPConnectMode.PASV ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            c.Config.UploadDataType = FtpDataType.Binary;
            c.Config.TransferChunkSize = TransferBufferSize;
            try { Run(() => c.Connect()); }
            catch { c.Dispose(); throw; }
            client = c;
        }

        /// <summary>The files and folders of the current remote folder.</summary>
        public FTPFile[] GetFileInfos()
        {
            FtpListItem[] items = Run(() => client.GetListing());
            return Array.ConvertAll(items, i => new FTPFile(i.Name, i.Type == FtpObjectType.Directory));
        }

        public void CreateDirectory(string dir) => Command("MKD " + dir);

        public void ChangeWorkingDirectory(string dir) => Run(() => client.SetWorkingDirectory(dir));

        public void DeleteFile(string remoteFile) => Run(() => client.DeleteFile(remoteFile));

        /// <summary>Logs out and drops the connection.</summary>
        public void Close() { if (client != null) client.Dispose(); client = null; }

        /// <summary>Stops the running upload (or the next one, when none runs yet) after its current block.</summary>
        public void CancelTransfer() { cancel = true; }

        /// <summary>Uploads a local file into the current remote folder. A cancelled upload ends quietly, leaving
        /// what has arrived; Uploaded is raised when the upload ends, cancelled or not.</summary>
        public void UploadFile(string localPath, string remoteFile)
        {
            try
            {
                using (var data = new NotifyingStream(this, File.OpenRead(localPath)))
                    Run(() => client.UploadStream(data, remoteFile, FtpRemoteExists.NoCheck, false, null));
            }
            catch (Exception) when (cancel) { }
            cancel = false;
            FTPFileTransferEventHandler h = Uploaded;
            if (h != null) Raise(() => h(this, new FTPFileTransferEventArgs()));
        }

        void Command(string command)
        {
            FtpReply reply = Run(() => client.Execute(command));
            if (!reply.Success) throw new IOException(reply.Code + " " + reply.Message);
        }

        void Raise(Action raise)
        {
            if (owner == null || !owner.InvokeRequired) raise();
            else owner.Invoke(raise);
        }

        static void Run(Action a) => Run(() => { a(); return 0; });

        static T Run<T>(Func<T> f)
        {
            try { return f(); }
            catch (IOException) { throw; }
            catch (Exception e) { throw new IOException(e.Message, e); }
        }

        /// <summary>The local file as FluentFTP reads it: counts the bytes for BytesTransferred and stops on cancel.</summary>
        sealed class NotifyingStream : Stream
        {
            readonly FTPConnection ftp;
            readonly Stream file;
            long done, told;

            public NotifyingStream(FTPConnection ftp, Stream file) { this.ftp = ftp; this.file = file; }

            public override int Read(byte[] buffer, int offset, int count)
            {
                if (ftp.cancel) throw new OperationCanceledException("Transfer cancelled");
                int n = file.Read(buffer, offset, count);
                done += n;
                BytesTransferredHandler h = ftp.BytesTransferred;
                if (h != null && done > told && (done - told >= ftp.TransferNotifyInterval || done == file.Length))
                {
                    told = done;
                    var e = new BytesTransferredEventArgs(done);
                    ftp.Raise(() => h(ftp, e));
                }
                return n;
            }

            public override bool CanRead => true;
            public override bool CanSeek => file.CanSeek;
            public override bool CanWrite => false;
            public override long Length => file.Length;
            public override long Position { get => file.Position; set => file.Position = value; }
            public override long Seek(long offset, SeekOrigin origin) => file.Seek(offset, origin);
            public override void Flush() { }
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            protected override void Dispose(bool disposing) { if (disposing) file.Dispose(); base.Dispose(disposing); }
        }
    }
}
