/*
 * Pairs a local path with a remote path, holds the item found at each, and records a state for how
 * the two compare. The enums name those states and the direction a synchronisation follows.
 */
using BaseFileSystem;

namespace Syncher
{
    public class SynchCell
    {
        private SynchStates  synchState;
        private IBaseFolderItem localItem;
        private IBaseFolderItem remoteItem;
        private string localPath;
        private string remotePath;

    /// <summary>
    /// Maps 1 to LocalMaster and 2 to RemoteMaster. Every other value, including 0, 3 or negatives,
    /// becomes RealsSynch, so bad input never fails.
    /// </summary>
    public static SynchTypes IntToSynchtype(int n){

        switch (n)
        {
            case 1:
                return SynchTypes.LocalMaster;
            case 2:
                return SynchTypes.RemoteMaster;
            default:
                return SynchTypes.RealsSynch;
        }
    }

    public SynchStates SynchState    { get { return synchState; } set { synchState = value; } }
    public IBaseFolderItem LocalItem { get { return localItem; } set { localItem = value; } }
    public IBaseFolderItem RemoteItem { get { return remoteItem; } set { remoteItem = value; } }
    public string LocalPath { get { return localPath; } set { localPath = value; } }
    public string RemotePath { get { return remotePath; } set { remotePath = value; } }

    /// <summary>
    /// Both items start null until they are assigned through the properties, and the state keeps
    /// its default of Inconsistent.
    /// </summary>
    public    SynchCell(string lpath, string rpath)
    {
        localPath = lpath;
        remotePath = rpath;
        localItem = null;
        remoteItem = null;
    }
}


public enum SynchStates
{
    Inconsistent, 
    BothAreFolders, 
    LocalExistsRemoteDoesnt, 
    RemoteExistsLocalDoesnt, 
    LocalTimeEqualsRemote, 
    LocalNewerTimeThanRemote, 
    RemoteNewerTimeThanLocal
}
public enum SynchTypes
{
    LocalMaster = 1,
    RemoteMaster = 2,
    RealsSynch = 3
}

}
