/*
 * Carries out one queued Order on a worker thread: either an Amazon S3 request made through
 * AWSAuthConnection or a local file or folder delete, chosen by OperationFH from order.Fop. Most
 * handlers wrap their request in a while loop that ends on success. Each failure goes to
 * staticCatchTransferFile, which returns only for a WebException that HandleRepeatExceptions lets
 * repeat; otherwise it reports the failure and throws. Outcomes travel back as ExecuteWorkSheetMsg
 * items produced on ExecuteWorkSchedule.queueEW, with Status false on failure. The handlers share
 * the order, LogRequest and successCompleted fields, and OperationFH must set order before any of
 * them runs; any exception they let escape ends in OperationFH's empty catch.
 */
using AmazonFileSystem;
using BaseFileSystem;
using Cache;
using com.amazon.s3;
using ExecuteWorkScheduleSpace;
using OptionsSpace;
using S3Transfer.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ThreadMessagesSpace;
using Util;



namespace ExecuteWorkScheduleSpace
{
    /// <summary>
    /// HandleRepeatExceptions and LogHandleWebException are called unqualified from static methods
    /// here, so they are static members reached through the S3ExcLog base.
    /// </summary>
    public class FileHandling: S3ExcLog
    {
        /// <summary>
        /// The order being executed. OperationFH replaces it on each call and every handler reads
        /// it, so calls on one instance must not overlap.
        /// </summary>
        private Order order;
        /// <summary>
        /// Error callback given to S3Folder.ItemsS3 by Items. It binds to the EHandlerParams
        /// overload of staticCatchTransferFile, which always reports through the order carried in
        /// the parameters and uses an empty preamble.
        /// </summary>
        public S3Folder.ExceptHandler eHandler = staticCatchTransferFile;


        /// <summary>
        /// Both this key and report.key are assigned the source path at the start of each upload or
        /// download.
        /// </summary>
        private string reportKey = "";
        private Report report = new Report();
        /// <summary>
        /// Request log copied from the connection by DeleteKeyName and WriteAcls when a
        /// WebException escapes, because those methods keep their connection to themselves;
        /// DeleteDirFH and DeleteKeyFH pass it on to the error report.
        /// </summary>
        private string LogRequest = "";
        /// <summary>
        /// Progress flags handed by reference to AWSAuthConnection.Move. CopyCommon clears all four
        /// before a move, and copies leave them as they are.
        /// </summary>
        private bool[] successCompleted= new bool[4];


        public FileHandling()
        {
        }

