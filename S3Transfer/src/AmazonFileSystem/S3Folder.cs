/*
 * Presents an S3 location as a browsable folder. The root marker "/$/" lists buckets, and any
 * other path lists the keys in its bucket by prefix. ItemsS3 does the main work: it checks a
 * shared cache keyed by the S3 name, and on a miss it opens a new connection for each attempt and
 * retries through an exception-handler delegate. It pages with a marker until the listing is
 * finished or a batch limit is hit, then caches the result. Items and FilteredItems build on
 * ItemsS3, while S3AllFolderItems walks every key under the folder into a list supplied by the
 * caller.
 */
using System;
using System.Collections;
using BaseFileSystem;
using System.Net;
using System.Threading;
using AmazonFileSystem;
namespace AmazonFileSystem {
public class S3Folder : S3ExcLog, IBaseFolder {
    /// <summary>
    /// Called after each failed request with the remaining retry count passed by reference; it
    /// returns to allow another attempt or throws to end the retry loop.
    /// </summary>
    public delegate void ExceptHandler(Exception e, ref int RepeatCount, EHandlerParams ehp);
	/// <summary>
	/// Items passes this instance's handler into ItemsS3, so replacing this field changes how that
	/// folder's listing failures are handled.
	/// </summary>
	public ExceptHandler eHandler = new ExceptHandler(GUIHandleRepeatExceptions);
	/// <summary>
	/// Path string for the level above all buckets; NameS3 is compared with it to pick the
	/// bucket-listing branch.
	/// </summary>
	static string rooty        = "/$/";
	private BucketAndKeyName folderName;
	private System.DateTime  date    = Util.Ut.MyMinValue();
	private System.DateTime  dateUTC = Util.Ut.MyMinValue();
	//----------------------------------------------
	public S3Folder() {
		folderName     = new BucketAndKeyName();
	}
	//----------------------------------------------
	public S3Folder(object vdir) {
		if (vdir == null)
			return;
		// The root marker is not parsed into a bucket and key; it maps to a default-constructed
		// name.
		if (vdir.ToString() == rooty) {
			folderName     = new BucketAndKeyName();
			return;
		}
		String dir = vdir.ToString();
		folderName  = new BucketAndKeyName(dir);
	}
	//----------------------------------------------
	public S3Folder(BucketAndKeyName  bks) {
		folderName = bks;
	}
	//----------------------------------------------
	public IBaseFolderItem FolderItem {
		// Entry for the folder itself: folder flag true, size 0, empty ETag, dated with
		// ModifyDate.
		get { return new S3FolderItem(folderName, ModifyDate, true, 0, ""); }
	}
	//----------------------------------------------
	public IBaseFolder ParentFolder {
		get { 
			if (folderName.Parent == null) {
				return null;
			} else {
				return new S3Folder(folderName.Parent);
			}
		}
	}
	//--------------------------------------------------------------
	// this is actually the handle
	public string Path {
		get { return folderName.NameS3; }
	}
	//----------------------------------------------
	public string Title {
		get { return folderName.FileName; }
	}
	//--------------------------------------------------------------
	public string Name {
		get { return folderName.FileName; }
		// The setter assigns the full S3 name while the getter returns only the file-name part, so
		// the value read back need not equal the value written.
		set { folderName.NameS3 = value; }
	}
	//--------------------------------------------------------------
	public System.DateTime ModifyDate {
		get { 
				return date;       
		    }
		set { date = value; }
	}
	//--------------------------------------------------------------
	public System.DateTime ModifyDateUtc {
		get { 
				return dateUTC;       
		    }
		set { dateUTC = value; }
	}
	//********************************************
	// Items Routine
	//********************************************
	public IBaseFolderItems Items() {
		return ItemsS3(folderName, eHandler);
	}
	//********************************************
	// Items Routine
	//********************************************
	public static IBaseFolderItems ItemsS3(BucketAndKeyName folderName, 
		                               ExceptHandler eHandler) {
		      // This is for the No Directory Structure Option
		      // there are no folders, the list of files is returned
		      //     for Tree and List Views
		if (folderName.NameS3 == "/") {
			// For a NameS3 of "/", the result is the single root folder item from the
			// parameterless S3FolderItems constructor, and no request is made.
			return new S3FolderItems();
		}

		// A cached listing under the same S3 name skips all network work.
		IBaseFolderItems items = Cache.CacheItems.GetFromCache(folderName.NameS3);
		if (items != null)
			return items;
		if (folderName.NameS3 == rooty) {
			// The retry budget comes from Options.Repeats and the handler decrements it; the loop
			// ends only on a break after success or an exception from the handler.
			int RepeatCount = OptionsSpace.Options.Repeats;
			com.amazon.s3.AWSAuthConnection conn = null;
			com.amazon.s3.ListAllMyBucketsResponse res = null;
			while(true) {
				try {
					// A new connection is created and initialised on every attempt, so a failed
					// connection is never reused.
					conn = new com.amazon.s3.AWSAuthConnection();
					conn.Init();
					res=conn.listAllMyBuckets(null);
					break;
				}
				catch (Exception e) {
					eHandler(e, ref RepeatCount, 
						        new EHandlerParams(conn.LogRequest,
								 "List Buckets Fail: " + folderName.NameS3));
				}
			}
			S3FolderItems items1 = new S3FolderItems(res);
			res.RespConnectionClose();
			Cache.CacheItems.AddToCache(folderName.NameS3, items1);
			return items1;
		}
		string pKeyName = folderName.KeyName;
		string marker = "";
		int start   = 0;
		// With "/" as delimiter, keys below the next slash are grouped into common prefixes, which
		// become subfolder items; flat operation sends an empty delimiter, so every key under the
		// prefix comes back as a file entry.
		string deli = "/";
		if (OptionsSpace.Options.FlatOperation) {
			deli = "";
		}
		// Keys go out without a leading slash; for example "/photos/" becomes "photos/".
		if (pKeyName.StartsWith("/")) {
			pKeyName = pKeyName.Substring(1);
		}
		int RepeatCount1 = OptionsSpace.Options.Repeats;
		com.amazon.s3.AWSAuthConnection conn1 = null;
		com.amazon.s3.ListBucketResponse res1 = null;
		S3FolderItems S3Items = null;
		while(true) {
			try {
				conn1 = new com.amazon.s3.AWSAuthConnection();
				conn1.Init();
		  		res1=conn1.listBucket(Util.Ut.EncodeBucketName(folderName.BucketName), 
								Util.Ut.EncodeName(pKeyName), Util.Ut.EncodeName(marker),
											start, 
											Util.Ut.EncodeName(deli), null);
			}
			catch (Exception e) {
				eHandler(e, ref RepeatCount1, 
						new EHandlerParams(conn1.LogRequest,
								 "List Directory Fail: " + folderName.NameS3));
				continue;
			}
			// The first page creates the collection and later pages append to it.
			if (S3Items == null) {
				S3Items = new S3FolderItems(folderName.BucketName, res1, 
					                 OptionsSpace.Options.FlatOperation, folderName.KeyName);
			} else {
				S3Items.AddMoreS3FolderItems(folderName.BucketName, res1, 
					 OptionsSpace.Options.FlatOperation, folderName.KeyName);
			}			
			// Updates marker by reference so the next request continues after this page.
			Util.Ut.NextMarker(res1, ref marker);
			res1.RespConnectionClose();
			// Stops when the listing is complete, or in flat mode once the count reaches
			// DeleteBatchSize; the inner !FlatOperation term is false whenever it is reached, so
			// non-flat listings read every page. Example: flat mode, DeleteBatchSize 1000, pages
			// of 1000 keys: one page is read, then the loop stops although the response is
			// truncated.
			if ((!res1.IsTruncated) || 
				(OptionsSpace.Options.FlatOperation && 
				    ((!OptionsSpace.Options.FlatOperation) ||
                          S3Items.Count >= OptionsSpace.Options.DeleteBatchSize))
                )
				break;
		}
		Cache.CacheItems.AddToCache(folderName.NameS3, S3Items);
		return S3Items;
	}
	//----------------------------------------------
	public static void GUIHandleRepeatExceptions(Exception e, ref int RepeatCount,
		                                         EHandlerParams ehp) {
		// Only a WebException is retried; any other exception is rethrown at once.
		System.Net.WebException webException = e as System.Net.WebException;
		if (webException != null) {
			LogHandleWebException(webException, ehp.LogRequest);
			// Post-decrement: with Repeats 2, the first two failures wait and retry (2 to 1, then
			// 1 to 0) and the third throws, so there are three attempts in all.
			if (RepeatCount-- <= 0) {
				throw new System.Net.WebException(
					LogHandleWebException(webException, ""));
			}
			const int millisecondsTimeout          = 10000;
			// A fixed 10-second pause on the calling thread between attempts.
			Thread.Sleep(millisecondsTimeout);
		} else {
			throw e;
		}
	}
	//--------------------------------------------------------------
	public IBaseFolderItems FilteredItems(ArrayList filters, bool incExc) {
		IBaseFolderItems items = Items();
		// An empty filter list returns the unfiltered collection from Items.
		if (filters.Count == 0)
			return items;
		// Builds an empty collection; the int argument only selects this overload.
		S3FolderItems fitems = new S3FolderItems(1); 
		foreach (S3FolderItem s3d in items) {
			// Folders always pass; only files are tested by Util.Ut.FilterFile.
			if (s3d.IsFolder) {
				fitems.FolderItemsAdd(s3d);
			} else {
				if (Util.Ut.FilterFile(s3d.Name)) {
					fitems.FolderItemsAdd(s3d);
				}
			}
		}
		return fitems;
	}
	//----------------------------------------------
	public bool IsRoot(IBaseRoot root) {
		// Plain string equality on the S3 name, with no slash normalisation.
		return (folderName.NameS3 == root.RootName);
	}
	//********************************************
	// Get complete list of S3 files from this folder and down
	//********************************************
	public void S3AllFolderItems(System.Collections.ArrayList entries) {
		if (folderName.NameS3 == "/")
			return;
		// For the root, this only performs a bucket-listing request with retries and adds nothing
		// to entries.
		if (folderName.NameS3 == rooty) {
			int RepeatCount = OptionsSpace.Options.Repeats;
			com.amazon.s3.AWSAuthConnection conn = null;
			while(true) {
				try {
					conn = new com.amazon.s3.AWSAuthConnection();
					conn.Init();
					conn.listAllMyBuckets(null);
					break;
				}
				catch (System.Net.WebException e) {
					// Only WebException reaches the inherited handler here; any other exception
					// leaves the method.
					HandleRepeatExceptions(e, ref RepeatCount);
				}
			}
			return;
		}
		string pKeyName = "";
		// A missing key or "/" means the whole bucket and is sent as an empty prefix.
		if ((folderName.KeyName == null) || (folderName.KeyName == "/")) {
			pKeyName = "";
		} else {
			pKeyName = folderName.KeyName;
		}
		string marker = "";
		int start   = 0;
		// An empty delimiter returns every key below the prefix, at any depth.
		string deli = "";
		int RepeatCount1 = OptionsSpace.Options.Repeats;
		com.amazon.s3.AWSAuthConnection conn1 = null;
		com.amazon.s3.ListS3BucketResponse res1 = null;
		while(true) {
			try {
				conn1 = new com.amazon.s3.AWSAuthConnection();
				conn1.Init();
		  		// entries is handed to the listing call, and its Count is what the batch limit
		  		// below checks.
		  		res1=conn1.S3listBucket(Util.Ut.EncodeBucketName(folderName.BucketName), 
							folderName.BucketName,
							Util.Ut.EncodeName(pKeyName), Util.Ut.EncodeName(marker),
							start, 
							Util.Ut.EncodeName(deli), null, entries);
			}
			catch (System.Net.WebException e) {
				HandleRepeatExceptions(e, ref RepeatCount1);
				continue;
			}
			// The next page starts at NextMarker when the service supplies one, otherwise at the
			// last key of this page; the marker is decoded here and encoded again for the next
			// request.
			if (res1.IsTruncated) {	
				if (res1.NextMarker != null) {
					marker = Util.Ut.DecodeName(res1.NextMarker);
				} else {
					marker=((com.amazon.s3.ListEntry)res1.Entries[res1.Entries.Count-1]).Key;
					marker = Util.Ut.DecodeName(marker);
				}
			}
			res1.RespConnectionClose();
			// Same stop rule as in ItemsS3: stop when the listing is not truncated, or in flat
			// mode once entries holds DeleteBatchSize items.
			if ((!res1.IsTruncated) || 
				(OptionsSpace.Options.FlatOperation && 
				    ((!OptionsSpace.Options.FlatOperation) ||
                          entries.Count >= OptionsSpace.Options.DeleteBatchSize))
                )
				break;
		}
	}
}
}
