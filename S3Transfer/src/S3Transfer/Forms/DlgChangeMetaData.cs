/*
 * A modal dialog that shows the http headers and metadata read for one S3 object and lets the user
 * stage changes to them: a name not among the object's headers is staged as an addition, a known
 * name with a new value as a change, and a removed row as a removal. On OK the staged lists
 * replace ChangeMetaDataClass.AddMeta, ChangeMeta and RemMeta, which the "Alter Meta" button then
 * applies to every selected object; Cancel leaves them as they were.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace S3Transfer.Forms {
    public class DlgChangeMetaData : Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// headers holds the names and values read for the object (as GetMetadata gives them);
        /// path is the object's path, shown in the title.
        /// </summary>
        public DlgChangeMetaData( SortedList headers, string path ) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.headers = new SortedList<string, string>();
            if( headers != null ) {
                foreach( DictionaryEntry de in headers )
                    this.headers[(string)de.Key] = de.Value == null ? "" : de.Value.ToString();
            }
            pathLabel.Text = path;
            this.Text = "Meta Data - " + path;
            fillLV();
        }

        /// <summary>
        /// Rebuilds the list: the object's headers first, each with what is staged for it, then the
        /// staged additions. Changed rows show the new value.
        /// </summary>
        private void fillLV() {
            metaListView.BeginUpdate();
            metaListView.Items.Clear();
            foreach( string key in headers.Keys ) {
                string value = headers[key];
                string staged = "";
                if( remMeta.ContainsKey( key ) ) {
                    staged = "Remove";
                }
                else if( changeMeta.ContainsKey( key ) ) {
                    staged = "Change";
                    value = changeMeta[key];
                }
                addRow( key, value, staged );
            }
            foreach( string key in addMeta.Keys )
                addRow( key, addMeta[key], "Add" );
            metaListView.EndUpdate();
        }

        private void addRow( string key, string value, string staged ) {
            ListViewItem lvi = new ListViewItem( key );
            lvi.SubItems.Add( value );
            lvi.SubItems.Add( staged );
            if( staged.Length != 0 )
                lvi.BackColor = Color.Pink;
            metaListView.Items.Add( lvi );
        }

        private void metaListView_SelectedIndexChanged( object sender, EventArgs e ) {
            if( metaListView.SelectedItems.Count == 0 )
                return;
            ListViewItem lvi = metaListView.SelectedItems[0];
            nameTextBox.Text = lvi.SubItems[0].Text;
            valueTextBox.Text = lvi.SubItems[1].Text;
        }

        /// <summary>
        /// Stages the typed name and value: a change for a header the object has (undone when the
        /// value is the original one), an addition otherwise. Either cancels a staged removal.
        /// </summary>
        private void setBtn_Click( object sender, EventArgs e ) {
            string key = nameTextBox.Text.Trim();
            string value = valueTextBox.Text;
            if( key.Length == 0 )
                return;
            remMeta.Remove( key );
            if( headers.ContainsKey( key ) ) {
                if( headers[key] == value )
                    changeMeta.Remove( key );
                else
                    changeMeta[key] = value;
            }
            else
                addMeta[key] = value;
            fillLV();
        }

        /// <summary>
        /// Stages the removal of the selected rows: a header of the object is marked for removal,
        /// a staged addition is simply dropped.
        /// </summary>
        private void removeBtn_Click( object sender, EventArgs e ) {
            foreach( ListViewItem lvi in metaListView.SelectedItems ) {
                string key = lvi.SubItems[0].Text;
                if( headers.ContainsKey( key ) ) {
                    changeMeta.Remove( key );
                    remMeta[key] = headers[key];
                }
                else
                    addMeta.Remove( key );
            }
            fillLV();
        }

        private void clearBtn_Click( object sender, EventArgs e ) {
            addMeta.Clear();
            changeMeta.Clear();
            remMeta.Clear();
            fillLV();
        }

        private void okBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing with OK, by the button or otherwise, hands the staged lists over.
        /// </summary>
        private void ChangeMetaData_FormClosing( object sender, FormClosingEventArgs e ) {
            if( DialogResult != DialogResult.OK )
                return;
            ChangeMetaDataClass.AddMeta = addMeta;
            ChangeMetaDataClass.ChangeMeta = changeMeta;
            ChangeMetaDataClass.RemMeta = remMeta;
        }

        private void cancelBtn_Click( object sender, EventArgs e ) {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if( components != null ) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.pathLabel = new System.Windows.Forms.Label();
            this.metaListView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.valueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.stagedColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.setBtn = new System.Windows.Forms.Button();
            this.removeBtn = new System.Windows.Forms.Button();
            this.clearBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pathLabel
            // 
            this.pathLabel.AutoEllipsis = true;
            this.pathLabel.Location = new System.Drawing.Point( 12, 9 );
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size( 516, 16 );
            this.pathLabel.TabIndex = 0;
            // 
            // metaListView
            // 
            this.metaListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.valueColumnHeader,
            this.stagedColumnHeader} );
            this.metaListView.FullRowSelect = true;
            this.metaListView.HideSelection = false;
            this.metaListView.Location = new System.Drawing.Point( 12, 30 );
            this.metaListView.Name = "metaListView";
            this.metaListView.Size = new System.Drawing.Size( 516, 220 );
            this.metaListView.TabIndex = 1;
            this.metaListView.UseCompatibleStateImageBehavior = false;
            this.metaListView.View = System.Windows.Forms.View.Details;
            this.metaListView.SelectedIndexChanged += new System.EventHandler( this.metaListView_SelectedIndexChanged );
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 170;
            // 
            // valueColumnHeader
            // 
            this.valueColumnHeader.Text = "Value";
            this.valueColumnHeader.Width = 260;
            // 
            // stagedColumnHeader
            // 
            this.stagedColumnHeader.Text = "Staged";
            this.stagedColumnHeader.Width = 70;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 12, 263 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 35, 13 );
            this.label1.TabIndex = 2;
            this.label1.Text = "Name";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point( 60, 260 );
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size( 170, 20 );
            this.nameTextBox.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 240, 263 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 34, 13 );
            this.label2.TabIndex = 4;
            this.label2.Text = "Value";
            // 
            // valueTextBox
            // 
            this.valueTextBox.Location = new System.Drawing.Point( 280, 260 );
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size( 248, 20 );
            this.valueTextBox.TabIndex = 5;
            // 
            // setBtn
            // 
            this.setBtn.Location = new System.Drawing.Point( 12, 292 );
            this.setBtn.Name = "setBtn";
            this.setBtn.Size = new System.Drawing.Size( 100, 23 );
            this.setBtn.TabIndex = 6;
            this.setBtn.Text = "Add / Change";
            this.setBtn.UseVisualStyleBackColor = true;
            this.setBtn.Click += new System.EventHandler( this.setBtn_Click );
            // 
            // removeBtn
            // 
            this.removeBtn.Location = new System.Drawing.Point( 122, 292 );
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size( 100, 23 );
            this.removeBtn.TabIndex = 7;
            this.removeBtn.Text = "Remove";
            this.removeBtn.UseVisualStyleBackColor = true;
            this.removeBtn.Click += new System.EventHandler( this.removeBtn_Click );
            // 
            // clearBtn
            // 
            this.clearBtn.Location = new System.Drawing.Point( 232, 292 );
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size( 100, 23 );
            this.clearBtn.TabIndex = 8;
            this.clearBtn.Text = "Clear Changes";
            this.clearBtn.UseVisualStyleBackColor = true;
            this.clearBtn.Click += new System.EventHandler( this.clearBtn_Click );
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point( 372, 330 );
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size( 75, 23 );
            this.okBtn.TabIndex = 9;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point( 453, 330 );
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size( 75, 23 );
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler( this.cancelBtn_Click );
            // 
            // DlgChangeMetaData
            // 
            this.CancelButton = this.cancelBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 540, 365 );
            this.Controls.Add( this.pathLabel );
            this.Controls.Add( this.metaListView );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.nameTextBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.valueTextBox );
            this.Controls.Add( this.setBtn );
            this.Controls.Add( this.removeBtn );
            this.Controls.Add( this.clearBtn );
            this.Controls.Add( this.okBtn );
            this.Controls.Add( this.cancelBtn );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgChangeMetaData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Meta Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.ChangeMetaData_FormClosing );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label pathLabel;
        private System.Windows.Forms.ListView metaListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader valueColumnHeader;
        private System.Windows.Forms.ColumnHeader stagedColumnHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox valueTextBox;
        private System.Windows.Forms.Button setBtn;
        private System.Windows.Forms.Button removeBtn;
        private System.Windows.Forms.Button clearBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;

        /// <summary>
        /// The object's headers as read, and the changes staged against them in this dialog.
        /// </summary>
        SortedList<string, string> headers;
        SortedList<string, string> addMeta = new SortedList<string, string>();
        SortedList<string, string> changeMeta = new SortedList<string, string>();
        SortedList<string, string> remMeta = new SortedList<string, string>();
    }
}