        /// <summary>
        /// Returns true when the order must not run. Grab-items orders are never stopped, and a
        /// null order or an EventStopIndex of -1 stops at once with no report. Otherwise the shared
        /// stop event is polled; if it is set, the stopped event at EventStopIndex is signalled and
        /// a user-abort failure is reported for the order.
        /// </summary>
        bool CheckAbort()
        {
            if (order != null)
            {
                if (order.Op == Operations.OpGrabItems)
                {
                    return false;
                }
            }
            if (order == null)
            {
                return true;
            }
            if (order.EventStopIndex == -1)
            {
                return true;
            }
            // WaitOne with a zero timeout tests the event and returns at once, so a pending stop
            // request is seen without blocking the worker.
            if (ExecuteWorkSchedule.EWSEventStopThread.WaitOne(0, true))
            {
                ExecuteWorkSchedule.EWSEventThreadStopped[order.EventStopIndex].Set();
                this.CommWithExecError("User Requested Abort");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pool-style entry point: stateInfo must be an Order, since the cast throws otherwise and
        /// the exception is swallowed below. After the abort check, the order's Fop selects one
        /// handler; an Fop with no case does nothing and sends no completion message. Any exception
        /// that escapes a handler is caught and discarded here, including those
        /// staticCatchTransferFile rethrows after reporting.
        /// </summary>
        public void OperationFH(object stateInfo)
        {
            try
            {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "ThreadPool";   // a pool thread keeps the name of its first order
                order = (Order)stateInfo;
                if (CheckAbort())
                {
                    return;
                }

                // Catch All Exceptions Where this is entered
                switch (order.Fop)
                {
                    case FHOperations.FHLocalToRemoteFile:
                        this.LocalToRemoteFH();
                        break;
                    case FHOperations.FHRemoteToLocalFile:
                        this.RemoteToLocalFH();
                        break;
                    // A local folder sent to the remote side only gets a remote folder marker
                    // through RemoteMkDirFH; no local content is read.
                    case FHOperations.FHLocalToRemoteFolder:
                        this.RemoteMkDirFH();
                        break;
                    // Files and folders share one handler, which picks File.Delete or
                    // Directory.Delete from order.BFolder.
                    case FHOperations.FHDeleteLocalFile:
                    case FHOperations.FHDeleteLocalFolder:
                        this.LocalDeleteFolderFileFH();
                        break;
                    case FHOperations.FHDeleteRemoteFile:
                        this.DeleteKeyFH();
                        break;
                    case FHOperations.FHDeleteRemoteFolder:
                        this.DeleteDirFH();
                        break;
                    case FHOperations.FHRemoteDeleteBucket:
                        this.DeleteBucketFH();
                        break;
                    case FHOperations.FHRemoteMkDir:
                    case FHOperations.FHGUIRemoteMkDir:
                        this.RemoteMkDirFH();
                        break;
                    case FHOperations.FHRemoteMkBck:
                        this.RemoteMkBckFH();
                        break;
                    case FHOperations.FHListFolder:
                        this.ListItemsFH();
                        break;
                    case FHOperations.FHWriteAcl:
                    case FHOperations.FHDlgWriteAcl:
                        this.WriteAclFH();
                        break;
                    case FHOperations.FHCopy:

                        this.CopyFH();
                        break;
                    case FHOperations.FHMove:
                        this.MoveFH();
                        break;
                    case FHOperations.FHMetdata:

                        this.MetadataFH();
                        break;
                    case FHOperations.FHChangeMetdata:
                    case FHOperations.FHDlgChangeMetdata:

                        this.ChangeMetadataFH();
                        break;
                    case FHOperations.FHGetUTC:
                        this.GetUTCFH();
                        break;
                    case FHOperations.FHGetLocation:
                        this.GetLocation();
                        break;
                    case FHOperations.FHConvertFolders:
                        this.ConvertDirItems();
                        break;
                    case FHOperations.FHRecoverDownloadInBits:
                        this.RecoverDownloadInBits();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks the order successful and queues an S3OperationsCompleted message for it. This is
        /// how every successful handler, and several that skip their work, release the order.
        /// </summary>
        private void CommWithExecOk()
        {
            order.OrdTransferStatusInfoChange(true, "");

            ExecuteWorkSheetMsg ewMsg = new ExecuteWorkSheetMsg(EWType.S3OperationsCompleted, order);
            ExecuteWorkSchedule.queueEW.Produce(ewMsg);
        }

        /// <summary>
        /// Failure path: records the error on the order, shows a message box on the worker thread,
        /// then queues the completion message with Status false.
        /// </summary>
        private void CommWithExecError(string error)
        {
            order.OrdTransferStatusInfoChange(false, error);
            MyMessageBox.Show("Operation Failed:" + order.Error, "Remote Operation failed", MessageBoxButtons.OK);

            ExecuteWorkSheetMsg ewMsg = new ExecuteWorkSheetMsg(EWType.S3OperationsCompleted, order);
            ewMsg.Status = false;
            ExecuteWorkSchedule.queueEW.Produce(ewMsg);
        }

        /// <summary>
        /// Same steps as CommWithExecError, but takes the order as an argument so the static
        /// staticCatchTransferFile can report without an instance.
        /// </summary>
        private static void staticCommWithExecError(string error, Order order)
        {
            order.OrdTransferStatusInfoChange(false, error);
            MyMessageBox.Show("Operation Failed:" + order.Error, "Remote Operation failed", MessageBoxButtons.OK);

            ExecuteWorkSheetMsg ewMsg = new ExecuteWorkSheetMsg(EWType.S3OperationsCompleted, order);
            ewMsg.Status = false;
            ExecuteWorkSchedule.queueEW.Produce(ewMsg);
        }

        /// <summary>
        /// Success report that also carries a result object in the message's Input; ListItemsFH
        /// uses it to hand back the folder listing.
        /// </summary>
        private void CommWithExec(object obj)
        {
            order.OrdTransferStatusInfoChange(true, "");

            ExecuteWorkSheetMsg ewMsg = new ExecuteWorkSheetMsg(EWType.S3OperationsCompleted, order);
            ewMsg.Input = obj;
            ExecuteWorkSchedule.queueEW.Produce(ewMsg);
        }





        /// <summary>
        /// Uploads the local file at SrcItem.Path to the order's bucket and key, sending the file's
        /// last write time in UTC. If that time can't be read, the current local time is sent
        /// instead. Failed attempts go through CatchTransferFile, so the loop repeats only for
        /// retryable web errors.
        /// </summary>
        private void LocalToRemoteFH()
        {
            int repeatsVal = Options.Repeats;
            AWSAuthConnection conn = null;
            report.key = reportKey = order.SrcItem.Path;
            DateTime date = DateTime.Now;
			
			System.IO.FileInfo fi;
            try
            {
                fi = new System.IO.FileInfo(order.SrcItem.Path);
				fi.Refresh();
                date = fi.LastWriteTimeUtc;
            }
            catch (Exception)
            {
            }
            
            bool succeeded = false;
            while (!succeeded)
            {
                try
                {
                    conn = new AWSAuthConnection(order);
                    conn.Init();
                    conn.UploadFile(Ut.EncodeBucketName(order.Buck.BucketName), Ut.EncodeName(order.Buck.KeyName),
                        order.SrcItem.Path, date, order.S3p);
                    CommWithExecOk();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    // conn.LogRequest is read from the connection of the failed attempt, so the
                    // report carries that attempt's request log.
                    CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "Upload Fail: " + order.Buck.NameS3);
                }
            }
        }

        /// <summary>
        /// Downloads the object to order.LocalFileName by one of two routes. When
        /// Options.SplitDownload is on and the size is above Options.SplitSize, DownloadFileInBits
        /// is used with the retry count started at 1. Otherwise DownloadFile returns the object's
        /// date by reference, and that date is then stamped on the local file as its UTC last write
        /// time. Example: with SplitSize 1000, a size of 2500 takes the segmented route, while a
        /// size of exactly 1000 takes the plain one, because the test is strictly greater.
        /// </summary>
        private void RemoteToLocalFH()
        {
            int repeatsVal = Options.Repeats;
            report.key = reportKey = order.SrcItem.Path;
            DateTime date = DateTime.Now;
            AWSAuthConnection conn = null;

            if (Options.SplitDownload && order.SrcItem.Size > Options.SplitSize)
            {
                repeatsVal = 1;
                bool succeeded = false;
                while (!succeeded)
                {
                    try
                    {
                        conn = new AWSAuthConnection(order);
                        conn.Init();
                        conn.DownloadFileInBits(Ut.EncodeBucketName(order.Buck.BucketName), order.Buck.KeyName, order.LocalFileName, order.SrcItem.Size, false);

                        CommWithExecOk();
                        succeeded = true;
                    }
                    catch (Exception ex)
                    {
                        CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "Download in segments Fail: " + order.Buck.NameS3);
                    }
                }
            }
            else
            {
                bool succeeded = false;
                while (!succeeded)
                {
                    try
                    {
                        conn = new AWSAuthConnection(order);
                        conn.Init();
                        conn.DownloadFile(Ut.EncodeBucketName(order.Buck.BucketName), Ut.EncodeName(order.Buck.KeyName), order.LocalFileName, ref date);
                        try
                        {
                            System.IO.FileInfo fi = new System.IO.FileInfo(order.LocalFileName);
							fi.Refresh();
							fi.LastWriteTimeUtc = date;
                        }
                        catch (Exception ex)
                        {
                            // A failure to set the timestamp is rewrapped as CalvotecException
                            // with code 5. staticCatchTransferFile reports and rethrows that type
                            // at once, so it is never retried even though the download itself
                            // succeeded.
                            throw new CalvotecException(5, ex.Message);
                        }

                        CommWithExecOk();
                        succeeded = true;
                    }
                    catch (Exception ex)
                    {
                        CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "Download Fail: " + order.Buck.NameS3);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a remote folder by uploading, with a null local path, to NameS3 plus
        /// Ut.FileAsDirectory. The date comes from SrcItem.ModifyDateUtc when a source item exists,
        /// and is the current time otherwise. It also serves as the fallback in CopyCommon when a
        /// folder copy fails.
        /// </summary>
        public void RemoteMkDirFH()
        {
            OrdRemoteMkDir ordMk = order as OrdRemoteMkDir;
            if (ordMk != null)
            {
                // If we are creating a bucket folder as a link downloaded from an url
                //  then don't create folder that has nothing to do with the download
                if (ordMk.dummyOperation)
                {
                    CommWithExecOk();
                    return;
                }
            }
            int repeatsVal = Options.Repeats;
            DateTime date = DateTime.Now;
            if (order.SrcItem != null)
            {
                // Any exception from reading the source date is ignored and the current time is
                // kept.
                try
                {
                    date = order.SrcItem.ModifyDateUtc;
                }
                catch (Exception)
                {
                }
            }
            S3Properties p = order.S3p;
            AWSAuthConnection conn = null;
            bool succeeded = false;
            while (!succeeded)
            {
                try
                {
					BucketAndKeyName bk = new BucketAndKeyName(order.Buck.NameS3 + Ut.FileAsDirectory);
                    conn = new AWSAuthConnection();
                    conn.Init();

                    conn.UploadFile(Ut.EncodeBucketName(bk.BucketName), Ut.EncodeName(bk.KeyName), null, date, p);
                    CommWithExecOk();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    string s = "Remote MkDir Failed: " + order.Buck.NameS3 + " - ";
                    CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, s);
                }
            }
        }

        /// <summary>
        /// Creates a bucket after refusing names already present in this account's bucket list
        /// under the "/$/" root. The canned ACL goes in an x-amz-acl header unless it is "none". In
        /// backup mode the name is prefixed with the MD5 hash of the access key id and a dash. A
        /// non-OK status or an HTTP 409 Conflict is reported once and ends the method. On success
        /// the bucket is recorded in Ut.DBBucketInfo with DBOk status under the name actually
        /// created.
        /// </summary>
        public void RemoteMkBckFH()
        {
            string error = "Create Bucket Failure: " + order.Buck.NameS3 + " - ";
            int repeatsVal = Options.Repeats;

            S3Properties p = order.S3p;
            AWSAuthConnection conn = null;
            string bn = order.Buck.BucketName;
            bool succeeded = false;
            while (!succeeded)
            {
                try
                {
                    // The count is set back to 1 at the start of every attempt, so each failure is
                    // judged by HandleRepeatExceptions from the same starting count.
                    repeatsVal = 1;

                    // We must check that the bucket is unique, but only for this account
                    S3Folder rootFolder = new S3Folder(new BucketAndKeyName("/$/"));
                    IBaseFolderItems items = rootFolder.Items();
                    foreach (IBaseFolderItem item in items)
                    {
                        if (item.Name == bn)
                        {
                            System.Windows.Forms.MessageBox.Show("The Bucket Name Already Exists", "Fail To Create Bucket", MessageBoxButtons.OK);
                            CommWithExecError(error);
                            return;
                        }
                        if (Ut.IsExternalBucket(item.Name))
                        {
                            System.Windows.Forms.MessageBox.Show("The Bucket Name Same As An External Bucket", "Fail To Create Bucket", MessageBoxButtons.OK);
                            CommWithExecError(error);
                            return;
                        }
                    }

                    conn = new AWSAuthConnection();
                    conn.Init();

                    SortedList headers = null;
                    if (p.Canned != @"none")
                    {
                        headers = new SortedList();
                        headers.Add("x-amz-acl", p.Canned);
                    }
                    // Example: in BackUpMode with the name "photos", the created name is the hash
                    // string, a dash, then "photos", and that prefixed name is also the key used
                    // in Ut.DBBucketInfo.
                    if (p.Mode == AmazonFileSystem.S3Type.BackUpMode)
                        bn = Ut.Md5Hash(Options.AwsAccessKeyId) + "-" + bn;

                    Response res = conn.createBucket(Ut.EncodeBucketName(bn), p.Location, headers);

                    // Only an exact OK status counts as success. For any other status its
                    // description is appended to the error text, the response is closed and no
                    // retry is made.
                    if (res.Status != HttpStatusCode.OK)
                    {
                        string mess = res.StatusDescription;
                        res.RespConnectionClose();
                        CommWithExecError(error + mess); // this way I get a messageBox
                        return;
                    }
                    else
                    {
                        res.RespConnectionClose();
                        DBBucketClass DBBucket = new DBBucketClass(bn);
                        DBBucket.DBStatus = DBBucketClass.DBOk;
                        Ut.DBBucketInfo.Add(bn, DBBucket);
                        CommWithExecOk();
                        succeeded = true;
                    }
                }
                catch (WebException wex)
                {
                    HttpWebResponse webResp = wex.Response as HttpWebResponse;
                    // A 409 Conflict is reported once with no retry; other web errors and other
                    // exceptions go through the usual retry handling.
                    if (webResp != null && webResp.StatusCode == HttpStatusCode.Conflict)
                    {
                        System.Windows.Forms.MessageBox.Show("Conflict Error: Bucket Name must be Unique across the whole of Amazon S3, not just your Buckets", "Amazon S3 Conflict Error", MessageBoxButtons.OK);
                        CommWithExecError(error);
                        return;
                    }
                    CatchTransferFile(wex, ref repeatsVal, conn.LogRequest, error);
                }
                catch (Exception ex)
                {
                    CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, error);
                }
            }
        }

        /// <summary>
        /// Deletes a remote folder by deleting its marker key, SrcItem.Path plus
        /// Ut.FileAsDirectory, and also the old-style marker when Options.DeleteOldStyleFolderMkr
        /// is set. Objects under the folder are not touched. The report uses the LogRequest field,
        /// which DeleteKeyName fills only on a WebException.
        /// </summary>
        public void DeleteDirFH()
        {
            int repeatsVal = Options.Repeats;
            string folderPath = order.SrcItem.Path;
            bool succeeded = false;
            while (!succeeded)
            {
                string nameItem = "Delete Dir: " + folderPath + " - ";
                try
                {
                    // Delete the folder created by the GUI
                    DeleteKeyName(folderPath + Ut.FileAsDirectory);
                    if (Options.DeleteOldStyleFolderMkr)
                    {
                        DeleteKeyName(folderPath + Ut.OldFileAsDirectory);
                    }
                    CommWithExecOk();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    CatchTransferFile(ex, ref repeatsVal, LogRequest, nameItem);
                }
            }
        }

        /// <summary>
        /// Deletes the single key at SrcItem.Path, retrying through CatchTransferFile with the log
        /// request that DeleteKeyName stored.
        /// </summary>
        public void DeleteKeyFH()
        {
            int repeatsVal=Options.Repeats;
            bool succeeded=false;
            while(!succeeded)
            {
                try
                {
                    DeleteKeyName(order.SrcItem.Path);
                    CommWithExecOk();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    string s = "Delete Key: " + order.SrcItem.Path + " - ";
                    CatchTransferFile(ex, ref repeatsVal, LogRequest, s );
                }
            }
        }

        /// <summary>
        /// Splits a full path into bucket and key, encodes both and issues the delete. On a
        /// WebException the connection's request log is copied into LogRequest before rethrowing,
        /// because callers only see the exception. Other exceptions pass through and leave the
        /// field as it was.
        /// </summary>
        public void DeleteKeyName(string S3FileName)
        {
            AWSAuthConnection conn = null;
            BucketAndKeyName bn = new BucketAndKeyName(S3FileName);
            try
            {
                conn = new AWSAuthConnection();
                conn.Init();
                conn.delete(Ut.EncodeBucketName(bn.BucketName), Ut.EncodeName(bn.KeyName), null);
            }
            catch (WebException wex)
            {
                this.LogRequest = conn.LogRequest;
                throw wex;
            }
        }

        /// <summary>
        /// Applies Options.OptAccessControlList to a single object; folder orders and a null option
        /// list are reported as successful without a request. There is no retry loop.
        /// CatchTransferFile reports and throws for every failure it does not treat as retryable,
        /// and only when it returns does the code below record the error in Options.Answer and
        /// report it.
        /// </summary>
        void WriteAclFH()
        {
            string s = "Failed to set ACL for " + order.Buck.NameS3;
            int repeatVal = Options.Repeats;
            try
            {
                if (!order.BFolder)
                {
                    if (Options.OptAccessControlList != null)
                    {
                        string tmp;
                        this.WriteAcls(order.Buck.BucketName, order.Buck.KeyName, Options.OptAccessControlList, out tmp);
                    }
                }
                CommWithExecOk();
            }
            catch (Exception ex)
            {
                CatchTransferFile(ex, ref repeatVal, "", s);
                Options.Answer = s;
                CommWithExecError(s);
            }
        }

        /// <summary>
        /// Sends either an XML access policy or a canned-ACL header, chosen by
        /// accessControlList.CanBtn. With CanBtn false, the body is AccessControlPolicy XML with no
        /// headers: an Owner element only when the owner, its Id and its DisplayName are all set,
        /// then one Grant per entry in ACLs.Values; strOutput returns the same XML. With CanBtn
        /// true, the body is empty and strOutput stays empty. The x-amz-acl header then carries the
        /// canned value unless it is "none".
        /// </summary>
        public void WriteAcls(string bucketName, string key, AccessControlList accessControlList, out string strOutput)
        {
            SortedList headers = new SortedList();
            StringBuilder sbxml = new StringBuilder();
            strOutput = "";
            if (!accessControlList.CanBtn)
            {   // Canned is disabled set xml and null header
                accessControlList.startAccessControlPolicy(sbxml);
                if (accessControlList.Owner != null && accessControlList.Owner.Id != null &&
                    accessControlList.Owner.DisplayName != null)
                {
                    // Example: Id "abc" and DisplayName "me" produce
                    // <Owner><ID>abc</ID><DisplayName>me</DisplayName></Owner>.
                    xmlStart(sbxml, "Owner");
                    xmlStart(sbxml, "ID");
                    sbxml.Append(accessControlList.Owner.Id);
                    xmlEnd(sbxml, "ID");
                    xmlStart(sbxml, "DisplayName");
                    sbxml.Append(accessControlList.Owner.DisplayName);
                    xmlEnd(sbxml, "DisplayName");
                    xmlEnd(sbxml, "Owner");
                }
                // Now the Acl's
                xmlStart(sbxml, "AccessControlList");
                foreach (ACL acl in accessControlList.ACLs.Values)
                {
                    this.WriteAnAcl(acl, sbxml);
                }
                xmlEnd(sbxml, "AccessControlList");
                xmlEnd(sbxml, "AccessControlPolicy");
                strOutput = sbxml.ToString();
            }
            else
            {   
                if (accessControlList.Canned != "none")
                {
                    headers.Add("x-amz-acl", accessControlList.Canned);
                }
            }
            AWSAuthConnection conn =null;
            try
            {
                conn = new AWSAuthConnection();
                conn.Init();
                conn.putACL(Ut.EncodeBucketName(bucketName), Ut.EncodeName(key), 
                    accessControlList.CanBtn? "" : sbxml.ToString(),  
                    accessControlList.CanBtn? headers : null);
            }
            catch (WebException wex)
            {
                this.LogRequest = conn.LogRequest;
                throw wex;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Appends one Grant element for an ACL and returns the same builder. The grantee child
        /// depends on GranteeType: ID and DisplayName for FullID, URI for Group, EmailAddress for
        /// EMail, and nothing for any other type. The Grantee element is closed here after that
        /// child, and the Permission value follows.
        /// </summary>
        private StringBuilder WriteAnAcl(ACL acl, StringBuilder sbxml)
        {
            xmlStart(sbxml, "Grant");
            acl.startGrantee(sbxml, acl.UriXsiType);
            switch(acl.GranteeType)
            {
                case ACL.TypeGrantee.FullID:
                    // ID and DisplayName are written only when acl.Owner and acl.Id are non-null;
                    // otherwise the Grantee element gets no child.
                    if (acl.Owner != null &&  acl.Id != null && acl.Id != null)
                    {
                        xmlStart(sbxml, "ID");
                        sbxml.Append(acl.Id);
                        xmlEnd(sbxml, "ID");
                        xmlStart(sbxml, "DisplayName");
                        sbxml.Append(acl.DisplayName);
                        xmlEnd(sbxml, "DisplayName");
                    }
                    break;
                case ACL.TypeGrantee.Group:
                    xmlStart(sbxml, "URI");
                    sbxml.Append(acl.Uri);
                    xmlEnd(sbxml, "URI");
                    break;
                case ACL.TypeGrantee.EMail:
                    xmlStart(sbxml, "EmailAddress");
                    sbxml.Append(acl.Email);
                    xmlEnd(sbxml, "EmailAddress");
                    break;                
            }
            xmlEnd(sbxml, "Grantee");
            xmlStart(sbxml, "Permission");
            sbxml.Append(acl.Permission);
            xmlEnd(sbxml, "Permission");
            xmlEnd(sbxml, "Grant");
            return sbxml;
        }

        /// <summary>
        /// Appends an opening tag ("ID" gives "&lt;ID&gt;") and returns the builder so calls can be
        /// chained.
        /// </summary>
        private StringBuilder xmlStart(StringBuilder sb, string tag)
        {
            sb.Append("<").Append(tag).Append(">");
            return sb;
        }

        /// <summary>
        /// Appends a closing tag ("ID" gives "&lt;/ID&gt;") and returns the builder.
        /// </summary>
        private StringBuilder xmlEnd(StringBuilder sb, string tag)
        {
            sb.Append("</").Append(tag).Append(">");
            return sb;
        }

        /// <summary>
        /// Lists the order's folder and sends the items back in the completion message. Any
        /// exception is dropped here, so a failed listing queues no message at all.
        /// </summary>
        public void ListItemsFH()
        {
            try
            {
                IBaseFolderItems items = Items(); 
                CommWithExec(items);
            }
            catch (Exception)
            {
            }
        }

        private void CopyFH()
        {
            CopyCommon(0);  // Copy
        }

        /// <summary>
        /// Moves through CopyCommon, then trims the cache for the parent of the source key;
        /// CopyCommon has already trimmed the destination's parent. If CopyCommon throws, the
        /// exception leaves here too and this trim is skipped.
        /// </summary>
        private void MoveFH()
        {
            CopyCommon(1);  // Move

            // Example: source bucket "b" and key "x/y" form "/$/b/x/y", and that path's Parent is
            // what gets trimmed.
            BucketAndKeyName mvCacheKey = new BucketAndKeyName("/$/" + order.SourceCopy.BucketName +
                "/" + order.SourceCopy.KeyName);
            CacheItems.TrimCacheByOp(order.Fop, mvCacheKey.Parent);
        }

        /// <summary>
        /// Rewrites an object's metadata. Folder keys ending in "/" are answered with success and
        /// left unchanged. The current headers are read with Metadata, the removals, changes and
        /// additions from ChangeMetaDataClass are combined into hl1, and hl1 is sent by
        /// ChangeMetaData. Options.Answer carries "OK" or the failure text back.
        /// </summary>
        private void ChangeMetadataFH()
        {
            if (order.Buck.NameS3.EndsWith("/"))
            {
                CommWithExecOk();
                return;
            }
            SortedList<string, string> paddMeta = ChangeMetaDataClass.AddMeta;
            SortedList<string, string> premoveMeta = ChangeMetaDataClass.RemMeta;
            SortedList<string, string> pchangeMeta = ChangeMetaDataClass.ChangeMeta;
            SortedList<string, string> permanentRemove = ChangeMetaDataClass.RemStandardMeta;
            // Standard headers in RemStandardMeta are always added to the removal list; an entry
            // already there for the same key is kept.
            foreach (string key in permanentRemove.Keys)
            {
                if (!premoveMeta.ContainsKey(key))
                {
                    premoveMeta.Add(key, permanentRemove[key]);
                }
            }
            // completeMeta holds the object's current headers as strings. hl1 is reused as the
            // output of both Ut.Intersect calls, and what it holds after the second call is what
            // the add and change loops build on.
            SortedList<string, string> completeMeta = new SortedList<string, string>();
            SortedList<string, string> hl1 = new SortedList<string, string>();
            SortedList s1;
            try
            {
                s1 = Metadata();
                foreach (string key in s1.Keys)
                {
                    completeMeta.Add(key, (string)s1[key]);
                }
            }
            catch
            {
                Options.Answer = "Reading Metadata Failed";   // Metadata has reported the failure
                return;
            }

            List<string> lOrg = new List<string>();
            foreach (string key in pchangeMeta.Keys)
            {
                lOrg.Add(key);
            }

            Ut.Intersect(lOrg, premoveMeta, hl1);
            // Now we have in hl1 things we want to change AND remove (mutually exclusive)
            // we are going to remove these
            lOrg.Clear();
            foreach (string key in hl1.Keys)
            {
                lOrg.Add(key);
            }
            // Additions join the same list, skipping keys already in it, so each key appears once
            // before the second intersection.
            foreach (string key in paddMeta.Keys)
            {
                if (!lOrg.Contains(key))
                {
                    lOrg.Add(key);
                }
            }
            // Now we have in lOrg things we want to Change or Add (mutually exclusive)
            // we are going remove these from the completeMeta
            Ut.Intersect(lOrg, completeMeta, hl1);
            // Now we can add the elements that we are adding
            foreach (string key in paddMeta.Keys)
            {
                // A key to add is inserted only when hl1 lacks it, so a value hl1 already holds
                // for that key wins over the added value.
                if (!hl1.ContainsKey(key))
                {
                    hl1.Add(key, paddMeta[key]);
                }

            }
            // Now change the elements we are changing
            foreach (string key in pchangeMeta.Keys)
            {
                // Changes apply only to keys present in hl1 at this point; a change for a missing
                // key is dropped, not added.
                if (hl1.ContainsKey(key))
                {
                    hl1[key] = pchangeMeta[key];
                }
            }
            // The new metadata is sent with the usual retry loop; each failure overwrites
            // Options.Answer with its message before the retry decision.
            int repeatsVal = Options.Repeats;
            bool succeeded = false;
            AWSAuthConnection conn = null;
            while (!succeeded)
            {
                try
                {
                    conn = new AWSAuthConnection();
                    conn.Init();
                    conn.ChangeMetaData(Ut.EncodeBucketName(order.Buck.BucketName), Ut.EncodeName(order.Buck.KeyName), hl1, order.SrcItem);

                    Options.Answer = "OK";
                    CommWithExecOk();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    Options.Answer = "Change Metadata Fail: " + ex.Message;
                    CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "Change Metadata Fail: " + order.Buck.NameS3);
                }
            }
        }

        /// <summary>
        /// Copies every header returned by Metadata into order.Meta and reports success. There is
        /// no try here: a read failure has already been reported by Metadata, and its exception is
        /// discarded in OperationFH.
        /// </summary>
        private void MetadataFH()
        {
            SortedList returnHeaders = Metadata();
            
                // Okay now we need to go throug this list:
            foreach (string key in returnHeaders.Keys)
            {
                order.Meta.Add(key, ((string)returnHeaders[key]));
            }
            CommWithExecOk();
        }

        /// <summary>
        /// Reads the object's headers with the retry loop. The loop ends only by returning the
        /// headers or by CatchTransferFile throwing after it has reported the failure.
        /// </summary>
        private SortedList Metadata()
        {
            int repeatsVal = Options.Repeats;
            AWSAuthConnection conn = null;
            bool succeeded = false;
            while (!succeeded)
            {
                try
                {
                    conn = new AWSAuthConnection();
                    conn.Init();
                    return conn.GetMetadata(Ut.EncodeBucketName(order.Buck.BucketName), Ut.EncodeName(order.Buck.KeyName));
                }
                catch (Exception ex)
                {
                    CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "Metadata Fail: " + order.Buck.NameS3);
                }
            }
            return null;
        }
        /// <summary>
        /// Shared body of copy (type 0) and move (type 1). After a successful request, the cache
        /// entry for the destination's parent is trimmed and success is reported. Failures of a
        /// file source are reported and rethrown. For a folder source, a 404 or any failure that
        /// staticCatchTransferFile throws on is not reported; instead RemoteMkDirFH creates the
        /// destination folder marker and sends the order's report.
        /// </summary>
        private void CopyCommon(int type)
        {
            string s = "Failure in Copying : " + order.Buck.NameS3;
            int repeatsVal = Options.Repeats;
            string srcBucket = order.SourceCopy.BucketName;
            string srcKey = order.SourceCopy.KeyName;
            string destBucket = order.Buck.BucketName;
            string destKey = order.Buck.KeyName;
            int i;
            // Only a move uses the flags, so they are cleared just for type 1; Move receives the
            // field itself by reference.
            if (type == 1)
            {
                for (i = 0; i < successCompleted.Length; i++)
                {
                    successCompleted[i] = false;
                }
            }

            // Read once before the loop, this decides both whether failures are reported and
            // whether the folder fallback runs.
            bool isFolder = order.SrcItem.IsFolder;
            try
            {
                AWSAuthConnection conn = null;
                bool succeeded = false;
                while (!succeeded)
                {
                    try
                    {
                        conn = new AWSAuthConnection();
                        conn.Init();
                        switch (type)
                        {
                            case 0: // Copy
                                conn.Copy(Ut.EncodeBucketName(srcBucket), Ut.EncodeName(srcKey),
                                    Ut.EncodeBucketName(destBucket), Ut.EncodeName(destKey), null, order.SrcItem);
                                BucketAndKeyName cpCacheKey = new BucketAndKeyName("/$/" + destBucket +
                                    "/" + destKey);
                                CacheItems.TrimCacheByOp(order.Fop, cpCacheKey.Parent);
                                CommWithExecOk();
                                break;
                            case 1: // Move
                                conn.Move(Ut.EncodeBucketName(srcBucket), Ut.EncodeName(srcKey),
                                    Ut.EncodeBucketName(destBucket), Ut.EncodeName(destKey),
                                    null, ref successCompleted, order.SrcItem);
                                BucketAndKeyName mvCacheKey = new BucketAndKeyName("/$/" + destBucket +
                                    "/" + destKey);
                                CacheItems.TrimCacheByOp(order.Fop, mvCacheKey.Parent);
                                CommWithExecOk();
                                break;
                            default:
                                break;
                        }
                        succeeded = true;
                    }
                    catch (Exception ex)
                    { 
                        WebException wex = ex as WebException;
                        if(wex != null && wex.Response != null)
                        {
                            HttpWebResponse webResp = wex.Response as HttpWebResponse;
                            // For a folder source, a 404 is rethrown at once, skipping the retry
                            // logic, and the outer catch creates the destination folder instead.
                            if(webResp != null && webResp.StatusCode == HttpStatusCode.NotFound)
                            {
                                if(isFolder)
                                {
                                    throw;
                                }
                            }
                        }
                        // doComm is !isFolder, so for folders a final failure is thrown without a
                        // message box or completion report, leaving the outer catch to finish the
                        // order.
                        staticCatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "Copy Fail: " +
                            order.Buck.NameS3, !isFolder, order);
                    }
                }
            }
            catch
            {

                    // File failures have already been reported by staticCatchTransferFile, so they
                    // are rethrown to end the operation.
                    if (!isFolder)
                    {
                        throw;
                    }
                RemoteMkDirFH();
            }
        }

        /// <summary>
        /// Lists the order's bucket and key through S3Folder.ItemsS3, handing it eHandler for its
        /// error reporting.
        /// </summary>
        public IBaseFolderItems Items()
        {
            return S3Folder.ItemsS3(order.Buck, eHandler);
        }

        /// <summary>
        /// Replaces old-style folder markers across the order's bucket. The whole bucket is listed
        /// with Ut.OldFileAsDirectory as delimiter, page by page while the response is truncated,
        /// collecting every common prefix plus "/" when a key named "/" exists. Each collected name
        /// is then deleted as a key; except for "/", a new marker is made at its parent folder
        /// through RemoteMkDirConvert. A message box says whether anything was converted, and
        /// success is reported either way.
        /// </summary>
        public void ConvertDirItems()
        {
            // Don't do the root bucket
            if (order.Buck.NameS3 == "/")
            {
                CommWithExecOk();   // removes the order from the Current Orders
                return;
            }
            List<string> lOrg = new List<string>();
            string marker = "";
            string saveMarker = "";
            // maxKeys 0 and the empty marker go unchanged into every request; paging advances only
            // through saveMarker, which Ut.NextMarker updates from each response.
            int maxKeys = 0;
            string internalDelim = Ut.OldFileAsDirectory;
            // Once a "/" key has been seen, later pages skip the check, so "/" is collected once.
            bool includeDir = false;

            // This count is shared by the first request and every later page, while each deletion
            // below starts again from Options.Repeats.
            int repeatsVal = Options.Repeats;
            AWSAuthConnection conn = null;
            ListBucketResponse response = null;
            bool succeeded = false;
            while (!succeeded)
            {
                try
                {
                    conn = new AWSAuthConnection();
                    conn.Init();
                    // Get results
                    response = conn.listBucket(Ut.EncodeBucketName(order.Buck.BucketName), Ut.EncodeName(marker),
                              Ut.EncodeName(saveMarker), maxKeys, Ut.EncodeName(internalDelim), null);
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "List Directory Fail: " + order.Buck.NameS3);
                }
            }
            if (response.CommonPrefixEntries != null)
            {
                foreach (CommonPrefixEntry entry in response.CommonPrefixEntries)
                {
                    lOrg.Add(entry.Prefix);
                }
            }
            if (!includeDir)
            {
                // Check to see if there is an -dir at the root level
                if (response.Entries.Count > 0)
                {
                    foreach (ListEntry entry in response.Entries)
                    {
                        if (entry.Key == (@"/"))
                        {
                            lOrg.Add("/");
                            includeDir = true;
                        }
                    }
                }
            }

            // saveMarker is updated from this page before its connection is closed, and the next
            // request starts from it.
            Ut.NextMarker(response, ref saveMarker);
            response.RespConnectionClose();
            // The same collection steps repeat for every further page until IsTruncated is false.
            while (response.IsTruncated)
            {
                // Continue to request results until we get all the versions
                succeeded = false;
                while (!succeeded)
                {
                    try
                    {
                        conn = new AWSAuthConnection();
                        conn.Init();
                        // Get results
                        response = conn.listBucket(Ut.EncodeBucketName(order.Buck.BucketName), Ut.EncodeName(marker),
                            Ut.EncodeName(saveMarker), maxKeys, Ut.EncodeName(internalDelim), null);
                        succeeded = true;
                    }
                    catch (Exception ex)
                    {
                        CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "List Directory Fail: " + order.Buck.NameS3);
                    }
                }
                if (response.CommonPrefixEntries != null)
                {
                    foreach (CommonPrefixEntry entry in response.CommonPrefixEntries)
                    {
                        lOrg.Add(entry.Prefix);
                    }
                }
                if (!includeDir)
                {
                    // Check to see if there is an -dir at the root level
                    if (response.Entries.Count > 0)
                    {
                        foreach (ListEntry entry in response.Entries)
                        {
                            if (entry.Key == (@"/"))
                            {
                                lOrg.Add("/");
                                includeDir = true;
                            }
                        }
                    }
                }
                Ut.NextMarker(response, ref saveMarker);
                response.RespConnectionClose();
             }
            // AT THIS POINT WE HAVE A COMPLETE LIST OF KEYS
            if (lOrg.Count > 0)
            {
                // Each deletion gets a fresh retry count. Its error report reuses the last listing
                // connection's log, because DeleteKeyName keeps its own connection internal.
                for (int i = 0; i < lOrg.Count; i++)
                {
                    repeatsVal = Options.Repeats;
                    succeeded = false;
                    while (!succeeded)
                    {
                        try
                        {
                            string fullname = @"/$/" + order.Buck.BucketName + "/" + lOrg[i];
                            DeleteKeyName(fullname);
                            succeeded = true;
                        }
                        catch (Exception ex)
                        {
                            CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, "List Directory Fail: " + order.Buck.NameS3);
                        }
                    }
                    
                    // If we are removing -dir, then create Directory
                    if (lOrg[i] != "/")
                    {
                        // Removing the root "/" key creates no replacement marker; every other
                        // removed key gets a marker at its parent folder in the same bucket.
                        String parentofFile = PathBuilder.ParentOfFile(lOrg[i]);
                        String createdir = @"/$/" + order.Buck.BucketName + "/" + parentofFile;
                        RemoteMkDirConvert(createdir, null);
                    }
                }
                MyMessageBox.Show("Bucket Conversion Complete.", "Process Finished", MessageBoxButtons.OK);
            }
            else
            {
                MyMessageBox.Show("No Bucket Conversion was required.", "Process Finished", MessageBoxButtons.OK);
            }

            // Send dummy Info back to remove the orders from the Current Orders
            CommWithExecOk();
        }

