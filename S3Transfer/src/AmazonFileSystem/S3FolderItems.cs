/*
 * Models S3 listing results for the file-system interfaces. S3FolderItem is one bucket, prefix or
 * key, and S3FolderItems is an ordered list of them built from a bucket list or from pages of a
 * bucket listing. AddMoreS3FolderItems merges each further page, so one collection can grow across
 * several requests. Paths take the form "/$/" + bucket + "/" + decoded key, and enumeration hands
 * back each element as an S3FolderItem.
 */
using System;
using System.Collections;
using AmazonFileSystem;
using BaseFileSystem;
namespace AmazonFileSystem {
public class S3FolderItem : S3ExcLog, IBaseFolderItem {
	private BucketAndKeyName fullName;
	/// <summary>
	/// This one flag drives both IsFolder and IsBrowsable.
	/// </summary>
	private bool             folderMkr;
	private DateTime         internalModifyDate;
	private DateTime         internalModifyDateUtc;
	/// <summary>
	/// Set once the UTC date is known, by assignment or by a successful fetch; after that,
	/// ModifyDateUtc makes no further request.
	/// </summary>
	public  bool             bModifyDateUtc;
	private long             size;
	private string           etag;
	//--------------------------------------------------------------
	public S3FolderItem() {
		fullName     = new BucketAndKeyName();
		internalModifyDate    = Util.Ut.MyMinValue();
		folderMkr    = true;
	}
	//--------------------------------------------------------------
	public S3FolderItem(BucketAndKeyName _fullName, DateTime dt, bool _folderMkr,
		                long _size,
						string _etag) {
		fullName  = _fullName;
		internalModifyDate = dt;
		folderMkr = _folderMkr;
		size      = _size;
		etag      = _etag;
	}
	//--------------------------------------------------------------
	public IBaseFolder GetFolder {
		get {
			if (!IsFolder) {
				// A file resolves to the folder that holds it; a folder resolves to itself.
				return new S3Folder(fullName.Parent);
			} else {
				return new S3Folder(fullName);
			}
		}
	}
	//--------------------------------------------------------------
	public bool IsBrowsable {
		get { return folderMkr; }
	}
	//--------------------------------------------------------------
	public bool IsFileSystem {
		get { return true; }
	}
	//--------------------------------------------------------------
	public bool IsFolder {
		get { return folderMkr; }
	}
	//--------------------------------------------------------------
	public System.DateTime ModifyDate {
		get { 
				return internalModifyDate;       
			}
		set { internalModifyDate = value; }
	}
	//--------------------------------------------------------------
	public System.DateTime ModifyDateUtc {
		get { 
			if (!bModifyDateUtc) {//is not set
				string suffix = "";
				// Folders get the current UTC time on first read instead of a metadata lookup.
				if (IsFolder) {
					bModifyDateUtc = true;
					internalModifyDateUtc = DateTime.UtcNow;
					return internalModifyDateUtc;
				}
				// Files fetch the date with a metadata request on a new connection, retried
				// through the inherited handler.
				int RepeatCount = OptionsSpace.Options.Repeats;
				while (true) {
					try {
						com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection();
						conn.Init();
						internalModifyDateUtc = conn.GetMetadataDate(fullName.BucketName, 
							                                         Util.Ut.DecodeName(fullName.KeyName+suffix));
						bModifyDateUtc = true;
						break;
					} catch (System.Net.WebException e)
					{
						HandleRepeatExceptions(e, ref RepeatCount);   // throws once the repeats are spent and the user cancels
					}
				}
			}
			return internalModifyDateUtc;       
		}
		// Assigning a value marks the date as known, which skips the lazy request.
		set { bModifyDateUtc = true; internalModifyDateUtc = value; }
	}
	//--------------------------------------------------------------
	public string Name {
		get { return fullName.FileName; }
		set {	}
	}
	//--------------------------------------------------------------
	public string Path {
		get { return fullName.NameS3; }
	}
	//------------------------------------------------------------
	public string BucketName {
		get { return fullName.BucketName; }
	}
	//--------------------------------------------------------------
	public int IntType {
		get { return Util.Ut.S3;    }
	}
	//--------------------------------------------------------------
	public long Size {
		get { return size; }
		set { size = value; }
	}
	//--------------------------------------------------------------
	public string Type {
		get { 
			if (! IsFolder) {
				return "S3File";
			} else {
				return "S3Folder";
			}
		}
	}
	//--------------------------------------------------------------
	public string Md5Hash {
		// Returns the listing's ETag as stored; no hash is computed here.
		get { return etag;  }
		set { etag = value; }
	}
}
public class S3FolderItems : S3ExcLog, IBaseFolderItems, IEnumerable {
	/// <summary>
	/// Every path built in this class starts with this root marker.
	/// </summary>
	static string rooty = "/$/";
	System.Collections.ArrayList S3Items = new ArrayList();
	System.DateTime date    = Util.Ut.MyMinValue();
	System.DateTime dateUTC = Util.Ut.MyMinValue().ToUniversalTime();
	//--------------------------------------------------------------
	public S3FolderItems() {
		// Holds one folder item for the root marker itself.
		S3FolderItem s3d = new S3FolderItem(new BucketAndKeyName(rooty),
			Util.Ut.MyMinValue(), true, 0, "");
		S3Items.Add(s3d);
	}
	//--------------------------------------------------------------
	public S3FolderItems(int notUsed) {
		S3Items.Clear();
	}
	//--------------------------------------------------------------
	public S3FolderItems(com.amazon.s3.ListAllMyBucketsResponse resp) {
		// A null response leaves the list empty.
		if (resp == null)
			return;
		Util.Ut.SetAllSissleMkrs();
		foreach (com.amazon.s3.Bucket e in resp.Buckets) {
			string buckName = Util.Ut.DecodeTheName(e.Name);
			// Each bucket is registered under its raw name, then listed as "/$/" +
			// RemoveAccessKeyBucketName result + "/", dated by its creation time.
			Util.Ut.AddToBucketInfo(e.Name);
			buckName = rooty + Util.Ut.RemoveAccessKeyBucketName(buckName)+ "/"; 
			S3FolderItem s3d = new S3FolderItem (new BucketAndKeyName(buckName), e.CreationDate,
				true, 0, "");
			S3Items.Add(s3d);
		}
		Util.Ut.TCMsg(ThreadMessagesSpace.CMType.CMTCheckBuckets);
	}
	//--------------------------------------------------------------
	public S3FolderItems(string buckName, com.amazon.s3.ListBucketResponse resp,
		                    bool all, string dir) {
		AddMoreS3FolderItems(buckName, resp, all, dir);
	}
	public void FolderItemsAdd(IBaseFolderItem item) {
		S3Items.Add(item);
	}
	//--------------------------------------------------------------
	public void AddMoreS3FolderItems(string buckName, com.amazon.s3.ListBucketResponse resp,
		                    bool all, string dir) {
		if (resp == null)
			return;
		if (resp.Entries != null) {
			foreach (com.amazon.s3.ListEntry e in resp.Entries) {
				// Directory markers are hidden unless the listing is flat or ShowDirectoryMkr is
				// on; a hidden marker only supplies its LastModified to the collection dates, so
				// the last such marker in the page wins.
				if (!all && !OptionsSpace.Options.ShowDirectoryMkr && 
                         Util.Ut.DirMarker(e.Key, dir)) {
					this.DateModify = e.LastModified;// for Directory Marker
					this.DateModifyUTC = e.LastModified.ToUniversalTime();
				} else {
					// Example: bucket "docs" and key "a/b.txt" give "/$/docs/a/b.txt".
					string keyName = rooty + buckName + "/" + Util.Ut.DecodeName(e.Key);
					DateTime dt = Util.Ut.MyMinValue();
					// With TimeInUTC on, each file costs one extra metadata request, each with its
					// own retries, while the page is being built.
					if (OptionsSpace.Options.TimeInUTC) {
						int RepeatCount = OptionsSpace.Options.Repeats;
						while (true) {
							try {
								com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection();
								conn.Init();
								dt = conn.GetMetadataDate(buckName, 
									  Util.Ut.DecodeName(e.Key));
								break;
							} catch (System.Net.WebException ee) {
								HandleRepeatExceptions(ee, ref RepeatCount);
							}
						}
					}
					S3FolderItem s3d = new S3FolderItem(new BucketAndKeyName(keyName),
						e.LastModified, false, e.Size, e.ETag);
					if (OptionsSpace.Options.TimeInUTC) {
						// Going through the setter also sets bModifyDateUtc, so the item will not
						// fetch the date again.
						s3d.ModifyDateUtc = dt;
					}
					S3Items.Add(s3d);
				}
			}
		}
		if (resp.CommonPrefixEntries != null) {
			foreach (com.amazon.s3.CommonPrefixEntry e in resp.CommonPrefixEntries) {
				// Common prefixes become folder items with size 0 and the minimum date.
				string keyNameP = rooty + buckName + "/" + Util.Ut.DecodeName(e.Prefix); 
				S3FolderItem s3d = new S3FolderItem (new BucketAndKeyName(keyNameP),
					Util.Ut.MyMinValue(), true, 0, "");
				S3Items.Add(s3d);
			}
		}
	}
	//--------------------------------------------------------------
	public System.DateTime DateModify {
		get { return date; }
		set { date = value; }
	}
	//--------------------------------------------------------------
	public System.DateTime DateModifyUTC {
		get { return dateUTC; }
		set { dateUTC = value; }
	}
	//--------------------------------------------------------------
	public int Count {
		get { return S3Items.Count;    }
	}
	//--------------------------------------------------------------
	// return a FolderItemsArrayIterator
	public IEnumerator GetEnumerator() {
		IEnumerator enumerator = S3Items.GetEnumerator();
		enumerator.Reset(); //added this for .NET
		// Each call wraps a new ArrayList enumerator, so separate loops do not share a position.
		return new S3FolderItemsArrayIterator(enumerator);
	}
	//--------------------------------------------------------------
	public IBaseFolderItem Item(Object index) {
		return null;
	}


}
//----------------------------------------------------------------
// used by S3 to iterate S3Items by using our IBaseFolderItem
//----------------------------------------------------------------
public class S3FolderItemsArrayIterator : IEnumerator {
	IEnumerator ienum;

	public S3FolderItemsArrayIterator( IEnumerator _ienum ){
		ienum = _ienum;
	}
//---------------------------------
	public object Current {
		// Elements must be S3FolderItem; anything else added through FolderItemsAdd throws
		// InvalidCastException here.
		get { return (S3FolderItem) (ienum.Current); }
	}
//---------------------------------
	public bool MoveNext() {
		return ienum.MoveNext();
	}
//---------------------------------
	public void Reset() {
		ienum.Reset();
	}
}

}
