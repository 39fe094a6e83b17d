using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using AmazonFileSystem;
using BaseFileSystem;
using BatchSpace;
using Cache;
using S3Transfer.Forms;
using Shell32FileSystem;
using ThreadCentralSpace;
using ThreadMessagesSpace;
using Util;
using OptionsSpace;
using com.amazon.s3;

////////////////// GUI /////////////////////

namespace S3Transfer.Forms
{
	/// <summary>
	/// Amazon Explorer in the style of Windows Copy Transfer.
	/// </summary>
	public partial class AmazonS3Transfer : Form
	{
		public static void Recover( bool recoverType ) 
		{
			Ut.ClearLocationCache();
			Ut.GrabLocations();
			CentralCommMsg msg = null;
			SortedList<string, BucketClass> recoverBucketInfo = new SortedList<string, BucketClass>();
			List<string> recoverBucketNames = new List<string>();

				// Display all bucket information as currently downloaded from S3
				//
			try
			{
				DlgDBMaintainence  dlg = new DlgDBMaintainence();
				dlg.EnableButtons( ! recoverType );

					// Reset all existing bucket DB Status
					//
				foreach( string bucketName1 in Ut.BucketInfo.Keys )
				{
					BucketClass bucketClass1 = Ut.BucketInfo[bucketName1];
					bucketClass1.DBStatus = DBBucketClass.DBUninitialised;
				}

					// Synchronise the current bucket info with perceived DB status read from the main DB file
					// Then update the Status of each bucket
					//
				foreach( string bucketName1 in Ut.DBBucketInfo.Keys )
				{
					DBBucketClass dbBucketClass1 = Ut.DBBucketInfo[bucketName1];
					if( Ut.BucketInfoExists( bucketName1 ) )
					{
						BucketClass bucketClass1 = Ut.BucketInfo[bucketName1];
						bucketClass1.DBStatus = dbBucketClass1.DBStatus;
					}
				}
		
					// Create a copy of current buckets to pass to child dialog
					//
				foreach( string bn in Ut.BucketInfo.Keys )
				{
					BucketClass  b1 = Ut.BucketInfo[bn];
					BucketClass  b2 = new BucketClass( b1 );
					recoverBucketInfo.Add( bn, b2 );
				}
				dlg.CopyBucketInfo = recoverBucketInfo;

					// Let user pick bucket names to recover from
					//
				if( dlg.ShowDialog() == DialogResult.OK )
				{
					if( recoverType )
					{
							// Abort recovery if no buckets picked
							//
						if( dlg.ChoiceBox.SelectedItems.Count == 0 )
							return;

							// Gather and pass buckets to recover
							//
						foreach( ListViewItem item in dlg.ChoiceBox.SelectedItems )
							recoverBucketNames.Add( item.SubItems[0].Text );
						msg = new CentralCommMsg(  CMType.CMTDBRecover );
						msg.input = recoverBucketNames;
					}
					else
					{
							// Set message with all bucket states - those with perceived DBStatus changes will be rewritten as necessary
							//
						msg = new CentralCommMsg(  CMType.CMTDBMaintenance );
						msg.input = recoverBucketInfo;
					}

						// Start the recovery operation
						//
					ThreadCentral.QueueMC.Produce( msg );
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, "Data Base Recovery / Maintenance failed", MessageBoxButtons.OK );
			}
		}

		#region Event Processing

		private void recoverDBToolStripMenuItem_Click( object sender, EventArgs e )
		{
			InitOpNoCheck();
			Recover( true );
		}

		private void maintenanceDBToolStripMenuItem_Click( object sender, EventArgs e )
		{
			InitOpNoCheck();
			Recover( false );
		}

		private void DBS3()
		{
			CacheItems.TrimCacheByOp( FHOperations.FHListFolder, "/$/" );
			s3RemoteFileSystem.ShellOrS3();
			s3RemoteFileSystem.SetRoot();
			remoteFolderTextBox.Text = "/$/";
			s3RemoteFileSystem.Initialize();
			DBS3Btn.Text = Options.DBForDisplay ? "DB" : "S3";
			if( ! Options.DBForDisplay )
				Thread.Sleep( 1000 );
		}