        /// <summary>
        /// Creates a folder marker at the full path with a null local file and the date from
        /// Ut.MyMinValue, allowing ten times Options.Repeats retries (Repeats 3 gives a count of
        /// 30). A final failure is reported by CatchTransferFile and rethrown to the caller.
        /// </summary>
        public void RemoteMkDirConvert(string full, S3Properties S3p)
        {
            try
            {
                // Add an empty Key (Folder) at position where we folderize the objects
                int repeatsVal = Options.Repeats*10;
                DateTime emptyDate = Ut.MyMinValue();
                bool succeeded = false;
                while (!succeeded)
                {
                    AWSAuthConnection conn = null;
                    try
                    {
                        BucketAndKeyName bk = new BucketAndKeyName(full);
                        conn = new AWSAuthConnection();
                        conn.Init();

                        conn.UploadFile(Ut.EncodeBucketName(bk.BucketName), Ut.EncodeName(bk.KeyName), null, emptyDate, S3p);
                        succeeded = true;
                    }
                    catch (Exception ex)
                    {
                        string s = "Remote MkDir Failed: " + full + " - ";
                        CatchTransferFile(ex, ref repeatsVal, conn.LogRequest, s);
                    }
                }
            }
            catch (Exception)
            {
                throw;  // already reported: the caller must not go on as if the folder were made
            }
        }
        /// <summary>
        /// Refreshes the item's modify date from the object's metadata date, setting both the UTC
        /// value and its local conversion. A folder at bucket level, with an empty key, is reported
        /// as successful without a request. For a folder whose marker returns HTTP 404, a marker is
        /// created through RemoteMkDirConvert and success is reported without changing the item's
        /// dates.
        /// </summary>
        public void GetUTCFH()
        {
            int repeatVal = Options.Repeats;
            IBaseFolderItem item = order.SrcItem;
            if (order.BFolder && (string.IsNullOrEmpty(order.Buck.KeyName)))
            {
                CommWithExecOk();
                return;
            }
            AWSAuthConnection conn = null;
            bool succeeded = false;
            while (!succeeded)
            {
                try
                {
                    conn = new AWSAuthConnection();
                    conn.Init();
                    DateTime utcLast = conn.GetMetadataDate(order.Buck.BucketName, Ut.DecodeName(order.Buck.KeyName));
                    item.ModifyDateUtc = utcLast;
                    item.ModifyDate = utcLast.ToLocalTime();
                    CommWithExecOk();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    WebException wex = (ex as WebException);
                    if (wex != null)
                    {
                        HttpWebResponse webResp = wex.Response as HttpWebResponse;
                        if (webResp != null && order.BFolder && webResp.StatusCode == HttpStatusCode.NotFound)
                        {
                            bool createIfNotExist = true;
                            // We don't have an actual folder  
                            if (createIfNotExist)
                            {
                                string fold = PathBuilder.FormFolder(PathBuilder.FormFolder("/$/", order.Buck.BucketName), order.Buck.KeyName);
                                RemoteMkDirConvert(fold, null);
                            }
                            else
                            {
                                DateTime emptyDate = Ut.MyMinValue();
                                item.ModifyDateUtc = emptyDate;
                                item.ModifyDate = emptyDate.ToLocalTime();
                            }
                            CommWithExecOk();
                            // break leaves the retry loop once the 404 has been handled, so
                            // CatchTransferFile is not called for it.
                            break;
                        }
                    }
                    // A 404 on a non-folder, or any other failure, goes through the normal retry
                    // handling.
                    CatchTransferFile(ex, ref repeatVal, conn.LogRequest, "GetUTC error");
                }
            }
        }

