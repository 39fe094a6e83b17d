/*
 * Lists, inspects, creates, updates and deletes content-delivery distributions in an editable
 * grid, and makes one new web connection per request. A "Get" menu action fetches one
 * distribution, writes it into the selected row, stores the response ETag and marks that row as
 * armed. "Set" and "Delete" then send that stored ETag. New distributions come from the grid's
 * single pending new row, which is seeded from the bucket chosen in the combo box and sent by the
 * Create button. Cell edits are checked on end-edit, and failures are flagged on the cell and in
 * the info box.
 */
namespace S3Transfer.FileSystems.Windows
{
	using System;
	using System.ComponentModel;
	using System.Net;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections.Generic;

	public class CloudFront : System.Windows.Forms.Form
	{
		#region UI Controls

		private System.Windows.Forms.ContextMenuStrip cflvMenuStrip;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.Button createBtn;
		private System.Windows.Forms.Button refreshBtn;
		private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem getDistributionInfoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem getDistributionConfigToolStripMenuItem;
		private System.Windows.Forms.DataGridView cloudsDGV;
		private System.Windows.Forms.TextBox infoTextBox;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.Button finishBtn;
		private System.Windows.Forms.ComboBox bucketComboBox;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgBucket;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgArmed;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgdId;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgStatus;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgLastModifiedDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgDomain;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgOrigin;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgCallReference;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgCname;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgEnabled;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgComment;

		#endregion


		#region Variables
		/// <summary>
		/// Bucket chosen in the combo box or given by the caller; it seeds the Bucket and Origin
		/// cells of a new row.
		/// </summary>
		private string bucket = "";
		/// <summary>
		/// Bucket names copied into the combo box on load, so they must be set before the form is
		/// shown.
		/// </summary>
		private List<string> buckets = new List<string>();
		/// <summary>
		/// ETag from the last successful get, set or delete, whichever distribution it came from;
		/// set and delete send it back.
		/// </summary>
		private string ETag;
		/// <summary>
		/// Message shown by Info; an empty string means no error.
		/// </summary>
		private string error = "";
		private System.Drawing.Color readOnlyBackColor = Color.LightGray;
		private System.Drawing.Color inProgressColor = Color.LightPink;
		private System.Drawing.Color armedColor = Color.LightGreen;
		private System.Drawing.Color enterThenReadonly = Color.LightCyan;
		/// <summary>
		/// Index of the row whose details were last fetched, or -1 when there is none; only that
		/// row may be edited besides a new row.
		/// </summary>
		private int armedRow = -1;
		/// <summary>
		/// Column and row of the cell showing an error, or (-2, -2) when no cell does.
		/// </summary>
		private Point cellInError = new Point(-2, -2);
		private ToolTip errorTooltip;
		/// <summary>
		/// Index of the row being entered as a new distribution; edits to it skip the armed check.
		/// </summary>
		private int dwNewRow;
		private TextBox editBox = new TextBox();
		#endregion

		private System.ComponentModel.IContainer components;