		private void DBS3Btn_Click( object sender, EventArgs e )
		{
			Options.DBForDisplay = ! Options.DBForDisplay;
			DBS3();
		}

		// Toggle the button name from Batch to Normal - Only used during any batch mode
		//
		private void batchBtn_Click( object sender, EventArgs e )
		{
			Options.BatchMode = ! Options.BatchMode;
			batchBtn.Text = Options.BatchMode ? "Batch" : "Normal";
			if( Options.BatchMode )
			{
				save = batchBtn.BackColor;
				batchBtn.ForeColor = Color.Red;
				batchBtn.BackColor = Color.White;
			}
			else
			{
				batchBtn.ForeColor = Color.Black;
				batchBtn.BackColor = save;
			}
		}

		private void runBtn_Click( object sender, EventArgs e )
		{
			if( Options.BatchMode )
			{
				Info( "Still in Batch Creation Mode" );
				return;
			}
			RunBatch();
		}

		private void BatchRemoteNewFolderView( string dstFolder ) 
		{
			Thread.Sleep(1000);
			S3RemoteFileSystem.DisableControl = false;
			RemoteNewFolderView( dstFolder );
			S3RemoteFileSystem.DisableControl = true;
			Thread.Sleep(2000);
		}

		// Reads the recorded batches into Ut.Batches through the database thread
		//
		private void ReadBatches()
		{
			CentralCommMsg ccm = new CentralCommMsg( CMType.CMTDBReadBatches, null, new AutoResetEvent( false ) );
			DBSqlSpace.DBMessageReciever.queueDB.ProduceAndWait( ccm, ccm.procAre );
		}