        /// <summary>
        /// Finds the region of the bucket named by order.DestFolder and stores it on the bucket
        /// entry and in the location cache; success is reported either way. A cached name is used
        /// as is. Otherwise, a name that differs from the bucket's OriginalName or has upper-case
        /// letters gets "US" without a request. Only an all lower-case name that matches
        /// OriginalName is asked of S3.
        /// </summary>
        public void GetLocation()
        {
            string key = order.DestFolder;
            string locationName = "";
            BucketClass theBucket = null;
            try
            {
                // The lookup's exception is swallowed, so a bucket unknown to Ut.BucketInfo leaves
                // theBucket null and nothing is stored.
                theBucket = Ut.BucketInfo[key];
            }
            catch
            {
            }
            if (theBucket != null)
            {
                locationName = Ut.GetLocationCache(key);
                if (String.IsNullOrEmpty(locationName))
                {
                    // See if lower case
                    if (key != theBucket.OriginalName)
                    {
                        locationName = "US"; // Only case sensative in US
                    }
                    else if (key != key.ToLower())
                    {
                        locationName = "US"; // Only case sensative in US
                    }
                    else
                    {
                        int repeatVal = Options.Repeats;
                        AWSAuthConnection conn = null;
                        bool succeeded = false;
                        while (!succeeded)
                        {
                            try
                            {
                                conn = new AWSAuthConnection();
                                conn.Init();
                                LocationResponse response = conn.locationBucket(key, null);
                                locationName = response.Location;
                                response.RespConnectionClose();
                                succeeded = true;
                            }
                            catch (Exception ex)
                            {
                                CatchTransferFile(ex, ref repeatVal, conn.LogRequest, "Get Location Failure");
                            }
                        }
                    }
                }
                theBucket.LocationName = locationName;
                Ut.SetLocationCache(key, locationName);
            }

            CommWithExecOk();
        }

