/*
 * Lists the message terms of the threaded work pipeline. Operations are the requests a user makes,
 * FHOperations are single file-handling steps, and CMType names the kinds of message on the
 * central queue. EWType and WSType are commands for two kinds of worker. ShellDataObject shows how
 * they combine: OpRemoteToLocal travels inside a GuiRequestsOperation message.
 */
using WindowForms;
using AmazonFileSystem;
using Util;

namespace ThreadMessagesSpace
{
/// <summary>
/// FHNotSet is zero, so an unassigned step reads as not set. Values follow declaration order, so
/// adding a member in the middle renumbers every member after it.
/// </summary>
public enum FHOperations { FHNotSet = 0, FHLocalToRemoteFile, FHRemoteToLocalFile, FHLocalToRemoteFolder, FHRemoteToLocalFolder,
    FHDeleteLocalFile, FHDeleteLocalFolder, FHDeleteRemoteFile, FHDeleteRemoteFolder, FHRemoteDeleteBucket,
    FHRemoteMkDir, FHRemoteMkBck, FHListFolder, FHWriteAcl, FHDlgWriteAcl,
    FHGetUTC, FHConvertFolders, FHGetLocation, FHGUIRemoteMkDir,
FHCopy, FHMove, FHChangeMetdata, FHDlgChangeMetdata, FHMetdata,
FHRecoverDownloadInBits, FHSearch }

/// <summary>
/// GuiRequestsOperation is zero, the default for an unassigned message type.
/// </summary>
public enum CMType {GuiRequestsOperation = 0, 
    WorkSheetProduced, WorkSheetEditted, WorkSheetCompleted,
    S3OperationsStatusChange, S3OperationsCompleted, 
    Abort, PWSAborted,
    WindowClosed,
    TestActivate,
    CMTDBOpen, CMTDBJustOpen, CMTDBClose, CMTDBRecover, CMTCheckBuckets, 
    CMTRunBatch,
    CMTS3OperationsCompletedDB,
    CMTWorkSheetCompletedDB,
    CMTDBFindRemoteFile, CMTDBFindRemoteFileInt, 
    CMTDBFindRemoteFolder, CMTDBItems,
    CMTDBDeleteBatch, CMTDBConvertS3ToDB,
    CMTDBReadBatches, CMTDBAddingToBucketInfo,
    CMTDBBegin, CMTDBCommit, CMTDBMaintenance,
    CMTPause, CMTContinue, WorkSheetProducedNoChildAction
}

public enum EWType {NewWorkSheet = 0, S3OperationsStatusChange, 
    S3OperationsCompleted, Abort, Aborted, TestActivate, Pause, Continue}
public enum WSType {ProduceWorkSheet = 0, Abort, FillCache, TestActivate}

/// <summary>
/// OpNotSet is zero, so a default Operations value means no operation was chosen.
/// </summary>
public enum Operations { OpNotSet = 0, OpLocalToRemote, OpRemoteToLocal, OpDeleteLocal, OpDeleteRemote,
    OpRemoteDeleteBucket, OpRemoteDeleteKey, OpRemoteMkDir, OpSynchronisation, OpWriteAcl,
    OpDlgWriteAcl, OpGrabItems, OpRecover, OpSynchFolderFill, OpDB,
    OpTool, OpLocation, OpCopy, OpMove, OpSynch,
    OpChangeMetdata, OpDlgChangeMetdata, OpMetdata, OpSearch }
}