		// Display the results of a batch into a WorkSheet, and into the two views
		//
		private void RunBatch()
		{

				// On initial call, the Batch List will be null
				//
			if( ! Ut.BatchRunning )
			{
				Ut.BatchRunning = true;
				batchCnt = 0;
				ReadBatches();
			}
			List<Batch> batch = null;
			string  key = batchName.Text;
			bool  batchOK = true;
			if( string.IsNullOrEmpty( key ) )
				batchOK = false;
			else
			{
				try
				{
					batch = Ut.Batches.BatchArr[key];
					if( batch.Count == 0 )
						batchOK = false;
				}
				catch( Exception )
				{
					batchOK = false;
				}
			}
			if( ! batchOK )
			{
				MessageBox.Show( "No batch name, or wrong name, or no entries", "Batch Fail", MessageBoxButtons.OK );
				Ut.BatchRunning = false;
				return;
			}

				// Abort when all batches processed
				//
			if( batch == null || batchCnt == batch.Count )
			{
				Ut.BatchRunning = false;
				return;
			}
			LocalFileSystem.DisableControl = false;    // the S3 pane's refresh after the last step still holds the local pane
			Batch b = batch[batchCnt++];
			Operations op = Batch.StringToOperation( b.operation );
			switch( op )
			{
				case Operations.OpLocalToRemote:
					IBaseFolder ibf;
					ibf = new ShellFolder( b.srcFolder );
					if( ibf == null )
						return;
					IBaseFolderItem ibfi;
					ibfi = ibf.FolderItem;         // This is what drives the operation
					if( ibfi == null )
						return;
					ArrayList items;
					items = new ArrayList();
					items.Add( ibfi );

					LocalNewFolderView( ibfi.GetFolder.ParentFolder.Path );
					if( batchAutoEvent == null )
						batchAutoEvent = new AutoResetEvent( false );
					batchAutoEvent.Reset();

					BatchRemoteNewFolderView( b.dstFolder );
					TransferStatus_Load( Operations.OpLocalToRemote );
					ContextPWS  cpwsOper = new ContextPWS( Operations.OpLocalToRemote, items, localFileSystem, s3RemoteFileSystem, this );
					cpwsOper.Are = batchAutoEvent;
					CentralCommMsg  msg = new CentralCommMsg( CMType.GuiRequestsOperation, cpwsOper );
					msg.procAre = cpwsOper.Are;    // Task to be completed should set this event - this is used to wait for batch operation to complete
					ThreadCentral.QueueMC.Produce( msg );
					break;

				case Operations.OpRemoteToLocal:
					ibf = new S3Folder( b.srcFolder );
					if( ibf == null )
						return;
					ibfi = ibf.FolderItem;         // This is what drives the operation
					if( ibfi == null )
						return;
					items = new ArrayList();
					items.Add( ibfi );

					LocalNewFolderView( b.dstFolder );
					BatchRemoteNewFolderView( ibfi.GetFolder.ParentFolder.Path );
					if( batchAutoEvent == null )
						batchAutoEvent = new AutoResetEvent( false );
					batchAutoEvent.Reset();

					TransferStatus_Load( Operations.OpRemoteToLocal );
					cpwsOper = new ContextPWS( Operations.OpRemoteToLocal, items, localFileSystem, s3RemoteFileSystem, this );
					cpwsOper.Are = batchAutoEvent;
					msg = new CentralCommMsg( CMType.GuiRequestsOperation, cpwsOper );
					msg.procAre = cpwsOper.Are;    // Task to be completed should set this event - this is used to wait for batch operation to complete
					ThreadCentral.QueueMC.Produce( msg );
					break;

				case Operations.OpSynchronisation:
					IBaseFolder ibf1;
					ibf1 = new ShellFolder( b.srcFolder );
					if( ibf1 == null )
						return;
					IBaseFolderItem ibfi1;
					ibfi1 = ibf1.FolderItem;         // This is what drives the operation
					if( ibfi1 == null )
						return;
					ArrayList items1;
					items1 = new ArrayList();
					items1.Add( ibfi1 );

					IBaseFolder ibf2;
					ibf2 = new S3Folder( b.dstFolder );
					if( ibf2 == null )
						return;
					IBaseFolderItem ibfi2;
					ibfi2 = ibf2.FolderItem;         // This is what drives the operation
					if( ibfi2 == null )
						return;
					ArrayList items2;
					items2 = new ArrayList();
					items2.Add( ibfi2 );

					LocalNewFolderView( ibfi1.GetFolder.ParentFolder.Path );
					BatchRemoteNewFolderView( ibfi2.GetFolder.ParentFolder.Path );
					if( batchAutoEvent == null )
						batchAutoEvent = new AutoResetEvent( false );
					batchAutoEvent.Reset();

					TransferStatus_Load( Operations.OpSynchronisation );
					ContextPWS cpwsOper2 = new ContextSynchPWS( Operations.OpSynchronisation, items1, LocalFileSystem, S3RemoteFileSystem, this, items2 );
					cpwsOper2.Are = batchAutoEvent;
					CentralCommMsg msg2 = new CentralCommMsg( CMType.GuiRequestsOperation, cpwsOper2 );
					msg2.procAre = cpwsOper2.Are;    // Task to be completed should set this event - this is used to wait for batch operation to complete
					ThreadCentral.QueueMC.Produce( msg2 );
					break;

				case Operations.OpCopy:
				case Operations.OpMove:
				case Operations.OpSynch:
				    ArrayList items3;
				    items3 = new ArrayList();

					TransferStatus_Load( op );
					BucketAndKeyName  bkn = new BucketAndKeyName( b.srcFolder + (string.IsNullOrEmpty(b.srcFile) ? "" : "/$/" ) + b.srcFile );
					IBaseFolder ibf4 = new S3Folder( bkn.NameS3 );
					if( ibf4 == null )
						return;
					IBaseFolderItem ibfi4 = ibf4.FolderItem;
					if( ibfi4 == null )
						return;
					items3.Add( ibfi4 );
					BatchRemoteNewFolderView( ibfi4.GetFolder.ParentFolder.Path );
					if( batchAutoEvent == null )
						batchAutoEvent = new AutoResetEvent( false );
					batchAutoEvent.Reset();

					BucketAndKeyName bkn2 = new BucketAndKeyName( b.dstFolder + (string.IsNullOrEmpty(b.dstFile) ? "" : "/$/" ) + b.dstFile );
					ContextPWS  cpwsOper3 = new ContextCopyPWS( op, items3, bkn2.BucketName, bkn2.KeyName, "", localFileSystem, s3RemoteFileSystem, this );
					cpwsOper3.Are = batchAutoEvent;
					CentralCommMsg msg3 = new CentralCommMsg( CMType.GuiRequestsOperation, cpwsOper3 );
					msg3.procAre = cpwsOper3.Are;    // Task to be completed should set this event - this is used to wait for batch operation to complete
					ThreadCentral.QueueMC.Produce( msg3 );
					break;

				case Operations.OpDeleteLocal:
				case Operations.OpDeleteRemote:
				case Operations.OpRemoteDeleteBucket:
				case Operations.OpRemoteDeleteKey:
				case Operations.OpRemoteMkDir:
				case Operations.OpWriteAcl:
				case Operations.OpDlgWriteAcl:
				case Operations.OpGrabItems:
				case Operations.OpRecover:
				case Operations.OpSynchFolderFill:
				case Operations.OpDB:
				case Operations.OpTool:
				case Operations.OpLocation:
				default:
					Ut.BatchRunning = false;    // no step runs that would end it
					MessageBox.Show( "Batch entry " + batchCnt + " (" + b.operation + ") can not be run", "Batch Fail", MessageBoxButtons.OK );
					break;
			}
		}