        /// <summary>
        /// Deletes the bucket with the retry count starting at 1. On success it clears the whole
        /// location cache, not only this bucket's entry.
        /// </summary>
        public void DeleteBucketFH()
        {
            int repeatVal = 1;
            AWSAuthConnection conn = null;
            bool succeeded = false;
            while(!succeeded)
            {
                try
                {
                    conn = new AWSAuthConnection();
                    conn.Init();
                    conn.deleteBucket(Ut.EncodeBucketName(order.Buck.BucketName), null);
                    Ut.ClearLocationCache();
                    CommWithExecOk();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    CatchTransferFile(ex, ref repeatVal, conn.LogRequest, "Delete Buckets Fail: " + order.Buck.BucketName);
                }
            }
        }

        /// <summary>
        /// Deletes the local file or folder at SrcItem.Path, with no retry. The folder delete is
        /// not recursive, so Directory.Delete throws for a folder that still has content, and that
        /// message reaches the user through CommWithExecError.
        /// </summary>
        public void LocalDeleteFolderFileFH()
        {
            try
            {
                bool recursive = false;
                string fullName = order.SrcItem.Path;
                if(order.BFolder)
                    Directory.Delete(fullName, recursive);
                else
                    File.Delete(fullName);

                CommWithExecOk();
            }
            catch (Exception ex)
            {
                CommWithExecError(ex.Message);
            }

        }

