// Stand-in for SQLiteResultSet of the SQLite wrapper SQLiteWrap.NET, which is not here: the rows one
// Execute yielded. GetRow steps through them while IsMoreData; Rows hands them all over and leaves that
// cursor where it is. Each row is an ArrayList of strings (null for NULL).
using System.Collections;

namespace SQLiteWrap.NET
{
    public class SQLiteResultSet
    {
        private readonly ArrayList rows;
        private int next;

        internal SQLiteResultSet(ArrayList rows)
        {
            this.rows = rows;
        }

        public ArrayList Rows
        {
            get { return rows; }
        }

        public bool IsMoreData
        {
            get { return next < rows.Count; }
        }

        public ArrayList GetRow()
        {
            if (next >= rows.Count)
                return null;
            return (ArrayList)rows[next++];
        }
    }
}