		/// <summary>
	    /// Periodically update the status labels, and look for End of Batch.
	    /// </summary>
		private void timer1_Tick( object sender, EventArgs e )
		{
			localItemsStatusLabel.Text = LocalFileSystem.DirItems.ToString();
			localSizeStatusLabel.Text = Ut.PrintSize( LocalFileSystem.DirSize );
			remoteItemStripStatusLabel.Text = S3RemoteFileSystem.DirItems.ToString();
			remoteSizeStripStatusLabel.Text = Ut.PrintSize( S3RemoteFileSystem.DirSize );
			if( Ut.BatchRunning && batchAutoEvent != null )
			{
				if( batchAutoEvent.WaitOne( 10, false ) )
				{
					LockControls( true );
					TransferStatus_Close();
					LocalFileSystem.RefreshView();
					s3RemoteFileSystem.RefreshView();
					RunBatch();
				}
			}
		}

		/// <summary>
	    /// Display Batch in a Dialog
	    /// </summary>
		private void inspectBtn_Click( object sender, EventArgs e )
		{
			ReadBatches();
			List<Batch> batch = null;
			string  key = batchName.Text;
			bool  batchOK = ! string.IsNullOrEmpty( key );
			if( ! string.IsNullOrEmpty( key ) )
			{
				try
				{
					batch = Ut.Batches.BatchArr[key];
					if( batch.Count == 0 )
						batchOK = false;
				}
				catch( Exception )
				{
					batchOK = false;
				}
			}
			if( ! batchOK )
			{
				MessageBox.Show( "No batch name, or wrong name, or no entries", "Batch Fail", MessageBoxButtons.OK );
				Ut.BatchRunning = false;
				return;
			}

			DlgBatch dlg = new DlgBatch();
			dlg.Key = key;
			dlg.ShowDialog();
		}