        /// <summary>
        /// Resumes an interrupted segmented download, calling DownloadFileInBits with empty names.
        /// A WebException goes to S3ExcLog.HandleRepeatExceptions, and the loop tries again as long
        /// as that call returns instead of throwing. Anything else, or whatever that call throws,
        /// reaches the outer catch and CatchTransferFile.
        /// </summary>
        public void RecoverDownloadInBits()
        {
            int repeatVal = Options.Repeats;
            AWSAuthConnection conn = null;
            try
            {
                bool abort = false;
                while (!abort)
                {
                    try
                    {
                        // Setting recover True, resumes downloading the file from FileInfos
                        conn = new AWSAuthConnection();
                        conn.Init();
                        conn.DownloadFileInBits("", "", "", 0, true);
                        CommWithExecOk();
                        abort = true;
                    }
                    catch (WebException wex)
                    {
                        S3ExcLog.HandleRepeatExceptions(wex, ref repeatVal);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Should be CalvotecException or WebException only
                CatchTransferFile(ex, ref repeatVal, conn.LogRequest, "Recover Download in bits Fail: ");
            }
        }
        /// <summary>
        /// Instance shortcut that always reports through the current order.
        /// </summary>
        void CatchTransferFile(Exception ex, ref int RepeatCount, string LogRequest, string preamble)
        {
            staticCatchTransferFile(ex, ref RepeatCount, LogRequest, preamble, true, order);
        }

        /// <summary>
        /// Overload that eHandler binds to; it reports with an empty preamble through the order
        /// carried in ehp.
        /// </summary>
        static void staticCatchTransferFile(Exception ex, ref int RepeatCount, EHandlerParams ehp)
        {
            staticCatchTransferFile(ex, ref RepeatCount, ehp.LogRequest, "", true, ehp.order);
        }

        /// <summary>
        /// Central failure handler that every retry loop relies on: it returns only for a
        /// WebException that HandleRepeatExceptions(ref RepeatCount) allows to repeat, and throws
        /// in every other case. SissleAbortException reports "Request Canceled", and
        /// CalvotecException reports its ErrorMessage. A cancelled web request reports the logged
        /// message and throws a new SissleAbortException. Exhausted web errors report the logged
        /// message, and any other exception reports its own message. doComm false suppresses every
        /// report but still throws.
        /// </summary>
        static void staticCatchTransferFile(Exception ex, ref int RepeatCount,
            string LogRequest, string preamble, bool doComm, Order order)
        {
            SissleAbortException abortEx = (ex as SissleAbortException);
            if(abortEx != null)
            {
                if (doComm)
                {
                    staticCommWithExecError("Request Canceled", order);
                }
                throw ex;
            }
            CalvotecException calvotecEx = (ex as CalvotecException);
            if (calvotecEx != null)
            {
                if (doComm)
                {
                    staticCommWithExecError(calvotecEx.ErrorMessage(), order);
                }
                throw ex;
            }
            WebException wex = (ex as WebException);
            if (wex != null)
            {
                if (wex.Status == WebExceptionStatus.RequestCanceled)
                {
                    if (doComm)
                    {
                        string eMessage = LogHandleWebException(wex, LogRequest);
                        staticCommWithExecError(eMessage, order);
                    }
                    // Converting a cancelled request to SissleAbortException means any later pass
                    // through this method takes the abort branch first.
                    throw new SissleAbortException(2, "Webexception reporting Abort");
                }
                if (!HandleRepeatExceptions(ref RepeatCount))
                {
                    if (doComm)
                    {
                        string eMessage = LogHandleWebException(wex, LogRequest);
                        staticCommWithExecError(eMessage, order);
                    }
                    throw ex;
                }
                // Returning normally tells the caller's loop to try the request again.
                return;
            }
            if (doComm)
            {
                staticCommWithExecError(ex.Message, order);
            }
            throw ex;

        }

    }


}