		public CloudFront()
		{
			InitializeComponent();
			cloudsDGV.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			cloudsDGV.ContextMenuStrip = cflvMenuStrip;
			// Light cyan marks columns editable only while a row is new; gray marks columns that
			// are always read-only.
			cloudsDGV.Columns["dgBucket"].DefaultCellStyle.BackColor = enterThenReadonly;
			cloudsDGV.Columns["dgdId"].DefaultCellStyle.BackColor = readOnlyBackColor;
			cloudsDGV.Columns["dgStatus"].DefaultCellStyle.BackColor = readOnlyBackColor;
			cloudsDGV.Columns["dgLastModifiedDate"].DefaultCellStyle.BackColor = readOnlyBackColor;
			cloudsDGV.Columns["dgDomain"].DefaultCellStyle.BackColor = readOnlyBackColor;
			cloudsDGV.Columns["dgArmed"].DefaultCellStyle.BackColor = readOnlyBackColor;
			cloudsDGV.Columns["dgOrigin"].DefaultCellStyle.BackColor = enterThenReadonly;
			cloudsDGV.Columns["dgCallReference"].DefaultCellStyle.BackColor = enterThenReadonly;

			// Every column holds strings, so the handlers can cast cell values with (string).
			cloudsDGV.Columns["dgBucket"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgArmed"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgCallReference"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgCname"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgComment"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgdId"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgDomain"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgEnabled"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgLastModifiedDate"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgOrigin"].ValueType = typeof(System.String);
			cloudsDGV.Columns["dgStatus"].ValueType = typeof(System.String);
		}

		/// <summary>
		/// Clears any previous message, then returns true only when exactly one row is selected.
		/// With MultiSelect off, zero rows is the only failing case in practice, and it posts a
		/// prompt.
		/// </summary>
		private bool checks()
		{
			error = "";
			Info();
			if (cloudsDGV.SelectedRows.Count == 0)
			{
				error = "Select a row first.";
				Info();
				return false;
			}

			if (cloudsDGV.SelectedRows.Count == 1)
			{

				return true;
			}
			return false;
		}

		private void Info()
		{

			// No error gives black on white; any message is shown in red on light green.
			if (string.IsNullOrEmpty(error))
			{
				infoTextBox.ForeColor = Color.Black;
				infoTextBox.BackColor = Color.White;
			}
			else
			{
				infoTextBox.ForeColor = Color.Red;
				infoTextBox.BackColor = Color.LightGreen;
			}
			infoTextBox.Text = error;
		}
		private void CloudFront_Load(object sender, System.EventArgs e)
		{
			// The listing runs before dwNewRow is taken, so Rows.Count - 1 is the placeholder new
			// row that follows the listed distributions.
			FullListings();

			dwNewRow = cloudsDGV.Rows.Count - 1;

			foreach (string s in buckets)
			{
				bucketComboBox.Items.Add (s);
			}
		}

		/// <summary>
		/// Keeps the response's ETag as well as parsing it, so that a later set or delete can send
		/// it.
		/// </summary>
		private com.amazon.s3.Distribution ExtractDistribution(com.amazon.s3.Response resp)
		{
			com.amazon.s3.DistributionResponse dr = new com.amazon.s3.DistributionResponse(resp);
			ETag = resp.Connection.Headers["ETag"];
			return dr.Distribution;
		}

		private com.amazon.s3.DistributionConfig ExtractDistributionConfig(com.amazon.s3.Response resp)
		{
			com.amazon.s3.DistributionConfigResp dcr = new com.amazon.s3.DistributionConfigResp(resp);
			ETag = resp.Connection.Headers["ETag"];
			return dcr.DistributionConfig;
		}


		/// <summary>
		/// Fills the server-assigned cells and then delegates the editable configuration cells.
		/// </summary>
		private void DisplayDistribution (DataGridViewRow dgr, com.amazon.s3.Distribution dist)
		{
			dgr.Cells["dgdId"].Value = dist.Id;
			dgr.Cells["dgStatus"].Value = dist.Status;
			dgr.Cells["dgDomain"].Value = dist.DomainName;
			dgr.Cells["dgLastModifiedDate"].Value = dist.sLastModifiedTime;
			DisplayDistributionConfig(dgr, dist.DistributionConfig);
		}

		private void DisplayDistributionConfig(DataGridViewRow dgr, com.amazon.s3.DistributionConfig distconfig)
		{
			dgr.Cells["dgOrigin"].Value = distconfig.Origin;
			dgr.Cells["dgCname"].Value = distconfig.Cname;
			dgr.Cells["dgEnabled"].Value = distconfig.sEnabled;
			dgr.Cells["dgComment"].Value = distconfig.Comment;
			dgr.Cells["dgCallReference"].Value = distconfig.CallerReference;

		}

		private void DisplayDistributionSummary(com.amazon.s3.DistributionSummary dist)
		{
			// The bucket name is the origin up to its first dot, e.g. "photos.s3.amazonaws.com"
			// gives "photos".
			string orig = dist.Origin;
			int dotind = orig.IndexOf(".");
			orig = orig.Substring(0, dotind);

			// Values follow the grid's column order: Bucket, Armed, Id, Status, Last Date, Domain,
			// Origin, Reference, CNAME, Enabled, Comment. The summary has no caller reference, so
			// that cell is empty and the armed marker is blank.
			string[] arrdist =
				{
					orig,
					" ",
					dist.Id,
					dist.Status,
					dist.sLastModifiedTime,
					dist.DomainName,
					dist.Origin,
					"",
					dist.Cname,
					dist.sEnabled,
					dist.Comment
				};
			cloudsDGV.Rows.Add(arrdist);
		}
		public string Bucket
		{
			set
			{
				bucket = value;
			}
		}

		public List<string> Buckets
		{
			set
			{
				buckets = value;
			}
		}

		private void refreshBtn_Click(object sender, EventArgs e)
		{

			FullListings();
		}

		private void createBtn_Click(object sender, EventArgs e)
		{
			// dwNewRow is the row the user typed in. Under Mono the placeholder after it is still
			// there when Create is clicked right after typing, as UserAddedRow removes it later.
			int last = dwNewRow;
			string origin = (string) cloudsDGV.Rows[last].Cells["dgBucket"].Value;
			string callerReference = (string) cloudsDGV.Rows[last].Cells["dgCallReference"].Value ;
			string cname = (string) cloudsDGV.Rows[last].Cells["dgCname"].Value;
			string comment = (string) cloudsDGV.Rows[last].Cells["dgComment"].Value;
			// Only the exact text "true" enables the distribution; anything else, including null,
			// gives false.
			bool enabled = (string) cloudsDGV.Rows[last].Cells["dgEnabled"].Value == "true";
			com.amazon.s3.DistributionConfig distconfig =
				new com.amazon.s3.DistributionConfig(origin, callerReference, cname, comment, enabled);

			com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection(com.amazon.s3.Utils.HostCF);
			conn.Init();
			com.amazon.s3.Response res = conn.CreateDistribution(origin, distconfig);
			if (res != null)
			{
				// Only 201 Created counts as success; the grid is relisted and adding rows is
				// re-enabled for the next create.
				if (res.HttpWebResponse.StatusCode == HttpStatusCode.Created)
				{
					FullListings();
					cloudsDGV.AllowUserToAddRows = true;
					dwNewRow = cloudsDGV.Rows.Count - 1;
					cloudsDGV.Focus();   // Mono leaves no control focused after the click, and a click on the grid does not focus it
				}
			}
			if (res != null)
				res.RespConnectionClose();
		}

		private void FullListings()
		{
			// Clearing keeps the placeholder new row when adding is allowed; the list is cleared
			// again just before filling it.
			cloudsDGV.Rows.Clear();
			com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection(com.amazon.s3.Utils.HostCF);
			conn.Init();
			com.amazon.s3.Response response = conn.ListDistribution();
			if (response != null)
			{
				if (response.HttpWebResponse.StatusCode == HttpStatusCode.OK)
				{
					com.amazon.s3.DistributionListResponse dlr =
						new com.amazon.s3.DistributionListResponse(response);
					cloudsDGV.Rows.Clear();
					foreach(com.amazon.s3.DistributionSummary dsf in dlr.DistributionList.ListDistributionSummary)
					{
						DisplayDistributionSummary(dsf);
					}
				}
				response.RespConnectionClose();
			}
			// Row indices change after a relist, so no row stays armed.
			armedRow = -1;
		}

		/// <summary>
		/// Blanks the marker on every row, then writes "A" on one row, which CellFormatting colors
		/// green; row must be a valid index.
		/// </summary>
		private void SetArmed(int row)
		{
			foreach (DataGridViewRow r in cloudsDGV.Rows)
			{
				r.Cells["dgArmed"].Value = " ";
			}
			cloudsDGV.Rows[row].Cells["dgArmed"].Value = "A";
			armedRow = row;
		}

		private void getDistributionInfoMenuItem_Click(object sender, EventArgs e)
		{
			if (checks())
			{
				DataGridViewRow dgr = cloudsDGV.SelectedRows[0];
				int dwRow = dgr.Index;
				// The distribution id comes from the listed row, so a new row that was never
				// listed has none.
				string dId = (string) dgr.Cells["dgdId"].Value; 
				com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection(com.amazon.s3.Utils.HostCF);
				conn.Init();
				com.amazon.s3.Response response = conn.ListDistributionInfo(dId);
				if (response != null)
				{
					if (response.HttpWebResponse.StatusCode == HttpStatusCode.OK)
					{
						// The fetched details overwrite the selected row, and the row is armed so
						// its cells may be edited.
						DisplayDistribution(dgr, ExtractDistribution(response));
						SetArmed(dwRow);
					}
				}
				if (response != null)
					response.RespConnectionClose();
			}
		}

		private void getDistributionConfigMenuItem_Click(object sender, EventArgs e)
		{
			if (checks())
			{
				DataGridViewRow dgr = cloudsDGV.SelectedRows[0];
				int dwRow = dgr.Index;
				string dId = (string)dgr.Cells["dgdId"].Value;
				com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection(com.amazon.s3.Utils.HostCF);
				conn.Init();
				com.amazon.s3.Response response = conn.ListDistributionConfig(dId);
				if (response != null)
				{
					if (response.HttpWebResponse.StatusCode == HttpStatusCode.OK)
					{
						// Only the configuration cells are rewritten; the id, status and domain
						// cells keep their listed values.
						DisplayDistributionConfig(dgr, ExtractDistributionConfig(response));
						SetArmed(dwRow);
					}
				}
				if (response != null)
					response.RespConnectionClose();
			}
		}

		private void setDistributionConfigMenuItem_Click(object sender, EventArgs e)
		{
			if (checks())
			{
				DataGridViewRow dgr = cloudsDGV.SelectedRows[0];
				int dwRow = dgr.Index;
				// The configuration is built from the row's current cells in the same argument
				// order that Create uses.
				com.amazon.s3.DistributionConfig distconfig =
					new com.amazon.s3.DistributionConfig(
						(string) dgr.Cells["dgBucket"].Value,
						(string) dgr.Cells["dgCallReference"].Value,
						(string) dgr.Cells["dgCname"].Value,
						(string) dgr.Cells["dgComment"].Value,
						(string) dgr.Cells["dgEnabled"].Value == "true");
						com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection(com.amazon.s3.Utils.HostCF);
						conn.Init();
						com.amazon.s3.Response response = conn.SetDistributionConfig(
							(string) dgr.Cells["dgOrigin"].Value,
							(string) dgr.Cells["dgdId"].Value,
							ETag,
							distconfig);
							if (response != null)
							{
								if (response.HttpWebResponse.StatusCode == HttpStatusCode.OK)
								{
									// The server returns a fresh ETag after an update, and it
									// replaces the one that was sent.
									ETag = response.Connection.Headers["ETag"];
									FullListings();
									// The row is re-armed by index after the relist, so it assumes
									// the listing order stays the same.
									SetArmed(dwRow);
								}
							}
							if (response != null)
								response.RespConnectionClose();
			}
		}

		private void deleteRowButton_MouseClick(object sender, MouseEventArgs e)
		{
			if (checks())
			{
				// The placeholder new row has no distribution behind it, so nothing is sent for
				// it.
				if (!cloudsDGV.SelectedRows[0].IsNewRow)
				{
					DataGridViewRow dgr = cloudsDGV.SelectedRows[0];
					
					com.amazon.s3.AWSAuthConnection conn = new com.amazon.s3.AWSAuthConnection(com.amazon.s3.Utils.HostCF);
					conn.Init();
					com.amazon.s3.Response response = conn.DeleteDistribution((string) dgr.Cells["dgdId"].Value, ETag);
					if (response != null)
					{
						// Success is 204 No Content; after relisting, dwNewRow points again at the
						// trailing placeholder row.
						if (response.HttpWebResponse.StatusCode == HttpStatusCode.NoContent)
						{
							ETag = response.Connection.Headers["ETag"];
							FullListings();
							dwNewRow = cloudsDGV.Rows.Count - 1;
						}
					}
					if (response != null)
						response.RespConnectionClose();
				}
			}
		}
		private void deleteMenuItem_Click(object sender, EventArgs e)
		{
			// The MouseEventArgs is passed as null; the handler never reads it.
			deleteRowButton_MouseClick(sender, null);
		}
		private void cloudsDGV_UserAddedRow(object sender, DataGridViewRowEventArgs e)
		{
			// Turns off adding once the user starts a row, so only one pending new row exists and
			// Create can find it at the end.
			if (!cloudsDGV.Created) return;   // Mono raises this when the grid first shows its new row
			if (e.Row.Index == 0 || cloudsDGV.Rows[e.Row.Index - 1].Cells["dgdId"].Value != null) { cloudsDGV_DefaultValuesNeeded(sender, e); return; }   // Mono raises it, and no DefaultValuesNeeded, each time the user enters the new row
			int typed = e.Row.Index - 1;
			cloudsDGV.BeginInvoke((MethodInvoker)delegate { if (cloudsDGV.Rows[typed].Cells["dgdId"].Value == null) cloudsDGV.AllowUserToAddRows = false; });   // Mono raises it while it moves into the new row below; a Create clicked meanwhile has listed the row
		}

		private void cloudsDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			string errstr = "";
			bool error = false;


			int col = e.ColumnIndex;
			int row = e.RowIndex;

			// Edits are allowed on the row being entered, the placeholder row, and the armed row;
			// any other row gets an error.
			if (row != dwNewRow && !cloudsDGV.Rows[row].IsNewRow && armedRow != row)
			{
				error = true;
				errstr = "This row must be Selected and Armed";
			}
			if (cloudsDGV.Columns[col].Name == cloudsDGV.Columns["dgEnabled"].Name)
			{
				string text = (string)(cloudsDGV.Rows[row].Cells[col].Value);
				// Enabled must be exactly "true" or "false"; e.g. "True" or an empty cell fails.
				if (!(text == "true" || text == "false"))
				{
					error = true;
					errstr = "Enabled requires true or false";
				}
			}

			if (error)
			{
				DataGridViewCell cell = cloudsDGV[e.ColumnIndex, e.RowIndex];
				cell.ErrorText = errstr;
				// Tag holds the cell's original padding while the cell is in error, and a non-null
				// Tag marks that the cell has an error to clear. The extra 18 pixels of right
				// padding leave room for the error icon.
				if (cell.Tag == null)
				{
					cell.Tag = cell.Style.Padding;
					cell.Style.Padding = new Padding(0, 0, 18, 0);
					cellInError = new Point(e.ColumnIndex, e.RowIndex);
				}
				if (errorTooltip == null)
				{
					errorTooltip = new ToolTip();
					errorTooltip.InitialDelay = 0;
					errorTooltip.ReshowDelay = 0;
					errorTooltip.Active = false;
				}
			}
			else
			{
				DataGridViewCell cell = cloudsDGV[e.ColumnIndex, e.RowIndex];
				// A cell without a saved padding never showed an error, so there is nothing to
				// undo.
				if (cell.Tag != null)
				{
					cell.ErrorText = String.Empty;
					cellInError = new Point(-2, -2);
					cell.Style.Padding = (Padding)cell.Tag;
					cell.Tag = null;
					if (errorTooltip != null)
					{
						errorTooltip.Hide(cloudsDGV);
						errorTooltip.Dispose();
						errorTooltip = null;
					}
				}
			}
		}

