/*
 * A dialog listing buckets so the user can edit their Sissle flag, owning application and database
 * status. Edits go into a copy held in copyBucketInfo, while Util.Ut.BucketInfo keeps the
 * originals. Each side button applies a value to the selected rows and then steps to the next
 * value, showing it in its own text so the next click applies what the button shows. After every
 * change fillLV rebuilds the list from the copy and compares each field with the original.
 * Differing cells get asterisks and a pink background.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using AmazonFileSystem;

namespace S3Transfer.Forms {
	public class DlgDBMaintainence : Form {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Status the next faultyBtn click applies; it starts at DBUninitialised to match the
        /// button's initial text.
        /// </summary>
        private  int dbStatus = DBBucketClass.DBUninitialised;
		public DlgDBMaintainence() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public ListView ChoiceBox{
			get {	return dbListView;	}
		}
		private void OK_Click( object sender, EventArgs e ) {
			DialogResult = DialogResult.OK;
		}

		private void Cancel_Click( object sender, EventArgs e ) {
			DialogResult = DialogResult.Cancel;
		}
        private bool sissleState = true;
        private void sissleBtn_Click(object sender, EventArgs e)    {
            if (dbListView.SelectedItems.Count == 0)
                return;
            // The button text names the value to apply: Sissle sets the flag true, anything else
            // sets it false, and the text then flips to the other value.
            sissleState = sissleBtn.Text == "Sissle";
            foreach(ListViewItem lvi in dbListView.SelectedItems) {
                String key = lvi.SubItems[0].Text;
                // The first row stands for every bucket and has no entry in copyBucketInfo, so
                // looking it up would throw.
                if(key == allBuckets)
                    continue;
                BucketClass bck = copyBucketInfo[key];
                bck.SissleBucket = sissleState;
            }
            sissleBtn.Text = !sissleState ? "Sissle" : "Non Sissle";
            fillLV();
        }
        private void nonSissleBtn_Click(object sender, EventArgs e) {
            if (dbListView.SelectedItems.Count == 0)
                return;
            // The application the button shows is applied to the selected rows. The field then
            // moves to the next enum value, wrapping from JungleDisk back to UnknownApplication.
            // Choosing an application also clears the Sissle flag.
            BucketApplication hold = bucketApplication;
            bucketApplication = bucketApplication != BucketApplication.JungleDisk ? ++bucketApplication : BucketApplication.UnknownApplication;
            foreach (ListViewItem lvi in dbListView.SelectedItems) {
                String key = lvi.SubItems[0].Text;
                if (key == allBuckets)
                    continue;
                BucketClass bck = copyBucketInfo[key];
                bck.SissleBucket = false;
                bck.BucketApplication = hold;
            }
            nonSissleBtn.Text = BucketApplicationPersist.BucketApplicationToString(bucketApplication);
            fillLV();
        }
        private void faultyBtn_Click(object sender, EventArgs e) {
            if (dbListView.SelectedItems.Count == 0)
                return;
            foreach (ListViewItem lvi in dbListView.SelectedItems) {
                String key = lvi.SubItems[0].Text;
                if (key == allBuckets)
                    continue;
                BucketClass bck = copyBucketInfo[key];
                // DBRestore is never stored as a status: it copies each bucket's original status
                // back from Util.Ut.BucketInfo, undoing edits.
                if( dbStatus != DBBucketClass.DBRestore )
                	bck.DBStatus = dbStatus;
                else {
                	BucketClass bckOrig = Util.Ut.BucketInfo[key];
                	bck.DBStatus = bckOrig.DBStatus;
                }                	
            }
            // Steps through the status values one integer at a time and wraps after DBRestore back
            // to DBUninitialised.
            dbStatus++;
            if (dbStatus > DBBucketClass.DBRestore)
                dbStatus = DBBucketClass.DBUninitialised;
            faultyBtn.Text = DBBucketClass.DBStatusString(dbStatus);
            fillLV();
        }
        private void DBMaintainence_Load(object sender, EventArgs e) {
            fillLV();
        }

        static public String allBuckets = "all of your buckets";

        /// <summary>
        /// Static, so the list set through CopyBucketInfo is shared by every instance of this
        /// dialog. Every key must also exist in Util.Ut.BucketInfo, since fillLV and the restore
        /// step index it directly.
        /// </summary>
        static SortedList<String, BucketClass> copyBucketInfo = new SortedList<String, BucketClass>();
        public SortedList<String, BucketClass> CopyBucketInfo {
        	set { copyBucketInfo = value; }
        	get { return copyBucketInfo; }
        }
        /// <summary>
        /// Selected indices are saved before the clear and reapplied after the rebuild. Rows come
        /// out behind the all row in the SortedList's key order, so an index points to the same
        /// bucket as before; the empty catch drops any index past the end.
        /// </summary>
        private void fillLV()       {
            List<int> indices = new List<int>();
            foreach( int index in dbListView.SelectedIndices)
                indices.Add( index );
            dbListView.Items.Clear();
            {
                ListViewItem lvi = new ListViewItem( allBuckets, 0 );
                lvi.SubItems.Add( "----------" );
                lvi.SubItems.Add( "----------" );
                lvi.SubItems.Add( "----------" );
                lvi.SubItems.Add( "----------" );
                dbListView.Items.Add( lvi );
            }
            foreach (String bucketName in copyBucketInfo.Keys) {
                BucketClass bck = copyBucketInfo[bucketName];
                BucketClass origbck = Util.Ut.BucketInfo[bucketName];
                AddAllColumns( bucketName, bck, origbck);
            }
            dbListView.Focus();
            try {
				foreach( int index in indices )
					dbListView.Items[index].Selected = true;
			}
			catch {}
       }
        public void EnableSissleBtn( bool enable ) {
            sissleBtn.Enabled = enable;
        }
        public void EnableNonSissleBtn(bool enable) {
            nonSissleBtn.Enabled = enable;
        }
        public void EnableFaultyBtn(bool enable) {
            faultyBtn.Enabled = enable;
        }
        public void EnableLocationBtn(bool enable) {
        }
        /// <summary>
        /// Passing true only turns the location button off and returns. Passing false disables
        /// every edit button, hides the circular label and retitles the form.
        /// </summary>
        public void EnableButtons( bool enable ) {
        	if( enable ) {
        		EnableLocationBtn( false );
        		return;
        	}
        	EnableFaultyBtn( enable );
        	EnableLocationBtn( enable );
            EnableNonSissleBtn(enable);
            EnableSissleBtn( enable );
            CircularLabel.Visible =  enable;
            Text = "Create Data Base of Buckets";
        }

        private void dbListView_SelectedIndexChanged(object sender, EventArgs e) {

        }
        /// <summary>
        /// Unchanged values show plain, and changed ones are wrapped, so a changed Sissle value
        /// reads ** Sissle **.
        /// </summary>
        private String NewValue( String s, bool unchanged ) {            return unchanged? s: "** " + s + " **";
        }
        public ListViewItem AddAllColumns( String bucketName, BucketClass bck, BucketClass origbck ) {
        	ListViewItem lvi = new ListViewItem( bucketName, 0 );
        	// Needed for the pink BackColor set on single subitems to show; otherwise the item's
        	// own style covers them.
        	lvi.UseItemStyleForSubItems = false;
        	Boolean unchanged = origbck.SissleBucket == bck.SissleBucket;
			lvi.SubItems.Add( NewValue( bck.SissleBucket ? "Sissle" : "Non Sissle", unchanged ) );
			if( !unchanged )
				lvi.SubItems[1].BackColor = System.Drawing.Color.Pink;
        	unchanged = origbck.BucketApplication == bck.BucketApplication;
			// A Sissle bucket shows a blank application, but the cell is still marked if the
			// application differs from the original.
			if( bck.SissleBucket ) {
				lvi.SubItems.Add( NewValue( " ", unchanged ) );
			} else {
				lvi.SubItems.Add( NewValue( BucketApplicationPersist.BucketApplicationToString( bck.BucketApplication ), unchanged ) );
			}
			if( !unchanged )
				lvi.SubItems[2].BackColor = System.Drawing.Color.Pink;
			unchanged = origbck.DBStatus == bck.DBStatus;
        	// The status text table is offset by one from the status value, so status 1 reads
        	// entry 0.
        	lvi.SubItems.Add( NewValue( DBBucketClass.StringDBStatus[bck.DBStatus - 1], unchanged) );
			if( !unchanged )
				lvi.SubItems[3].BackColor = System.Drawing.Color.Pink;
			unchanged = origbck.LocationName == bck.LocationName;
        	lvi.SubItems.Add( NewValue( bck.LocationName, unchanged ) );
			if( !unchanged )
				lvi.SubItems[4].BackColor = System.Drawing.Color.Pink;
        	lvi.Name = bucketName;
        	lvi.Checked = true;
        	return dbListView.Items.Add( lvi );
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// The initial button texts, Sissle and DBUninitialised, match the starting values the
		/// click handlers expect.
		/// </summary>
		private void InitializeComponent() {
            OK = new Button();
            Cancel = new Button();
            sissleBtn = new Button();
            nonSissleBtn = new Button();
            faultyBtn = new Button();
            label3 = new Label();
            CircularLabel = new Label();
            dbListView = new ListView();
            Choice = new ColumnHeader();
            Sissle = new ColumnHeader();
            Application = new ColumnHeader();
            Status = new ColumnHeader();
            Locations = new ColumnHeader();
            SuspendLayout();
            // 
            // OK
            // 
            OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            OK.Location = new System.Drawing.Point(204, 536);
            OK.Name = "OK";
            OK.Size = new System.Drawing.Size(75, 23);
            OK.TabIndex = 2;
            OK.Text = "OK";
            OK.UseVisualStyleBackColor = true;
            OK.Click += OK_Click;
            // 
            // Cancel
            // 
            Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Cancel.Location = new System.Drawing.Point(333, 536);
            Cancel.Name = "Cancel";
            Cancel.Size = new System.Drawing.Size(75, 23);
            Cancel.TabIndex = 3;
            Cancel.Text = "Cancel";
            Cancel.UseVisualStyleBackColor = true;
            Cancel.Click += Cancel_Click;
            // 
            // sissleBtn
            // 
            sissleBtn.Anchor = AnchorStyles.Right;
            sissleBtn.Location = new System.Drawing.Point(553, 173);
            sissleBtn.Name = "sissleBtn";
            sissleBtn.Size = new System.Drawing.Size(85, 23);
            sissleBtn.TabIndex = 6;
            sissleBtn.Text = "Sissle";
            sissleBtn.UseVisualStyleBackColor = true;
            sissleBtn.Click += sissleBtn_Click;
            // 
            // nonSissleBtn
            // 
            nonSissleBtn.Anchor = AnchorStyles.Right;
            nonSissleBtn.Location = new System.Drawing.Point(553, 275);
            nonSissleBtn.Name = "nonSissleBtn";
            nonSissleBtn.Size = new System.Drawing.Size(85, 23);
            nonSissleBtn.TabIndex = 7;
            nonSissleBtn.Text = "Unknown";
            nonSissleBtn.UseVisualStyleBackColor = true;
            nonSissleBtn.Click += nonSissleBtn_Click;
            // 
            // faultyBtn
            // 
            faultyBtn.Anchor = AnchorStyles.Right;
            faultyBtn.Location = new System.Drawing.Point(553, 316);
            faultyBtn.Name = "faultyBtn";
            faultyBtn.Size = new System.Drawing.Size(85, 23);
            faultyBtn.TabIndex = 9;
            faultyBtn.Text = "DBUninitialised";
            faultyBtn.UseVisualStyleBackColor = true;
            faultyBtn.Click += faultyBtn_Click;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Bottom;
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(25, 569);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(451, 13);
            label3.TabIndex = 12;
            label3.Text = "To see all buckets ensure S3 Display Mode is selected. Top right corner of main Sissle screen.";
            // 
            // CircularLabel
            // 
            CircularLabel.Anchor = AnchorStyles.Right;
            CircularLabel.AutoSize = true;
            CircularLabel.Location = new System.Drawing.Point(553, 252);
            CircularLabel.Name = "CircularLabel";
            CircularLabel.Size = new System.Drawing.Size(81, 13);
            CircularLabel.TabIndex = 15;
            CircularLabel.Text = "Circular Buttons";
            // 
            // dbListView
            // 
            dbListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dbListView.Columns.AddRange(new ColumnHeader[] {
            Choice,
            Sissle,
            Application,
            Status,
            Locations});
            dbListView.FullRowSelect = true;
            dbListView.GridLines = true;
            dbListView.Location = new System.Drawing.Point(4, 11);
            dbListView.Name = "dbListView";
            dbListView.Size = new System.Drawing.Size(545, 518);
            dbListView.TabIndex = 19;
            dbListView.UseCompatibleStateImageBehavior = false;
            dbListView.View = View.Details;
            dbListView.SelectedIndexChanged += dbListView_SelectedIndexChanged;
            // 
            // Choice
            // 
            Choice.Text = "Buckets";
            Choice.Width = 120;
            // 
            // Sissle
            // 
            Sissle.Text = "Sissle";
            Sissle.Width = 120;
            // 
            // Application
            // 
            Application.Text = "Application Owner";
            Application.Width = 120;
            // 
            // Status
            // 
            Status.Text = "Status";
            Status.Width = 120;
            // 
            // Locations
            // 
            Locations.Text = "Loc.";
            Locations.Width = 53;
            // 
            // DlgDBMaintainence
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(648, 588);
            Controls.Add(dbListView);
            Controls.Add(CircularLabel);
            Controls.Add(label3);
            Controls.Add(faultyBtn);
            Controls.Add(nonSissleBtn);
            Controls.Add(sissleBtn);
            Controls.Add(Cancel);
            Controls.Add(OK);
            Name = "DlgDBMaintainence";
            Text = "Data Base Maintenance";
            Load += DBMaintainence_Load;
            ResumeLayout(false);
            PerformLayout();

        }

		#endregion
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button sissleBtn;
        private System.Windows.Forms.Button nonSissleBtn;
		private System.Windows.Forms.Button faultyBtn;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label CircularLabel;
		private System.Windows.Forms.ListView dbListView;
		private System.Windows.Forms.ColumnHeader Choice;
		private System.Windows.Forms.ColumnHeader Sissle;
		private System.Windows.Forms.ColumnHeader Application;
		private System.Windows.Forms.ColumnHeader Status;
		private System.Windows.Forms.ColumnHeader Locations;

		/// <summary>
		/// Next application nonSissleBtn applies; it starts at the enum's default value.
		/// </summary>
		BucketApplication bucketApplication;
	}
}
