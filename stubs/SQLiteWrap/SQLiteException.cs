// Stand-in for SQLiteException of the SQLite wrapper SQLiteWrap.NET, which is not here: raised by
// SQLiteClient when SQLite refuses a statement or a file; the message is SQLite's own.
using System;

namespace SQLiteWrap.NET
{
    public class SQLiteException : Exception
    {
        public SQLiteException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