		private void cloudsDGV_DefaultValuesNeeded(object sender,DataGridViewRowEventArgs e)
		{
			// Fires when the user enters the placeholder row, which then becomes the row being
			// entered. The origin is the bucket name plus the storage host suffix, e.g. "photos"
			// gives "photos.s3.amazonaws.com".
			dwNewRow = e.Row.Index;
			e.Row.Cells["dgBucket"].Value = bucket;
			e.Row.Cells["dgOrigin"].Value = bucket + ".s3.amazonaws.com";
			e.Row.Cells["dgEnabled"].Value = "true";

			// These columns are read-only by default; they are unlocked here for this row and
			// locked again on the row above, so they can be typed only while the row is new.
			e.Row.Cells["dgBucket"].ReadOnly = false;
			e.Row.Cells["dgOrigin"].ReadOnly = false;
			e.Row.Cells["dgCallReference"].ReadOnly = false;

			if (e.Row.Index > 0)
			{
				int previousrow = e.Row.Index - 1;
				cloudsDGV.Rows[previousrow].Cells["dgBucket"].ReadOnly = true;
				cloudsDGV.Rows[previousrow].Cells["dgOrigin"].ReadOnly = true;
				cloudsDGV.Rows[previousrow].Cells["dgCallReference"].ReadOnly = true;
			}
		}