		/// <summary>
	    /// Dialog to set the global headers used by Put only. Not included in Cache, or Fill Dialogs.
	    /// </summary>
		private void headersToolStripMenuItem_Click( object sender, System.EventArgs e )
		{
			DlgHeaders  dlg = new DlgHeaders();

				// Set Dialog Header Values
				//
			dlg.CacheControl = Options.CacheControl;
			dlg.ContentDisposition = Options.ContentDisposition;
			dlg.ContentEncoding = Options.ContentEncoding;
			dlg.ContentLanguage = Options.ContentLanguage;
			dlg.Expires = Options.Expires;
			dlg.HdrName1 = Options.HdrName1;
			dlg.HdrName2 = Options.HdrName2;
			dlg.HdrValue1 = Options.HdrValue1;
			dlg.HdrValue2 = Options.HdrValue2;

			if( dlg.ShowDialog() == DialogResult.OK )
			{
					// Set Header Values with Returned Dialog Values
					//
				Options.CacheControl = dlg.CacheControl;
				Options.ContentDisposition = dlg.ContentDisposition;
				Options.ContentEncoding = dlg.ContentEncoding;
				Options.ContentLanguage = dlg.ContentLanguage;
				Options.Expires = dlg.Expires;
				Options.HdrName1 = dlg.HdrName1;
				Options.HdrName2 = dlg.HdrName2;
				Options.HdrValue1 = dlg.HdrValue1;
				Options.HdrValue2 = dlg.HdrValue2;
			}
		}

		/// <summary>
	    /// Convert empty directory markers from the Firefox S3Organizer and the Sissle
	    /// Alpha format to the new format that Sissle Beta uses. No other tools understand this
	    /// new format, with the excpetion of version 1.2.2 and later versions. Send a dire warning.
	    /// S3Transfer will not victimise empty directories that do not look like something created
	    /// by Sissle, as it is possible for newer tools to legitimately use this for other purposes.
	    /// There is no way to migrate back to this old format, ie backup
	    /// </summary>
		private void convertFolderToolStripMenuItem_Click( object sender, EventArgs e )
		{
			InitOpNoCheck();
			DialogResult    dr;
			string  bucket;
			string  key;
			string  path = s3RemoteFileSystem.ParentFolderItem.Path;
			if( path == "/$/" )
			{
				Info( "Go Into Bucket and Retry" );
				return;
			}
			else if( ! WritingToSissleBucket( path ) )
			{
				Info( "Trying to convert a non Sissle bucket" );
				return;
			}
			dr = MyMessageBox.Show( "You are about to convert an old Beta Sissle bucket to its new format." +
			                        "\nOnly Sissle buckets, do not apply to buckets created by Firefox S3Organiser, etc, or you will damage the bucket." + 
			                        "\nThe process is only applied once per old Sissle bucket and involves a lenghthy reading of files and directories followed by a shorter step of converting the folder markers to the new format." +
			                        "\nBe patient. Start with your smallest buckets first to get a feeling of time required." +
			                        "\nKilling the program will not damage your S3 files but running to completion is preferred.", "Convert to New Format", MessageBoxButtons.OKCancel );
			if( dr == DialogResult.Cancel )
				return;
	
			Order order = null;	
			BucketAndKeyName bkn = new BucketAndKeyName( path );
			bucket = bkn.BucketName;
			key = bkn.KeyName;
			order = new OrdConvertDir( bucket );
	
			LockControls( false );
	
			List<Order> orders = new List<Order>();
			orders.Add( order );
			
			// Prepare the Operation
			WorkSheet workSheet = new WorkSheet( Operations.OpTool, orders );
			
			CentralCommMsg msg = new CentralCommMsg( CMType.WorkSheetEditted, workSheet );
			msg.status = true;
			ThreadCentral.QueueMC.Produce( msg );
		}

		/// <summary>
	    /// Dialog to Define External Buckets
	    /// </summary>
		private void externalBucketsToolStripMenuItem_Click( object sender, EventArgs e )
		{
			DlgExternalBuckets dlg = new DlgExternalBuckets();
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				CacheItems.TrimCacheByOp( FHOperations.FHListFolder, "/$/" );
				remoteRefreshBtn_Click( sender, e );
				remoteFolderTextBox.Text = "/$/";
			}
		}

		/// <summary>
	    /// DialogBoxFile that displays source and allows user to select target directory
	    /// </summary>
		private void copyBtn_Click( object sender, EventArgs e )
		{
			CopyBtn();
		}

