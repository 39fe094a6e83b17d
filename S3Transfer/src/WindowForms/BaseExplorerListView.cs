/*
 * Supplies a list view for explorer-style panes with Name, Size, Type and Date modified columns,
 * plus an item type that fills four cells in a fixed order. The constructor creates the four
 * headers and starts in large-icon view with full-row selection that stays visible without focus.
 * The Display*Column properties remove a header or put it back at a fixed index, keeping their
 * flags in step with Columns. WndProc shows the wait cursor while Ut.BCurse is true.
 * LogHandleWebException turns the HTTP response of a failed web request into a multi-line text
 * report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Util;
namespace WindowForms {
    [ToolboxItem(true)]
    public class BaseExplorerListView : System.Windows.Forms.ListView {
        protected System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Base handling runs first and sets the control's own cursor, so setting Cursor.Current
        /// afterwards makes the wait cursor win for this WM_SETCURSOR message.
        /// </summary>
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            // Check against the currently studied message
            const int WM_SETCURSOR = 0x0020;
            // Process only those messages that deal with cursor ...
            if (m.Msg == WM_SETCURSOR) {
                if (Ut.BCurse) {
                    Cursor.Current = Cursors.WaitCursor;
                }
            }
        }
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        public System.Windows.Forms.ColumnHeader ColumnHeaderName {
            get { return columnHeaderName; }
        }
        private System.Windows.Forms.ColumnHeader columnHeaderSize;
        public System.Windows.Forms.ColumnHeader ColumnHeaderSize {
            get { return columnHeaderSize; }
        }
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        public System.Windows.Forms.ColumnHeader ColumnHeaderType {
            get { return columnHeaderType; }
        }
        private System.Windows.Forms.ColumnHeader columnHeaderDateModified;
        public System.Windows.Forms.ColumnHeader ColumnHeaderDateModified {
            get { return columnHeaderDateModified; }
        }
        /// <summary>
        /// Each flag records whether its header should show; only the matching setter changes it
        /// together with Columns.
        /// </summary>
        protected bool _displayNameColumn = true;
        protected bool _displayTypeColumn = true;
        protected bool _displaySizeColumn = true;
        protected bool _displayDateColumn = true;

        public BaseExplorerListView()
            : base() {
            // Creates the components container that Dispose later releases.
            InitializeComponent();
            columnHeaderName = new ColumnHeader();
            columnHeaderSize = new ColumnHeader();
            columnHeaderType = new ColumnHeader();
            columnHeaderDateModified = new ColumnHeader();
            Columns.Add(columnHeaderName);
            Columns.Add(columnHeaderSize);
            Columns.Add(columnHeaderType);
            Columns.Add(columnHeaderDateModified);
            View = View.LargeIcon;

            FullRowSelect = true;
            HideSelection = false;

            columnHeaderName.Text = "Name";
            columnHeaderName.Width = 135;
            columnHeaderSize.Text = "Size";
            columnHeaderSize.TextAlign = HorizontalAlignment.Right;
            columnHeaderSize.Width = 85;
            columnHeaderType.Text = "Type";
            columnHeaderType.Width = 60;
            columnHeaderDateModified.Text = "Date modified";
            columnHeaderDateModified.Width = 120;

            // These texts overwrite the ones set above, so the date header ends up reading "Date
            // Modified".
            columnHeaderName.Text = "Name";
            columnHeaderSize.Text = "Size";
            columnHeaderType.Text = "Type";
            columnHeaderDateModified.Text = "Date Modified";
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        [Category("Appearance")]
        public bool DisplayNameColumn {
            get { return _displayNameColumn; }
            // False removes the header, which does nothing if it is already gone; true puts it
            // back at index 0 only when missing, so repeated true never adds a duplicate.
            set {
                _displayNameColumn = value;
                if (!_displayNameColumn) {
                    Columns.Remove(columnHeaderName);
                } else {
                    if (!Columns.Contains(columnHeaderName)) {
                        if (Columns.Count > 0) {
                            Columns.Insert(0, columnHeaderName);
                        } else {
                            Columns.Add(columnHeaderName);
                        }
                    }
                }
            }
        }
        [Category("Appearance")]
        public bool DisplaySizeColumn {
            get { return _displaySizeColumn; }
            // The header goes back at index 1, after Name, when more than one column exists, else at
            // the end; with Name, Type and Date present the order becomes Name, Size, Type, Date.
            set {
                _displaySizeColumn = value;
                if (!_displaySizeColumn) {
                    Columns.Remove(columnHeaderSize);
                } else {
                    if (!Columns.Contains(columnHeaderSize)) {
                        if (Columns.Count > 1) {
                            Columns.Insert(1, columnHeaderSize);
                        } else {
                            Columns.Add(columnHeaderSize);
                        }
                    }
                }
            }
        }
        [Category("Appearance")]
        public bool DisplayTypeColumn {
            get { return _displayTypeColumn; }
            // The header goes back at index 2, after Name and Size, when more than two columns
            // exist; with fewer it is appended.
            set {
                _displayTypeColumn = value;
                if (!_displayTypeColumn) {
                    Columns.Remove(columnHeaderType);
                } else {
                    if (!Columns.Contains(columnHeaderType)) {
                        if (Columns.Count > 2) {
                            Columns.Insert(2, columnHeaderType);
                        } else {
                            Columns.Add(columnHeaderType);
                        }
                    }
                }
            }
        }
        [Category("Appearance")]
        public bool DisplayDateColumn {
            get { return _displayDateColumn; }
            // The header goes back at index 3 when more than three columns exist, otherwise it is
            // appended as the last column.
            set {
                _displayDateColumn = value;
                if (!_displayDateColumn) {
                    Columns.Remove(columnHeaderDateModified);
                } else {
                    if (!Columns.Contains(columnHeaderDateModified)) {
                        if (Columns.Count > 3) {
                            Columns.Insert(3, columnHeaderDateModified);
                        } else {
                            Columns.Add(columnHeaderDateModified);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hidden from the designer and the editor so the column set is driven by the
        /// Display*Column properties; it still returns the base collection unchanged.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new ListView.ColumnHeaderCollection Columns {
            get {
                return base.Columns;
            }
        }
        private System.ComponentModel.Container components = null;

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();

        }

        /// <summary>
        /// When the exception carries no HTTP response, the report is just "Response Not Found".
        /// Otherwise it starts with two newlines so it can follow other text, and each field is on
        /// its own labeled line.
        /// </summary>
        public string LogHandleWebException(System.Net.WebException ex) {
            System.Net.HttpWebResponse webResp = ex.Response
                as System.Net.HttpWebResponse;
            System.Text.StringBuilder log = new System.Text.StringBuilder();
            if (webResp != null) {
                log.Append("\n\nResponse");
                log.Append("\nStatusCode: ");
                // The status code enum appends by name, e.g. "NotFound" rather than 404.
                log.Append(webResp.StatusCode);
                log.Append("\nStatusDescription: ");
                log.Append(webResp.StatusDescription);
                log.Append("\nMethod: ");
                log.Append(webResp.Method);
                log.Append("\nContentType: ");
                log.Append(webResp.ContentType);
                log.Append("\nContentLength: ");
                // HttpWebResponse reports -1 here when the reply gave no length.
                log.Append(webResp.ContentLength);
                log.Append("\nProtocolVersion: ");
                log.Append(webResp.ProtocolVersion);
                log.Append("\nResponseUri: ");
                log.Append(webResp.ResponseUri);
                log.Append("\nServer: ");
                log.Append(webResp.Server);
                log.Append("\nRequest-Id: ");
                // These headers carry the storage service's request identifiers; Get returns null
                // when a header is absent, and appending null adds nothing after the label.
                log.Append(webResp.Headers.Get("x-amz-request-id"));
                log.Append("\nId-2: ");
                log.Append(webResp.Headers.Get("x-amz-id-2"));
            } else {
                log.Append("Response Not Found");
            }
            return log.ToString();
        }
    }
    public class BaseExplorerListViewItem : System.Windows.Forms.ListViewItem {
        private const int NameColumnIndex = 0;
        private const int SizeColumnIndex = 1;
        private const int TypeColumnIndex = 2;
        private const int DateColumnIndex = 3;

        /// <summary>
        /// The cell array is name, size, type, date, which matches the SubItem* indexes below; size
        /// and date start empty, and size is meant to be filled through SubItemSize.
        /// </summary>
        public BaseExplorerListViewItem(string name, string typeName)
            : base(new string[] { name, "", typeName, "" }) {
        }
        public BaseExplorerListViewItem(string name, string typeName, DateTime date)
            : base(new string[] { name, "", typeName, date.ToShortDateString() + " " + date.ToLongTimeString() }) {
        }
        [Browsable(false)]
        public string SubItemSize {
            get { return SubItems[SizeColumnIndex].Text; }
            set { SubItems[SizeColumnIndex].Text = value; }
        }
        [Browsable(false)]
        public string SubItemName {
            get { return SubItems[NameColumnIndex].Text; }
            set { SubItems[NameColumnIndex].Text = value; }
        }
        [Browsable(false)]
        public string SubItemModifiedDate {
            get { return SubItems[DateColumnIndex].Text; }
            set { SubItems[DateColumnIndex].Text = value; }
        }
        [Browsable(false)]
        public string SubItemTypeName {
            get { return SubItems[TypeColumnIndex].Text; }
            set { SubItems[TypeColumnIndex].Text = value; }
        }
    }
}