		private void cloudsDGV_CellFormatting (object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (cloudsDGV.Columns[e.ColumnIndex].Name == "dgStatus")
			{
				if (e.Value != null)
				{
					string s = (string) e.Value;
					s = s.ToLower();
					// Case-insensitive substring test, so "InProgress" is highlighted pink.
					if (s.IndexOf("inprogress") > -1)
					{
						e.CellStyle.BackColor = inProgressColor;
					}
				}
			}
			else if (cloudsDGV.Columns[e.ColumnIndex].Name == "dgArmed")
			{
				if (e.Value != null)
				{
					string s = (string) e.Value;
					s = s.ToLower();
					// Matches the "A" written by SetArmed; other rows hold " " and keep the
					// default color.
					if (s.IndexOf("a") > -1)
					{
						e.CellStyle.BackColor = armedColor;
					}
				}
			}
		}

		private void finishBtn_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the form when it was shown with ShowDialog.
			this.DialogResult = DialogResult.OK;
		}

		private void cloudsDGV_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			int row = e.RowIndex;

			if (cloudsDGV.Rows[row].IsNewRow)
			{
				return;
			}
		}

		private void bucketComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ComboBox cb = (ComboBox) sender;
			bucket = (string) cb.SelectedItem;

			// With no item selected, an empty bucket is used so that new-row defaults are never
			// null.
			if (bucket == null)
  			{
				bucket = "";
  			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Adds the eleven columns in the order that DisplayDistributionSummary fills them, and
		/// connects the grid events and menu items to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cflvMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.getDistributionInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.getDistributionConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.createBtn = new System.Windows.Forms.Button();
			this.refreshBtn = new System.Windows.Forms.Button();
			this.cloudsDGV = new System.Windows.Forms.DataGridView();
			this.infoTextBox = new System.Windows.Forms.TextBox();
			this.finishBtn = new System.Windows.Forms.Button();
			this.bucketComboBox = new System.Windows.Forms.ComboBox();
			this.dgBucket = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgArmed = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgdId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgLastModifiedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgDomain = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgOrigin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgCallReference = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgCname = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgEnabled = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cflvMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cloudsDGV)).BeginInit();
			this.SuspendLayout();
			// 
			// cflvMenuStrip
			// 
			this.cflvMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getDistributionInfoToolStripMenuItem,
            this.getDistributionConfigToolStripMenuItem,
            this.toolStripSeparator1,
            this.updateToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteToolStripMenuItem});
			this.cflvMenuStrip.Name = "cflvMenuStrip";
			this.cflvMenuStrip.Size = new System.Drawing.Size(197, 104);
			// 
			// getDistributionInfoToolStripMenuItem
			// 
			this.getDistributionInfoToolStripMenuItem.Name = "getDistributionInfoToolStripMenuItem";
			this.getDistributionInfoToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.getDistributionInfoToolStripMenuItem.Text = "Get Distibution Info";
			this.getDistributionInfoToolStripMenuItem.Click += new System.EventHandler(this.getDistributionInfoMenuItem_Click);
			// 
			// getDistributionConfigToolStripMenuItem
			// 
			this.getDistributionConfigToolStripMenuItem.Name = "getDistributionConfigToolStripMenuItem";
			this.getDistributionConfigToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.getDistributionConfigToolStripMenuItem.Text = "Get Distribution Config";
			this.getDistributionConfigToolStripMenuItem.Click += new System.EventHandler(this.getDistributionConfigMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
			// 
			// updateToolStripMenuItem
			// 
			this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
			this.updateToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.updateToolStripMenuItem.Text = "Set Distribution Config";
			this.updateToolStripMenuItem.Click += new System.EventHandler(this.setDistributionConfigMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(193, 6);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.deleteToolStripMenuItem.Text = "Delete Distribution";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			// 
			// createBtn
			// 
			this.createBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.createBtn.Location = new System.Drawing.Point(11, 440);
			this.createBtn.Name = "createBtn";
			this.createBtn.Size = new System.Drawing.Size(75, 23);
			this.createBtn.TabIndex = 6;
			this.createBtn.Text = "Create";
			this.createBtn.UseVisualStyleBackColor = true;
			this.createBtn.Click += new System.EventHandler(this.createBtn_Click);
			// 
			// refreshBtn
			// 
			this.refreshBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.refreshBtn.Location = new System.Drawing.Point(107, 440);
			this.refreshBtn.Name = "refreshBtn";
			this.refreshBtn.Size = new System.Drawing.Size(75, 23);
			this.refreshBtn.TabIndex = 7;
			this.refreshBtn.Text = "Refresh";
			this.refreshBtn.UseVisualStyleBackColor = true;
			this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
			// 
			// cloudsDGV
			// 
			this.cloudsDGV.AllowUserToResizeRows = false;
			this.cloudsDGV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cloudsDGV.BackgroundColor = System.Drawing.SystemColors.Control;
			this.cloudsDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.cloudsDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgBucket,
            this.dgArmed,
            this.dgdId,
            this.dgStatus,
            this.dgLastModifiedDate,
            this.dgDomain,
            this.dgOrigin,
            this.dgCallReference,
            this.dgCname,
            this.dgEnabled,
            this.dgComment});
			this.cloudsDGV.Location = new System.Drawing.Point(12, 12);
			this.cloudsDGV.MultiSelect = false;
			this.cloudsDGV.Name = "cloudsDGV";
			this.cloudsDGV.Size = new System.Drawing.Size(968, 414);
			this.cloudsDGV.TabIndex = 8;
			this.cloudsDGV.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.cloudsDGV_UserAddedRow);
			this.cloudsDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.cloudsDGV_CellFormatting);
			this.cloudsDGV.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.cloudsDGV_CellEndEdit);
			this.cloudsDGV.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.cloudsDGV_DefaultValuesNeeded);
			this.cloudsDGV.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.cloudsDGV_RowHeaderMouseClick);
			// 
			// infoTextBox
			// 
			this.infoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.infoTextBox.Location = new System.Drawing.Point(435, 443);
			this.infoTextBox.Name = "infoTextBox";
			this.infoTextBox.ReadOnly = true;
			this.infoTextBox.Size = new System.Drawing.Size(545, 20);
			this.infoTextBox.TabIndex = 10;
			// 
			// finishBtn
			// 
			this.finishBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.finishBtn.Location = new System.Drawing.Point(201, 440);
			this.finishBtn.Name = "finishBtn";
			this.finishBtn.Size = new System.Drawing.Size(75, 23);
			this.finishBtn.TabIndex = 11;
			this.finishBtn.Text = "Finish";
			this.finishBtn.UseVisualStyleBackColor = true;
			this.finishBtn.Click += new System.EventHandler(this.finishBtn_Click);
			// 
			// bucketComboBox
			// 
			this.bucketComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bucketComboBox.FormattingEnabled = true;
			this.bucketComboBox.Location = new System.Drawing.Point(291, 440);
			this.bucketComboBox.Name = "bucketComboBox";
			this.bucketComboBox.Size = new System.Drawing.Size(121, 21);
			this.bucketComboBox.TabIndex = 12;
			this.bucketComboBox.Text = "No Buckets";
			this.bucketComboBox.SelectionChangeCommitted += new System.EventHandler(this.bucketComboBox_SelectionChangeCommitted);
			// 
			// dgBucket
			// 
			this.dgBucket.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgBucket.HeaderText = "Bucket";
			this.dgBucket.MinimumWidth = 50;
			this.dgBucket.Name = "dgBucket";
			this.dgBucket.ReadOnly = true;
			this.dgBucket.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dgBucket.Width = 50;
			// 
			// dgArmed
			// 
			this.dgArmed.HeaderText = "A";
			this.dgArmed.Name = "dgArmed";
			this.dgArmed.ReadOnly = true;
			this.dgArmed.Width = 20;
			// 
			// dgdId
			// 
			this.dgdId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgdId.HeaderText = "Id";
			this.dgdId.MinimumWidth = 50;
			this.dgdId.Name = "dgdId";
			this.dgdId.ReadOnly = true;
			this.dgdId.Width = 50;
			// 
			// dgStatus
			// 
			this.dgStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgStatus.HeaderText = "Status";
			this.dgStatus.MinimumWidth = 50;
			this.dgStatus.Name = "dgStatus";
			this.dgStatus.ReadOnly = true;
			this.dgStatus.Width = 50;
			// 
			// dgLastModifiedDate
			// 
			this.dgLastModifiedDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgLastModifiedDate.HeaderText = "Last Date";
			this.dgLastModifiedDate.MinimumWidth = 50;
			this.dgLastModifiedDate.Name = "dgLastModifiedDate";
			this.dgLastModifiedDate.ReadOnly = true;
			this.dgLastModifiedDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dgLastModifiedDate.Width = 50;
			// 
			// dgDomain
			// 
			this.dgDomain.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgDomain.HeaderText = "Domain";
			this.dgDomain.MinimumWidth = 50;
			this.dgDomain.Name = "dgDomain";
			this.dgDomain.ReadOnly = true;
			this.dgDomain.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dgDomain.Width = 50;
			// 
			// dgOrigin
			// 
			this.dgOrigin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgOrigin.HeaderText = "Origin";
			this.dgOrigin.MinimumWidth = 50;
			this.dgOrigin.Name = "dgOrigin";
			this.dgOrigin.ReadOnly = true;
			this.dgOrigin.Width = 50;
			// 
			// dgCallReference
			// 
			this.dgCallReference.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgCallReference.HeaderText = "Reference";
			this.dgCallReference.MinimumWidth = 50;
			this.dgCallReference.Name = "dgCallReference";
			this.dgCallReference.ReadOnly = true;
			this.dgCallReference.Width = 50;
			// 
			// dgCname
			// 
			this.dgCname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgCname.HeaderText = "CNAME";
			this.dgCname.MinimumWidth = 50;
			this.dgCname.Name = "dgCname";
			this.dgCname.Width = 50;
			// 
			// dgEnabled
			// 
			this.dgEnabled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.dgEnabled.HeaderText = "Enabled";
			this.dgEnabled.MinimumWidth = 40;
			this.dgEnabled.Name = "dgEnabled";
			this.dgEnabled.Width = 40;
			// 
			// dgComment
			// 
			this.dgComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dgComment.HeaderText = "Comment";
			this.dgComment.Name = "dgComment";
			// 
			// CloudFront
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(992, 476);
			this.Controls.Add(this.bucketComboBox);
			this.Controls.Add(this.finishBtn);
			this.Controls.Add(this.infoTextBox);
			this.Controls.Add(this.createBtn);
			this.Controls.Add(this.cloudsDGV);
			this.Controls.Add(this.refreshBtn);
			this.Name = "CloudFront";
			this.Text = "CloudFront";
			this.Load += new System.EventHandler(this.CloudFront_Load);
			this.cflvMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cloudsDGV)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