		/// <summary>
	    /// DialogBoxFile that displays source and allows user to select target directory
	    /// </summary>
		private void renameBtn_Click( object sender, EventArgs e )
		{
			RenameBtn();
		}

		/// <summary>
	    /// DialogBoxFile that displays source and allows user to select target directory
	    /// </summary>
		private void moveBtn_Click( object sender, EventArgs e )
		{
			MoveBtn();
		}

		/// <summary>
	    /// DialogBoxFile that displays source and allows user to select target directory
	    /// </summary>
		private void synchBtn_Click( object sender, EventArgs e )
		{
			SynchBtn();
		}

		private void copyToolStripMenuItem_Click( object sender, System.EventArgs e )
		{
			CopyBtn();
		}

		private void renameToolStripMenuItem_Click( object sender, EventArgs e )
		{
			RenameBtn();
		}

		private void moveToolStripMenuItem_Click( object sender, System.EventArgs e )
		{
			MoveBtn();
		}

		private void synchToolStripMenuItem_Click( object sender, EventArgs e )
		{
			SynchBtn();
		}

		private void CopyBtn()
		{
			SourceDestinationDlg( 0 );
		}

		private void RenameBtn()
		{
			ArrayList items = s3RemoteFileSystem.MySelectedItems;
			if( items.Count == 0 )
			{
				Info( "Select Some remote Source item" );
				return;
			}
			if( items.Count != 1 )
			{
				Info( "Select One Item Only to Rename" );
				return;
			}
			IBaseFolderItem item = (IBaseFolderItem)items[0];
			if( item.IsFolder )
			{
				Info( "Use Move instead of Rename" );
				return;
			}
			SourceDestinationDlg( 2 );
		}

		private void MoveBtn()
		{
			SourceDestinationDlg( 1 );
		}

		private void SynchBtn()
		{
			ArrayList items = s3RemoteFileSystem.MySelectedItems;
			if( items.Count == 0 )
			{
				Info( "Select Some remote Source item" );
				return;
			}
			if( items.Count != 1 )
			{
				Info( "Select One Item Only to Synch" );
				return;
			}
			IBaseFolderItem item = (IBaseFolderItem)items[0];
			if( ! item.IsFolder )
			{
				Info( "Can only Synchronise folders" );
				return;
			}
			SourceDestinationDlg( 3 );
		}

		private void SourceDestinationDlg( int type )  // 0 is copy, 1 is move, 2 is rename, 3 is synch
		{
			string bucket = null;
			string folder = null;
			string file = null;
			bool multiple = false;

			InitOpNoCheck();

			ArrayList items = s3RemoteFileSystem.MySelectedItems;
			if( items.Count == 0 )
			{
				Info( "Select Some remote Source item" );
				return;
			}
			multiple = items.Count == 1 ? false : true;
			if( multiple && s3RemoteFileSystem.CurrentDir == "/$/" )
			{
				Info( "Can not Select multiple Buckets" );
				return;
			}
			IBaseFolderItem item = (IBaseFolderItem)items[0];
			string info = ((IBaseFolderItem)items[0]).Name;

			DlgSourceDestination dlg = new DlgSourceDestination( type );
			BucketAndKeyName bkn = new BucketAndKeyName( item.Path );
			dlg.SourceBucket = bkn.BucketName;
			if( multiple )
			{
				string parent = PathBuilder.ParentOfFile( bkn.KeyName );
				if( parent == "/" )
					parent = "";
				dlg.SourceFolder = parent;
				dlg.SourceFile = "*";
			}
			else if( type == 2 )
			{
				string parent = PathBuilder.ParentOfFile( bkn.KeyName );
				if( parent == "/" )
					parent = "";
				dlg.SourceFolder = parent;
				dlg.DestinationFolder = parent;
				dlg.SourceFile = PathBuilder.GetLastName( bkn.KeyName );
				dlg.DestinationBucket = bkn.BucketName;
			}
			else if( item.IsFolder )
			{
				dlg.SourceFolder = bkn.KeyName;
				dlg.SourceFile = "";
			}
			else
			{
				string parent = PathBuilder.ParentOfFile( bkn.KeyName );
				if( parent == "/" )
					parent = "";
				dlg.SourceFolder = parent;
				dlg.SourceFile = PathBuilder.GetLastName( bkn.KeyName );
			}
			dlg.FolderMkr( item.IsFolder || multiple );
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				bucket = dlg.DestinationBucket;
				folder = dlg.DestinationFolder;
				file = dlg.DestinationFile;
				if( string.IsNullOrEmpty( bucket ) )
				{
					Info( "No Destination Bucket Selected" );
					MyMessageBox.Show( "No Destination Bucket Selected", "Input Missing", MessageBoxButtons.OK );
					return;
				}
				if( type == 2 && file == dlg.SourceFile )
				{
					Info( "Rename file is the same." );
					MyMessageBox.Show( "Rename file is the same.", "Input Silly", MessageBoxButtons.OK );
					return;
				}
				if( type != 2 && bucket == dlg.SourceBucket && folder == dlg.SourceFolder && file == dlg.SourceFile )
				{
					Info( "Copy / Move file is the same." );
					MyMessageBox.Show( "Copy / Move file is the same.", "Input Silly", MessageBoxButtons.OK );
					return;
				}
			}
			else
				return;

