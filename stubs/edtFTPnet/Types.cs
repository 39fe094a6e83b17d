// Stand-in for the small types of edtFTPnet (EnterpriseDT.Net.Ftp, EnterpriseDT.Util.Debug), which is not here:
// the members the callers use, for FTPConnection.cs.
namespace EnterpriseDT.Net.Ftp
{
    public enum FTPConnectMode { ACTIVE, PASV }

    public enum FTPTransferType { BINARY }

    /// <summary>An entry of a remote folder listing.</summary>
    public class FTPFile
    {
        public FTPFile(string name, bool dir) { Name = name; Dir = dir; }

        public string Name { get; }
        public bool Dir { get; }
    }

    public delegate void BytesTransferredHandler(object sender, BytesTransferredEventArgs e);

    public class BytesTransferredEventArgs : System.EventArgs
    {
        public BytesTransferredEventArgs(long byteCount) { ByteCount = byteCount; }

        /// <summary>The bytes of the running transfer that have gone so far.</summary>
        public long ByteCount { get; }
    }

    public delegate void FTPFileTransferEventHandler(object sender, FTPFileTransferEventArgs e);

    public class FTPFileTransferEventArgs : System.EventArgs { }
}

namespace EnterpriseDT.Util.Debug
{
    public enum LogLevel { Fatal }
}
