/*
 * Holds the per-row data kept beside list items. SelectId names a row at a position, and
 * SelectComparer sorts those ids by position.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace S3Transfer.Forms {
	public class ExtrasItem {
        public ListViewItem item;
		public bool check;
		public bool folder;
		public int intType;
		public ThreadMessagesSpace.Order order;

        public ExtrasItem(ListViewItem item, bool check, bool folder, int intType, ThreadMessagesSpace.Order ord) {
			this.item = item;
			this.check = check;
			this.folder = folder;
			this.intType = intType;
			this.order = ord;
		}
	}

	public class SelectId {
		public string name;
		public int line;

		public SelectId(int lin, string nam) {
			name = nam;
			line = lin;
		}

		/// <summary>
		/// Equality and the hash code use only name, so ids on different lines that share a name
		/// are equal, while SelectComparer orders by line alone.
		/// </summary>
		public override bool Equals(object obj) {
            if ((obj == null) || (this.GetType() != obj.GetType())) {
				return false;
			}
			else {
				SelectId firstItem = (SelectId)obj;

				return firstItem.name == name;
			}
		}

	    public override int GetHashCode() {
			return name.GetHashCode();
		}

	}

	public class SelectComparer : IComparer<SelectId>{
		public int Compare(SelectId id1, SelectId id2){
			return id1.line == id2.line ? 0 : (id1.line > id2.line ? 1 : -1);
		}
	}

}
