/*
 * Sorts ExtrasItem rows of a ListView by one column, chosen through SortColumn, in the direction
 * set by Order. Compare takes each row's ListViewItem and hands the chosen column to a helper.
 * Columns 0 to 3 compare their text case-insensitively, the size column compares the Int64 kept in
 * its Tag, and the date columns compare the DateTime kept in a Tag. The sort order then keeps the
 * helper's sign, negates it or turns it into zero, so callers set both properties before sorting.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace S3Transfer.Forms {
	public class TFolderItemComparer : IComparer<ExtrasItem>{
		
		private int ColumnToSort;
		private System.Windows.Forms.SortOrder OrderOfSort;
		private CaseInsensitiveComparer ObjectCompare;
 
		/// <summary>
		/// With these defaults every pair compares equal until Order is set, because SortOrder.None
		/// makes Compare return 0.
		/// </summary>
		public TFolderItemComparer(){
			// Initialize the column to '0'
			ColumnToSort = 0;
			// Initialize the sort order to 'none'
			OrderOfSort = SortOrder.None;
			// Initialize the CaseInsensitiveComparer object
			ObjectCompare = new CaseInsensitiveComparer();
		}

		// Overrides Compare() of IComparer
		public int Compare(ExtrasItem ex, ExtrasItem ey){
			int compareResult = 0;
			ListViewItem x1 = ex.item;
			ListViewItem y1 = ey.item;
			
			switch(ColumnToSort) {
				case 0:	// name
					compareResult = CompareString(x1.SubItems[0].Text, y1.SubItems[0].Text); 
					break;
				case 1:	// extensions
					compareResult = CompareString(x1.SubItems[1].Text, y1.SubItems[1].Text); 
					break;
				case 2:	// version id
					compareResult = CompareString(x1.SubItems[2].Text, y1.SubItems[2].Text); 
					break;
				case 3:	// content
					compareResult = CompareString(x1.SubItems[3].Text, y1.SubItems[3].Text); 
					break;
				case 4:	// size
					// The Tag must hold a boxed Int64; unboxing null or any other type throws an
					// exception.
					Int64 v1 = (Int64)x1.SubItems[4].Tag;
					Int64 v2 = (Int64)y1.SubItems[4].Tag;
					compareResult = CompareLong(v1, v2); 
					break;
				// Columns 5 and 6 share one branch, so both sort by the DateTime in sub-item 5's
				// Tag.
				case 5: // delete marker
				case 6:	// date
					DateTime a = (DateTime) x1.SubItems[5].Tag; 
					DateTime b = (DateTime) y1.SubItems[5].Tag; 
					compareResult = CompareDateTime(a, b);
					break;
			}
			if (OrderOfSort == SortOrder.Ascending){
				return compareResult;
			}
			else if (OrderOfSort == SortOrder.Descending){
				return (-compareResult);
			}
			else{
				return 0;
			}
		}

		public int CompareDateTime(DateTime firstDate, DateTime secondDate) {
			return DateTime.Compare(firstDate, secondDate);
		}

		public int CompareLong(Int64 firstValue, Int64 secondValue)	{
			// For example, 10 and 3 give 1, 3 and 10 give -1, and equal values give 0.
			return firstValue == secondValue ? 0 : (firstValue > secondValue ? 1 : -1);
		}

		public int CompareString(string sx, string sy) {
			return ObjectCompare.Compare(sx, sy);
		}


		public int SortColumn{
			set{
				ColumnToSort = value;
			}
			get{
				return ColumnToSort;
			}
		}

		public SortOrder Order{
			set{
				OrderOfSort = value;
			}
			get{
				return OrderOfSort;
			}
		}

	}
}