			Operations oper = (type == 3) ? Operations.OpSynch : ((type == 0) ? Operations.OpCopy : Operations.OpMove);
			if( ! InitBatch( oper ) )
				return;

			TransferStatus_Load( oper );
			ContextPWS  cpwsOper = new ContextCopyPWS( oper, items, bucket, folder, file, localFileSystem, s3RemoteFileSystem, this );
			SetBatchData( cpwsOper );
			CentralCommMsg msg = new CentralCommMsg( CMType.GuiRequestsOperation, cpwsOper );
			ThreadCentral.QueueMC.Produce( msg );
		}

		/// <summary>
	    /// Update selected S3 files with headers in the dialog
	    /// </summary>
		private void changMetaDataBtn_Click( object sender, System.EventArgs e )
		{
			InitOpNoCheck();
			ArrayList items = s3RemoteFileSystem.MySelectedItems;
			if( items.Count == 0 )
			{
				Info( "Select Something to Transfer" );
				return;
			}
			TransferStatus_Load( Operations.OpChangeMetdata );
			ContextPWS  cpwsOper = new ContextPWS( Operations.OpChangeMetdata, items, localFileSystem, s3RemoteFileSystem, this );
			CentralCommMsg msg = new CentralCommMsg( CMType.GuiRequestsOperation, cpwsOper );
			ThreadCentral.QueueMC.Produce( msg );
		}

		/// <summary>
	    /// Bring up a dialog to show http headers
	    /// </summary>
		private void alterMetaDataDialogToolStripMenuItem_Click( object sender, EventArgs e )
		{
			SortedList headers = new SortedList();

			InitOpNoCheck();
			ArrayList items = s3RemoteFileSystem.MySelectedItems;
			if( items.Count == 0 )
			{
				Info( "Select Something to Read" );
				return;
			}
			if( items.Count != 1 )
			{
				Info( "Select Only 1 item" );
				return;
			}
			IBaseFolderItem item = (IBaseFolderItem)items[0];
			BucketAndKeyName bkn = new BucketAndKeyName( item.Path );
			if( bkn.KeyName == "/" || bkn.KeyName == "" ) 
			{
				Info( "Not Relevant to Buckets" );
				return;
			}

			List<Order> orders = new List<Order>();

			// OrdMetaData - the Order will contain the status of the operation, but if we remain in the Main
			// thread, we will have to wait for completion. This will be a minor wait, as S3 is only processing
			// two items now. The wait is okay as it is only this thread of execution that waits
			//
			if( ! string.IsNullOrEmpty( item.Path ) )
			{
				Order o = new OrdMetaData( item.Path, headers );
				orders.Add( o );
			}
			if( orders.Count == 0 )
				return;

			// Prepare and operate the OpMetadata Operation
			WorkSheet ws = new WorkSheet( Operations.OpMetdata, orders );
			CentralCommMsg msg = new CentralCommMsg( CMType.WorkSheetEditted, ws );
			msg.status = true;
			msg.procAre = new AutoResetEvent( false );
			msg.workSheet.are = msg.procAre;
			{
				ThreadCentral.QueueMC.ProduceAndWait( msg, msg.procAre );
			}

			DlgChangeMetaData dlg = new DlgChangeMetaData( headers, item.Path );
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				if( ChangeMetaDataClass.AddMeta.Count > 0 ||
				    ChangeMetaDataClass.RemMeta.Count > 0 ||
				    ChangeMetaDataClass.ChangeMeta.Count > 0 )
				{
					changeMetaDataBtn.Enabled = true;
				}
				else
				{
					changeMetaDataBtn.Enabled = false;
				}
			}
		}

		/// <summary>
	    /// Develop the version number in the correct sequence and split into array
	    /// </summary>
		public bool CheckUpdates()
		{
			int[] newVersion = new int[4];
			int[] thisVersion = new int[4];
				
			byte[] abuf = UpdateBuffer();
			StringBuilder sb2 = new System.Text.StringBuilder();
	        for( int j = 0; j < abuf.Length && abuf[j] != 0; j++ )
	        {
	            char ch = (char)abuf[j];
	            sb2.Append( ch );
	        }
	        string ss = sb2.ToString();
	        if( ss == null || ss.Length < 18 )
	        	return false;
	        
	        string[] s = ss.Split( '\n' );
	        
	        for( int i = 0; i < newVersion.GetLength( 0 ); i++ )
	        {
	        	int j = int.Parse( s[i] );
	        	newVersion[i] = j;
	        }
	        thisVersion[0] = int.Parse( Options.SissleVersionMajor );
	        thisVersion[1] = int.Parse( Options.SissleVersionMinor );
	        thisVersion[2] = int.Parse( Options.SissleVersionBuild );
	        thisVersion[3] = int.Parse( Options.SissleRevisionNumber );
	        
			bool update = false;
			for( int i = 0; i < newVersion.GetLength( 0 ); i++ )
			{
				if( newVersion[i] > thisVersion[i] )
				{
					update = true;
					break;
				}
				else if( newVersion[i] < thisVersion[i] )
					break;
			}         
	        if( update )
	        {
		        LinkForm lf = new LinkForm( newVersion, thisVersion, s );
		        lf.ShowDialog();
	        }
			Options.LastUpdateDate = System.DateTime.Now;
	        return update;
		}
	
		public void UpdateTest()
		{
			if( Options.ChkUpdateDays <= 0 )
				return;
			try
			{
			    DateTime dt = System.DateTime.Now;
			    TimeSpan ts = dt - Options.LastUpdateDate;
			    TimeSpan ts1 = new TimeSpan( Options.ChkUpdateDays, 0, 0, 0 );
			    int typ = TimeSpan.Compare( ts, ts1 );
			    if( typ == 1 )
			    	CheckUpdates();
			} 
			catch
			{
			}
		}
		
		public byte[] UpdateBuffer()
		{
			AWSAuthConnection awss = new AWSAuthConnection();
			awss.Init();
			byte[] abuf = awss.UpdateBuffer();
			return abuf;
		}
		
		private void checkUpdatesStripMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				if( ! CheckUpdates() )
				{
			        MyMessageBox.Show( "Your Sissle is the Latest Version", "Check For Updates", MessageBoxButtons.OK );
				}
			}
			catch( Exception ex )
			{
				MyMessageBox.Show( "The check for updates failed: " + ex.Message, "Check For Updates", MessageBoxButtons.OK );
			}
		}

		#endregion Event Processing
	}
}
