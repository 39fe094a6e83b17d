/*
 * Shows the contents of one folder in a virtual-mode list view, backed by the local shell, S3 or a
 * database. The first instance created takes the S3 or DB role and later instances take the shell
 * role. The instance number also decides which path box on the owning form is updated. A listing
 * is split into folders followed by files in arrFolderItems, and rows are built on demand in
 * RetrieveVirtualItem and cached by index in arrCacheItems. Shell and DB folders load
 * synchronously in SetListViewItems. S3 folders are requested through ThreadCentral and picked up
 * by the timer tick once grabItemsAutoEvent is signalled. Initialize must run first because it
 * creates the row cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using Shell32FileSystem;
using Util;
using BaseFileSystem;
using ThreadCentralSpace;
using ThreadMessagesSpace;
using OptionsSpace;

namespace WindowForms
{
	[System.ComponentModel.ToolboxItem(true)]	
	public class FileSystemListView : BaseExplorerListView
	{
        /// <summary>
        /// Serves twice: as the timer interval in milliseconds and as the number of ticks the S3
        /// refresh countdown runs, about ten seconds at that interval.
        /// </summary>
        private const int refreshSet = 100;
		private System.ComponentModel.Container components;
		private ExplorerListViewItem _parentListViewItem = null;
		private ExplorerListViewItem _grandParentListViewItem = null;
		private SystemImageList _smallImageList;
		private SystemImageList _largeImageList;
		BaseFileSystem.IBaseRoot root;
		delegate void LockControls(bool locks);
		delegate void LockControlsExceptFileListView(bool locks);
		delegate void UpdateTest();
		/// <summary>
		/// Picks the backend for loading in SetListViewItems and for building folders in SetFolder;
		/// the root created by SetRoot must match it.
		/// </summary>
		private FileSystem shellOrS3;
		string currentDir;
        private bool firstTime = true;
		public S3Transfer.Forms.AmazonS3Transfer AST;
		private BaseFileSystem.IBaseFolderItems folderItems;
		private ArrayList arrFolderItems;
		/// <summary>
		/// Row cache keyed by virtual index; any change to arrFolderItems' order or content must
		/// clear it, or stale rows would be shown at the old indices.
		/// </summary>
		private SortedList arrCacheItems;
		/// <summary>
		/// Signalled when an S3 listing requested by SetListViewItems is ready; the tick polls it
		/// and then reads folderItems.
		/// </summary>
		private AutoResetEvent grabItemsAutoEvent = null;
		public AutoResetEvent GrabItemsAutoEvent 
		{
			get { return grabItemsAutoEvent; }
			set { grabItemsAutoEvent = value; }
		}
		public string CurrentDir 
		{
			get { return currentDir; }
			set { currentDir = value; }
		}
		public ArrayList ArrFolderItems
		{
			get { return arrFolderItems; }
			set { arrFolderItems = value; }
		}
        public bool DisableControl
        {
            get { return disableControl; }
            set { disableControl = value; }
        }
        /// <summary>
        /// Re-reads the display option for the S3/DB role, but leaves root unchanged; SetRoot has
        /// to be called afterwards to rebuild it.
        /// </summary>
        public void ShellOrS3()
        {
            shellOrS3 = Options.DBForDisplay ? FileSystem.DB : FileSystem.S3;
        }
		public BaseFileSystem.IBaseFolderItems FolderItems 
		{
			get { return folderItems; }
			set { folderItems = value; }
		}
        private long dirSize;
        private long dirItems;
        public long DirSize
        {
            get { return dirSize; }
            set { dirSize = value; }
        }
        public long DirItems
        {
            get { return dirItems; }
            set { dirItems = value; }
        }
		public enum FileSystem {Shell, S3, DB};
		private bool _enableParentFolderSelection = true;

		/// <summary>
		/// Counts instances across the process, so only the very first FileSystemListView ever
		/// created gets index 0, the S3/DB role.
		/// </summary>
		static int cnt = 0;
		int which;
		public FileSystemListView() 
		{
			InitializeComponent();

			// Index 0 writes paths to RemoteFolderTextBox and is stopped at root.RootName by
			// UpOne; every other index writes to LocalFolderTextBox.
			which = cnt++;
			if(which == 0)
			{
				shellOrS3 = Options.DBForDisplay ? FileSystem.DB : FileSystem.S3;
			}
			else
			{
				shellOrS3 = FileSystem.Shell;
			}
		
			_smallImageList = new SystemImageList(SystemImageListSize.SmallIcons);
			_largeImageList = new SystemImageList(SystemImageListSize.LargeIcons);
			
			RetrieveVirtualItem+= new RetrieveVirtualItemEventHandler(this.FileSystemListView_RetrieveVirtualItemHandler);
			this.DoubleClick += new EventHandler(this.FileSystemListView_DoubleClick);
			VirtualItemsSelectionRangeChanged += new ListViewVirtualItemsSelectionRangeChangedEventHandler(this.FileSystem_VirtualItemsSelectionRangeChanged);
			this.SelectedIndexChanged += new EventHandler(this.FileList_SelectedIndexChanged);
			// The timer joins the components container, which InitializeComponent must have
			// created first, so disposing components also disposes the timer. It starts ticking
			// immediately, before Initialize.
			timer1 = new System.Windows.Forms.Timer(components);
			timer1.Enabled = true;
			timer1.Interval = refreshSet;
            timer1.Tick += new EventHandler(FileListView_Tick);
            // Runs last because the root type depends on shellOrS3, chosen just above.
            SetRoot();
		}
        public void SetRoot()
        {
            switch (shellOrS3)
            {
                case FileSystem.Shell:
                    root = new ShellRoot();
                    break;
                case FileSystem.S3:
                    root = new AmazonFileSystem.S3Root();
                    break;
                case FileSystem.DB:
                    root = new DBFileSystem.DBRoot();
                    break;
            }
        }
		protected override void Dispose(bool disposing)
		{
			if( disposing ) 
			{
                if (components != null)
                    components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Runs on the UI thread every refreshSet milliseconds. It applies a deferred reselection,
		/// and for the S3 role drives the refresh countdown and finishes listings once the worker
		/// signals.
		/// </summary>
		private void FileListView_Tick(object sender,EventArgs e)
		{
            // keepItem is set in RetrieveVirtualItem when the row named in keep is built.
            // Selecting it here keeps the selection change out of the retrieval handler, and
            // nulling it in finally ensures it is applied at most once.
            if (keepItem != null)
            {
                try
                {
                    keepItem.Selected = true;
                }
                finally
                {
                    keepItem = null;
                }
            }
			// Shell and DB listings are completed synchronously, so only the S3 role with an
			// outstanding request (grabControl set, event created) goes on.
			if(this.shellOrS3 == FileSystem.Shell || this.shellOrS3 == FileSystem.DB || !grabControl || grabItemsAutoEvent == null)
			{
				return;
			}
            // CAN DELAY TO PREVENT MULTIPLE REFRESHES
            if (refreshCnt > 0)
            {
                // Counts ticks down from refreshSet after an S3 request. On reaching zero without
                // the event having fired, the view is reloaded and the countdown restarted. If
                // Ut.BatchRunning is set at that moment, the count stays at zero, so no further
                // timed reload happens and ticks only poll the event.
                if (--refreshCnt == 0)
                {
                    if(!Ut.BatchRunning)
                    {
                        disableControl = false;
                        RefreshView();
                        refreshCnt = refreshSet;
                    }
                    return;
                }
            }
			// Waits at most 10 ms, blocking the UI thread for that long on each tick while a
			// request is pending.
			if(grabItemsAutoEvent.WaitOne(10,false))
			{
                // Stopping the countdown and clearing grabControl means a later signal is ignored
                // until SetListViewItems issues a new request.
                refreshCnt = -1;
                refreshing = false;
				grabControl = false;
                VirtualListSize = 0;
                arrCacheItems.Clear();
				arrFolderItems = new ArrayList(folderItems.Count);
				// Same folders-then-files reorder as in SetListViewItems, but over the folderItems
				// present when the event fired.
				ArrayList files = new ArrayList();
                if (this.folderItems != null)
                {
                    foreach (BaseFileSystem.IBaseFolderItem bfi in folderItems)
                    {
                        if (bfi.IsFolder)
                        {
                            arrFolderItems.Add(bfi);
                        }
                        else
                        {
                            files.Add(bfi);
                        }
                    }
                    this.dirItems = folderItems.Count;
                    dirSize = 0;
                    foreach (BaseFileSystem.IBaseFolderItem bfi in files)
                    {
                        dirSize += bfi.Size;
                        arrFolderItems.Add(bfi);
                    }
                    VirtualListSize = folderItems.Count;
                }
				this.Invalidate();
				// The first completed listing calls AST.LockControls and AST.UpdateTest; later
				// ones only call LockControlsExceptFileListView with true.
				if(firstTime)
				{
					firstTime = false;
					Ut.GrabLocations();
					LockControls lc = new LockControls(AST.LockControls);
					ASTInvoke(lc, new object[] {true});
					UpdateTest ut = new UpdateTest(AST.UpdateTest);
					ASTInvoke(ut, new object[] { });
				}
				else
				{
					LockControlsExceptFileListView lc = new LockControlsExceptFileListView(AST.LockControlsExceptFileListView);
					ASTInvoke(lc, new object[] {true});
				}
			}
		}
		/// <summary>
		/// Navigation only happens for exactly one selected row that is a folder; the row index
		/// maps straight into arrFolderItems, since rows and list share the same order.
		/// </summary>
		private void FileSystemListView_DoubleClick(object sender,EventArgs e)
		{
			if(disableControl)
			{
				return;
			}
			if(this.SelectedIndices.Count == 0 || this.SelectedIndices.Count > 1)
			{
				return;
			}
			BaseFileSystem.IBaseFolderItem selItem = (BaseFileSystem.IBaseFolderItem)arrFolderItems[SelectedIndices[0]];
			if(selItem.IsFolder)
			{
				arrCacheItems.Clear();
				BaseFileSystem.IBaseFolder folder = selItem.GetFolder;
				SetListViewItems(folder);
				if(which == 0)
				{
					AST.RemoteFolderTextBox.Text = folder.Path;
				}
				else
				{
					AST.LocalFolderTextBox.Text = folder.Path;
				}
			}
			// Clears the remembered name so the newly opened folder does not reselect a row from
			// the previous one.
			keep = "";
		}
		/// <summary>
		/// Routes delegates through the owning form's Invoke, so AST must be assigned before any
		/// load or tick that uses it.
		/// </summary>
		public object ASTInvoke(Delegate method, params object[] args)
		{
			return AST.Invoke(method, args);
		}
		/// <summary>
		/// Goes to the folder held in _grandParentListViewItem, which AddParentItem set to the
		/// current folder's parent.
		/// </summary>
		public void UpOne()
		{
			if(disableControl)
			{
				return;
			}
            // Index 0 stops at its root name. Index 1 asks the Shell32 namespace and stops when
            // the current folder lacks a parent or grandparent. Other indices have no stop check.
            switch (which)
            {
                case 0:
                    if (CurrentDir == root.RootName)
                    {
                        return;
                    }
                    break;
                case 1:
                    Shell32.Shell thisShell = new Shell32.ShellClass();
                    Shell32.Folder thisFolder = thisShell.NameSpace(currentDir);
                    if (thisFolder.ParentFolder == null || thisFolder.ParentFolder.ParentFolder == null)
                    {
                        return;
                    }
                    break;
            }
			// Assumes AddParentItem has already run for the current folder; otherwise
			// _grandParentListViewItem is null.
			BaseFileSystem.IBaseFolderItem selItem = _grandParentListViewItem.FolderItem;
			if(selItem.IsFolder)
			{
				arrCacheItems.Clear();
				BaseFileSystem.IBaseFolder folder = selItem.GetFolder;
				SetListViewItems(folder);
				if(which == 0)
				{
					AST.RemoteFolderTextBox.Text = folder.Path;
				}
				else
				{
					AST.LocalFolderTextBox.Text = folder.Path;
				}
			}
			keep = "";
		}
        public void TestAddItem(BaseFileSystem.IBaseFolder folder,BaseFileSystem.IBaseFolderItems _items,System.Collections.Generic.List<int>sel)
        {
        }
        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method are only compiled into DEBUG
        /// builds.
        /// </summary>
        [Conditional("DEBUG")]
        public void TestAddItem1(BaseFileSystem.IBaseFolder folder, BaseFileSystem.IBaseFolderItems _items, System.Collections.Generic.List<int> sel)
        {
            // With no items and no selection it behaves like a normal navigation. Otherwise it
            // shows the given items directly without querying any backend, then selects the
            // indices in sel.
            if (_items == null && sel == null)
            {
                SetListViewItems(folder);
                if (which == 0)
                {
                    AST.RemoteFolderTextBox.Text = folder.Path;
                }
                else
                {
                    AST.LocalFolderTextBox.Text = folder.Path;
                }
                return;
            }
            if (disableControl)
            {
                return;
            }
            CurrentDir = folder.Path;
            if (which == 0)
            {
                AST.RemoteFolderTextBox.Text = folder.Path;
            }
            else
            {
                AST.LocalFolderTextBox.Text = folder.Path;
            }
            ArrayList files = new ArrayList();
            LockControlsExceptFileListView lc = new LockControlsExceptFileListView(AST.LockControlsExceptFileListView);
            ASTInvoke(lc, new object[] { false });
            VirtualListSize = 0;   // a virtual list holds no items to clear
            arrCacheItems.Clear();

            if (_enableParentFolderSelection)
            {
                AddParentItem(folder);
            }
            switch (shellOrS3)
            {
                case FileSystem.Shell:
                case FileSystem.S3:
                case FileSystem.DB:
                    bool done = false;
                    while (!done)
                    {
                        try
                        {
                            VirtualListSize = 0;
                            folderItems = _items;
                            arrCacheItems.Clear();

                            done = true;
                        }
                        catch (System.Exception ex)
                        {
                            System.Net.WebException wex = ex as System.Net.WebException;
                            if (wex != null)
                            {
                                LogHandleWebException(wex);
                            }

                            if (MessageBox.Show(ex.Message + "\n", "Repeat", MessageBoxButtons.OKCancel) != DialogResult.OK)
                                done = true;
                        }
                    }
                    arrFolderItems = new ArrayList(folderItems.Count);
                    foreach (BaseFileSystem.IBaseFolderItem bfi in folderItems)
                    {
                        if (bfi.IsFolder)
                        {
                            arrFolderItems.Add(bfi);
                        }
                        else
                        {
                            files.Add(bfi);
                        }
                    }
                    this.dirItems = folderItems.Count;
                    dirSize = 0;
                    foreach (BaseFileSystem.IBaseFolderItem bfi in files)
                    {
                        dirSize += bfi.Size;
                        arrFolderItems.Add(bfi);
                    }
                    VirtualListSize = folderItems.Count;
                    lc = new LockControlsExceptFileListView(AST.LockControlsExceptFileListView);
                    ASTInvoke(lc, new object[] { true });
                    // Selection happens after VirtualListSize is set, so each index must be below
                    // the item count.
                    foreach(int i in sel)
                    { 
                        this.SelectedIndices.Add(i);
                    }
                    this.Invalidate();
                    break;
            }
        }
		/// <summary>
		/// grabControl marks an outstanding S3 request. disableControl blocks navigation entirely.
		/// refreshCnt is -1 when no countdown is running.
		/// </summary>
		bool grabControl = false;
		bool disableControl = false;
        bool refreshing = false;
        int refreshCnt = -1;
		/// <summary>
		/// Central loader used by navigation, refresh and Initialize.
		/// AST.LockControlsExceptFileListView is called with false before loading and with true
		/// after the list is filled (for the S3 role, the tick makes that second call).
		/// </summary>
		private void SetListViewItems(BaseFileSystem.IBaseFolder folder)
		{
			if(disableControl)
			{
				return;
			}
			CurrentDir = folder.Path;
			ArrayList files = new ArrayList();
			LockControlsExceptFileListView lc = new LockControlsExceptFileListView(AST.LockControlsExceptFileListView);
			ASTInvoke(lc, new object[] {false});
			// The header follows the same option that ExplorerListViewItem uses to choose between
			// UTC and local modify dates.
			if(Options.TimeInUTC)
			{
				ColumnHeaderDateModified.Text =  "Date Modified UTC";
			}
			else
			{
				ColumnHeaderDateModified.Text = "Date Modified";
			}
			VirtualListSize = 0;   // a virtual list holds no items to clear
			arrCacheItems.Clear();
			keepItem = null;   // a kept item belongs to the list it was drawn in

			// Rebuilds the current-folder and parent row items before the listing, so UpOne and
			// RefreshView have targets.
			if(_enableParentFolderSelection)
			{
				AddParentItem(folder);
			}
			switch(shellOrS3)
			{
				case FileSystem.Shell:
				case FileSystem.DB:
					bool done = false;
					// Retries the listing for as long as the user answers OK. Web errors are also
					// passed to LogHandleWebException before asking.
					while(!done)
					{
						try
						{
							VirtualListSize = 0;
							folderItems = folder.Items();
							arrCacheItems.Clear();
					
							done = true;
						}
						catch(System.Exception ex)
						{
							System.Net.WebException wex = ex as System.Net.WebException;
							if(wex != null)
							{
								LogHandleWebException(wex);
							}

							if(MessageBox.Show(ex.Message + "\n", "Repeat", MessageBoxButtons.OKCancel) != DialogResult.OK)
							{
								folderItems = new ShellFolderItems(new ArrayList());   // not listed: the folder shows no items
								done = true;
							}
						}
					}
					// Folders come first, then files, each group keeping the backend's order. For
					// example, [a.txt 10, Docs, b.txt 5] becomes [Docs, a.txt, b.txt] with
					// dirItems 3 and dirSize 15, because only file sizes are summed.
					arrFolderItems = new ArrayList(folderItems.Count);
					foreach(BaseFileSystem.IBaseFolderItem  bfi in folderItems)
					{
						if(bfi.IsFolder)
						{
							arrFolderItems.Add(bfi);
						}
						else
						{
							files.Add(bfi);
						}
					}
					this.dirItems = folderItems.Count;
					dirSize = 0;
					foreach(BaseFileSystem.IBaseFolderItem bfi in files)
					{
						dirSize += bfi.Size;
						arrFolderItems.Add(bfi);
					}
					// Set only after arrFolderItems is complete, so retrieval never asks for an
					// index beyond the list.
					VirtualListSize = folderItems.Count;
					lc = new LockControlsExceptFileListView(AST.LockControlsExceptFileListView);
					ASTInvoke(lc, new object[] {true});
					this.Invalidate();
					break;
				// No listing happens here: the view stays empty (size 0) until the tick sees the
				// event and fills it from folderItems.
				case FileSystem.S3:
					if(grabItemsAutoEvent == null)
					{
						grabItemsAutoEvent = new AutoResetEvent(false);
					}
					// Reset drops any signal left over from an earlier request, so an old result
					// is not taken for this one.
					grabItemsAutoEvent.Reset();
					grabControl = true;
					// The request path always ends in "/", so "bucket/photos" is sent as
					// "bucket/photos/".
					string path = folder.Path;
					if(!folder.Path.EndsWith(@"/"))
					{
						path += @"/";
					}
                    refreshCnt = FileSystemListView.refreshSet;
					ThreadMessagesSpace.Order ord = new ThreadMessagesSpace.OrdGrabItems(path);
					List<ThreadMessagesSpace.Order> l = new List<ThreadMessagesSpace.Order>();
					l.Add(ord);
					// The worksheet carries the event so the worker side can signal completion
					// back to this view.
					ThreadMessagesSpace.WorkSheet ws = new WorkSheet(Operations.OpGrabItems,l);
					ws.are = grabItemsAutoEvent;
					CentralCommMsg ccm = new CentralCommMsg(CMType.WorkSheetEditted,ws);
					ccm.status = true;
					ThreadCentral.QueueMC.Produce(ccm);
					break;
			}
		}
		/// <summary>
		/// Called by the list view for each row it needs. A non-generic SortedList returns null for
		/// a missing key, so a first request for an index builds the row and stores it.
		/// </summary>
		private void FileSystemListView_RetrieveVirtualItemHandler(object sender, RetrieveVirtualItemEventArgs e) 
		{
			 
			if(arrCacheItems[e.ItemIndex] != null) 
			{
				e.Item = (ListViewItem)arrCacheItems[e.ItemIndex];
			} 
			else
			{
				if(e.ItemIndex < arrFolderItems.Count)
				{
					e.Item = CreateListViewItem((BaseFileSystem.IBaseFolderItem)arrFolderItems[e.ItemIndex]);
					arrCacheItems[e.ItemIndex] = e.Item;
                    // When the rebuilt row has the name remembered by RefreshView, it is handed to
                    // the tick for reselection. This only happens once the row is actually
                    // requested, i.e. drawn.
                    if (!string.IsNullOrEmpty(keep) && e.Item.Text == keep)
                    {
                        keep = "";
                        keepItem = e.Item;
                    }
				}
			}
		}
		/// <summary>
		/// Reuses dirItems and dirSize: after any selection change they hold the selected count and
		/// the summed sizes of the selected items, not the folder totals.
		/// </summary>
		private void FileList_SelectedIndexChanged(object sender, EventArgs e)
		{
			FileSystemListView list = (FileSystemListView)sender;
			dirItems = list.SelectedIndices.Count;
			dirSize = 0;
			if(dirItems > 0)
			{
				foreach(BaseFileSystem.IBaseFolderItem bfi in list.MySelectedItems)
				{
					dirSize += bfi.Size;
				}
			}
		}
		/// <summary>
		/// In virtual mode a range selection raises this event, so it is forwarded to the same
		/// recount.
		/// </summary>
		private void FileSystem_VirtualItemsSelectionRangeChanged(object sender, System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventArgs e)
		{
			this.FileList_SelectedIndexChanged(sender, e);
		}
		/// <summary>
		/// The row class depends on two flags: folders that are not file-system folders become
		/// special folders, other folders become plain folders, everything else becomes a file.
		/// </summary>
		private ExplorerListViewItem CreateListViewItem(BaseFileSystem.IBaseFolderItem folderItem)
		{
			ExplorerListViewItem item;
			if(folderItem.IsFolder && !folderItem.IsFileSystem) 
			{
				item = new SpecialFolderListViewItem(folderItem);
			}
			else if(folderItem.IsFolder) 
			{
				item = new FolderListViewItem(folderItem);
			}
			else 
			{
				item = new FileListViewItem(folderItem);
			}

			// Icons are looked up by file name for files, e.g. "C:\docs\a.txt" gives
			// IconIndex("a.txt", false). Folders use an empty name with true, and paths starting
			// with "::" use the whole path with true.
			string fname;
			string s = "";
			if(folderItem.IsFolder)
			{
				fname = "";
			}
			else
			{
				fname = System.IO.Path.GetFileName(folderItem.Path);
			}
			// Paths of two characters or fewer leave s empty, so they never match "::".
			if(folderItem.Path.Length > 2)
			{
				s = folderItem.Path.Substring(0,2);
			}
			if(fname == "" || s == "::")
			{
                if (s == "::") fname = folderItem.Path;
				item.ImageIndex = _smallImageList.IconIndex(fname, true);
			}
			else
			{
				item.ImageIndex = _smallImageList.IconIndex(fname, false);
			}
			return item;
		}
		/// <summary>
		/// Despite the field names, _parentListViewItem ends up as the item of the folder being
		/// shown and _grandParentListViewItem as the item of its parent. Nothing changes for a
		/// folder without a parent.
		/// </summary>
		private void AddParentItem(BaseFileSystem.IBaseFolder folder)
		{
            if (folder.ParentFolder != null)
            {
                if (folder.ParentFolder.ParentFolder != null)
                {
                    _parentListViewItem = CreateListViewItem(folder.FolderItem);
                    _grandParentListViewItem = CreateListViewItem(folder.ParentFolder.FolderItem);
                }
                else
                {
                    // When the parent is the top level, the pair is taken from the root folder
                    // built by SetFolder instead.
                    BaseFileSystem.IBaseFolder newFolder;
		            SetFolder(out newFolder,root);

                    _parentListViewItem = CreateListViewItem(newFolder.FolderItem);
                    _grandParentListViewItem = CreateListViewItem(newFolder.ParentFolder.FolderItem);
                }
            }
		}
		/// <summary>
		/// Same classification and icon choice as CreateListViewItem, but it appends straight to
		/// Items and sets the icon on the last row.
		/// </summary>
		public void AddItem(BaseFileSystem.IBaseFolderItem folderItem)
		{
			if(folderItem.IsFolder && !folderItem.IsFileSystem) 
			{
				Items.Add(new SpecialFolderListViewItem(folderItem));
			}
			else if(folderItem.IsFolder) 
			{
				Items.Add(new FolderListViewItem(folderItem));
			}
			else 
			{
				Items.Add(new FileListViewItem(folderItem));
			}
			string fname;
			string s = "";
			if(folderItem.IsFolder)
			{
				fname = "";
			}
			else
			{
				fname = System.IO.Path.GetFileName(folderItem.Path);
			}
			if(folderItem.Path.Length > 2)
			{
				s = folderItem.Path.Substring(0,2);
			}
			if(fname == "" || s == "::") 
			{
                if (s == "::") fname = folderItem.Path;
				Items[Items.Count-1].ImageIndex = _smallImageList.IconIndex(fname, true);
			}
			else 
			{
				Items[Items.Count-1].ImageIndex = _smallImageList.IconIndex(fname, false);
			}
		}
		/// <summary>
		/// The current folder's item as set by Initialize or AddParentItem; RefreshView reloads
		/// from it.
		/// </summary>
		public ExplorerListViewItem ParentItem 
		{
			get
			{
				return _parentListViewItem;
			}
		}
		/// <summary>
		/// Requires _parentListViewItem to be set; before that this throws.
		/// </summary>
		public BaseFileSystem.IBaseFolderItem ParentFolderItem
		{
			get
			{
				return _parentListViewItem.ShellFolderItem;
			}
		}
        /// <summary>
        /// The three image-list properties are hidden from the designer and editor; the system
        /// lists are attached in Initialize through SystemImageListHelper.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.ComponentModel.Browsable(false)]
		public new System.Windows.Forms.ImageList SmallImageList 
		{
			get
			{
				return base.SmallImageList;
			}
			set
			{
				base.SmallImageList = value;
			}
		}
		[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new System.Windows.Forms.ImageList LargeImageList 
		{
			get
			{
				return base.LargeImageList;
			}
			set
			{
				base.LargeImageList = value;
			}
		}
		[System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new System.Windows.Forms.ImageList StateImageList 
		{
			get
			{
				return base.StateImageList;
			}
			set
			{
				base.StateImageList = value;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public int SelectedFileCount
		{
			get
			{
				return SelectedFileItems.Length;
			}
		}
		/// <summary>
		/// Builds an exactly sized array in two passes over the selection, first counting files and
		/// then copying them. In virtual mode Items[index] goes through RetrieveVirtualItem.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public FileListViewItem[] SelectedFileItems
		{
			get
			{
				FileListViewItem[] items;
				if(SelectedIndices.Count == 0) 
				{
					items = new FileListViewItem[0];
				} 
				else 
				{
					int cnt = 0;
					foreach(int index in SelectedIndices) 
					{
						ExplorerListViewItem item = (ExplorerListViewItem)Items[index];
						if (item.ShellItemType == ShellItemType.File)
						{
							cnt++;
						}
					}
					items = new FileListViewItem[cnt];
					int i=0;
					foreach(int index in SelectedIndices) 
					{
						ExplorerListViewItem item = (ExplorerListViewItem)Items[index];
						if (item.ShellItemType == ShellItemType.File)
						{
							items[i] = (FileListViewItem)item;
							i++;
						}
					}
				}
				return items;
			}
		}
		/// <summary>
		/// When false, SetListViewItems skips AddParentItem, leaving the current and parent items
		/// as they were.
		/// </summary>
		[System.ComponentModel.Category("Behavior")]
		public bool AllowParentFolderSelection 
		{
			get
			{
				return _enableParentFolderSelection;
			}
			set
			{
				_enableParentFolderSelection = value;
			}
		}
		/// <summary>
		/// Must be called once before any navigation. It attaches the system image lists, opens the
		/// root folder and creates the row cache that every load clears.
		/// </summary>
		public void Initialize()
		{
			SystemImageListHelper.SetListViewImageList(this, _largeImageList, false);
			SystemImageListHelper.SetListViewImageList(this, _smallImageList, false);
			BaseFileSystem.IBaseFolder folder;
			// The root folder's own item is found by listing its parent and matching Name against
			// the folder's Title; on cancel the list is empty and no item is found here.
			SetFolder(out folder, root);
			BaseFileSystem.IBaseFolderItems parentItems = null;
			bool done1 = false;
			while(!done1)
			{
				try
				{
					parentItems = folder.ParentFolder.Items();
					done1 = true;
				}
				catch(System.Exception ex)
				{
					System.Net.WebException wex = ex as System.Net.WebException;
					if(wex != null)
					{
						LogHandleWebException(wex);
					}

					if(MessageBox.Show(ex.Message + "\n", "Repeat", MessageBoxButtons.OKCancel) != DialogResult.OK)
					{
						parentItems = new ShellFolderItems(new ArrayList());   // not listed: no parent item is found
						done1 = true;
					}
				}
			}
			arrCacheItems = new SortedList();
			foreach(BaseFileSystem.IBaseFolderItem tmp in parentItems)
			{
				if(tmp.Name == folder.Title)
				{
					_parentListViewItem = new FolderListViewItem(tmp);
					break;
				}
			}
			SetListViewItems(folder);
		}

        string keep = "";
        ListViewItem keepItem = null;
		/// <summary>
		/// Reloads the current folder, first remembering the name of a single selected row so it
		/// can be reselected once drawn. Nothing happens until a current-folder item exists.
		/// </summary>
		public void RefreshView()
		{
            keep = "";
			if(_parentListViewItem != null)
			{
                BaseFileSystem.IBaseFolderItem selectedItem;
                // The catch swallows any failure to read the selected entry, so the refresh still
                // proceeds without a remembered name.
                if(SelectedIndices.Count == 1)
                {
                    try
                    {
                        selectedItem = (BaseFileSystem.IBaseFolderItem)arrFolderItems[SelectedIndices[0]];
                        keep = selectedItem.Name;
                    }
                    catch
                    {
                    }
                }
                refreshing = true;
				BaseFileSystem.IBaseFolderItem item = _parentListViewItem.ShellFolderItem;
				BaseFileSystem.IBaseFolder newFolder = item.GetFolder;
				SetListViewItems(newFolder);
			}
		}
		/// <summary>
		/// The folder type comes from the argument and unknown values fall back to a shell folder,
		/// while SetListViewItems still loads according to this view's shellOrS3.
		/// </summary>
		public void NewFolderView(string path,FileSystem fileSystem)
		{
			BaseFileSystem.IBaseFolder newFolder;
			switch(fileSystem)
			{
				case FileSystem.Shell:
				default:
					newFolder = new Shell32FileSystem.ShellFolder(path);
					break;
				case FileSystem.S3:
					newFolder = new AmazonFileSystem.S3Folder(path);
					break;
                case FileSystem.DB:
                    newFolder = new DBFileSystem.DBFolder(path);
                    break;                    
			}
			SetListViewItems(newFolder);
		}
        private System.Windows.Forms.Timer timer1;
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// 
			// FileSystemListView
			// 
		}

		/// <summary>
		/// A null root gives a null folder. The shell role builds from RootObject, while S3 and DB
		/// build from RootName.
		/// </summary>
		public void SetFolder(out BaseFileSystem.IBaseFolder folder, object vdir)
		{
            if (vdir == null)
            {
                folder = null;
                return;
            }
			switch(shellOrS3)
			{
				case FileSystem.Shell:
				default:
					folder = new Shell32FileSystem.ShellFolder(((BaseFileSystem.IBaseRoot)vdir).RootObject);
					break;
				case FileSystem.S3:
					folder = new AmazonFileSystem.S3Folder(((BaseFileSystem.IBaseRoot)vdir).RootName);
					break;
                case FileSystem.DB:
                    folder = new DBFileSystem.DBFolder(((BaseFileSystem.IBaseRoot)vdir).RootName);
                    break;
			}
		}
        /// <summary>
        /// Shrinks the virtual list to zero while sorting so no row is requested mid-sort, then
        /// restores the size. The cache is cleared because cached rows are keyed by their old
        /// positions.
        /// </summary>
        public void DoSort(FolderItemComparer comparer)
        {
			Ut.WaitCurse(true);
			int i=VirtualListSize;
			VirtualListSize = 0;
            
            arrFolderItems.Sort(comparer);
			VirtualListSize = i;
			arrCacheItems.Clear();
			Ut.WaitCurse(false);
			this.Invalidate();
        }
		public BaseFileSystem.IBaseFolderItem GetSelectedItem()
		{
			if(SelectedIndices.Count == 0)
			{
				return null;
			}
			return (BaseFileSystem.IBaseFolderItem)MySelectedItems[0];
		}
        public ArrayList MySelectedItems
        {
            get
            {
                ArrayList retItems = new ArrayList(SelectedIndices.Count);
                if (SelectedIndices.Count == 0)
                {
                    return retItems;
                }
                else
                {
                    for (int i = 0; i < SelectedIndices.Count; i++)
                    {
                        retItems.Add(this.arrFolderItems[SelectedIndices[i]]);
                    }
                }
                return retItems;
            }
        }
	}
	/// <summary>
	/// Compares folder items by the chosen column: 0 and 2 by name, 1 by size, 3 by modify date;
	/// any other column compares equal.
	/// </summary>
	public class FolderItemComparer : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;
        public FolderItemComparer()
        {
            ColumnToSort = 0;
            OrderOfSort = SortOrder.None;
            ObjectCompare = new CaseInsensitiveComparer();
        }
        public int Compare(Object x, Object y)
        {
            int compareResult = 0;
            BaseFileSystem.IBaseFolderItem listviewX, listviewY;
            listviewX = (BaseFileSystem.IBaseFolderItem)x;
            listviewY = (BaseFileSystem.IBaseFolderItem)y;

            switch(this.ColumnToSort)
            {
                case 0:
				case 2:
                    compareResult = CompareString(listviewX, listviewY);
                    break;
                case 1:
                    compareResult = CompareLong(listviewX, listviewY);
                    break;
				case 3:
                    compareResult = CompareDateTime(listviewX, listviewY);
                    break;
            }

            // Ascending returns the column result, Descending its negation, and None makes every
            // pair equal.
            if (OrderOfSort == SortOrder.Ascending)
            {
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                return (-compareResult);
            }
            else
            {
                return 0;
            }
        }

		/// <summary>
		/// A modify date that throws on reading is replaced by Ut.MyMinValue() for that side.
		/// </summary>
		public int CompareDateTime(BaseFileSystem.IBaseFolderItem listviewX, BaseFileSystem.IBaseFolderItem listviewY)
		{
			DateTime d1;
			DateTime d2;
			try
			{
				d1 = listviewX.ModifyDate;
			}
			catch(System.Exception)
			{
				d1 = Ut.MyMinValue();
			}
			try
			{
				d2 = listviewY.ModifyDate;
			}
			catch(System.Exception)
			{
				d2 = Ut.MyMinValue();
			}
			return DateTime.Compare(d1, d2);
		}
		/// <summary>
		/// Folders sort before files in ascending order and two folders compare by name; two files
		/// compare by size, e.g. 5 against 10 gives -1.
		/// </summary>
		public int CompareLong(BaseFileSystem.IBaseFolderItem bf1, BaseFileSystem.IBaseFolderItem bf2)
		{
			if(bf1.IsFolder && bf2.IsFolder)
			{
				return CompareString(bf1,bf2);
			}
			else if(bf1.IsFolder)
			{
				return -1;
			}
			else if(bf2.IsFolder)
			{
				return 1;
			}
			long l1 = bf1.Size;
			long l2 = bf2.Size;

			return (l1 == l2) ? 0 : ((l1 > l2) ? 1 : -1);
		}

		/// <summary>
		/// Names compare case-insensitively through CaseInsensitiveComparer.
		/// </summary>
		public int CompareString(BaseFileSystem.IBaseFolderItem listviewX, BaseFileSystem.IBaseFolderItem listviewY)
        {
            return ObjectCompare.Compare(listviewX.Name, listviewY.Name);
        }


        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }

	}
	/// <summary>
	/// Row base class holding the backend item and its kind; ShellFolderItem and FolderItem return
	/// the same object.
	/// </summary>
	public abstract class ExplorerListViewItem : BaseExplorerListViewItem
	{
		private ShellItemType _itemType;
		private BaseFileSystem.IBaseFolderItem _folderItem;
		/// <summary>
		/// Name, type and date go to the base constructor. The sub-item texts are then filled in
		/// here according to the item kind.
		/// </summary>
		protected internal ExplorerListViewItem(BaseFileSystem.IBaseFolderItem folderItem) : base(folderItem.Name, folderItem.Type, Options.TimeInUTC ? folderItem.ModifyDateUtc : folderItem.ModifyDate)
		{
			_folderItem = folderItem;
			SubItemModifiedDate = "";
            // In flat mode the name column shows the full path instead of the name.
            if (Options.FlatOperation)
            {
                SubItemName = folderItem.Path;
            }
            else
            {
                SubItemName = folderItem.Name;
            }
			SubItemTypeName = folderItem.Type;
			DateTime modifyDateTime = Options.TimeInUTC ? folderItem.ModifyDateUtc : folderItem.ModifyDate;
			if (folderItem.IsFolder && !folderItem.IsFileSystem) 
			{
				_itemType = ShellItemType.SpecialFolder;
			}
			else if (folderItem.IsFolder && folderItem.IsFileSystem) 
			{
				// A date whose year is 1899 leaves the date column empty; special folders never
				// get a date and only files get a size.
				if(modifyDateTime.Year != 1899)
				{
					SubItemModifiedDate = String.Format("{0} {1}",
						modifyDateTime.ToShortDateString(), 
						modifyDateTime.ToLongTimeString());
				}
				_itemType = ShellItemType.FileSystemFolder;
			}
			else 
			{
				SubItemSize = Ut.PrintSize(folderItem.Size);
				if(modifyDateTime.Year != 1899)
				{
					SubItemModifiedDate = String.Format("{0} {1}",
						modifyDateTime.ToShortDateString(), 
						modifyDateTime.ToLongTimeString());
				}
				_itemType = ShellItemType.File;
			}
		}
		public ShellItemType ShellItemType
		{
			get
			{
				return _itemType;
			}
		}
		public BaseFileSystem.IBaseFolderItem ShellFolderItem
		{
			get
			{
				return _folderItem;
			}
		}
		public BaseFileSystem.IBaseFolderItem FolderItem
		{
			get
			{
				return _folderItem;
			}
		}
	}
	public class FolderListViewItem : ExplorerListViewItem
	{
		protected internal FolderListViewItem(BaseFileSystem.IBaseFolderItem folderItem) : base(folderItem)
		{
		}
		/// <summary>
		/// Builds a new DirectoryInfo from the path on every read.
		/// </summary>
		public System.IO.DirectoryInfo DirectoryInfo
		{
			get
			{
				return new System.IO.DirectoryInfo(this.ShellFolderItem.Path);
			}
		}
	}
	/// <summary>
	/// Row for folders that are not file-system folders; InternalPath and InternalName pass the
	/// backend item's values through.
	/// </summary>
	public class SpecialFolderListViewItem : ExplorerListViewItem
	{
		protected internal SpecialFolderListViewItem(BaseFileSystem.IBaseFolderItem folderItem) : base(folderItem)
		{
		}
		public string InternalPath
		{
			get { return ShellFolderItem.Path; }
		}
		public string InternalName
		{
			get { return ShellFolderItem.Name; }
		}
	}
}
