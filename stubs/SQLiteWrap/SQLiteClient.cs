// Stand-in for SQLiteClient of the SQLite wrapper SQLiteWrap.NET, which is not here. The work is handed on to
// Mono.Data.Sqlite. Execute runs SQL as given and returns every row it yields, each column as a string
// (null for NULL); a failing statement raises SQLiteException and leaves its text in errorMessage.
using System;
using System.Collections;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace SQLiteWrap.NET
{
    public class SQLiteClient
    {
        private SqliteConnection connection;

        public string errorMessage { get; private set; } = "";

        public void Open(string file)
        {
            // The callers build Windows paths (folder + "\\" + name); the native library gets no path mapping,
            // so on a system whose separator is '/' the backslashes are turned into it.
            if (Path.DirectorySeparatorChar == '/')
                file = file.Replace('\\', '/');
            SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder();
            csb.DataSource = file;
            SqliteConnection con = new SqliteConnection(csb.ConnectionString);
            try
            {
                con.Open();
            }
            catch (DbException e)
            {
                con.Dispose();
                throw Failed(e);
            }
            Close();
            connection = con;
        }

        public void Close()
        {
            if (connection != null)
            {
                connection.Close();
                connection.Dispose();
                connection = null;
            }
        }

        public SQLiteResultSet Execute(string sql)
        {
            errorMessage = "";
            ArrayList rows = new ArrayList();
            try
            {
                using (SqliteCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        do
                        {
                            while (reader.Read())
                            {
                                ArrayList row = new ArrayList(reader.FieldCount);
                                for (int i = 0; i < reader.FieldCount; i++)
                                    row.Add(ColumnText(reader, i));
                                rows.Add(row);
                            }
                        } while (reader.NextResult());
                    }
                }
            }
            catch (DbException e)
            {
                throw Failed(e);
            }
            return new SQLiteResultSet(rows);
        }

        public int LastInsertID()
        {
            SQLiteResultSet rs = Execute("select last_insert_rowid();");
            return int.Parse((string)rs.GetRow()[0]);
        }

        // The column as SQLite stores it, as text. Mono.Data.Sqlite converts by the declared column type;
        // GetString gives the stored text whenever the value is stored as text, else the converted value is
        // written out.
        private static string ColumnText(SqliteDataReader reader, int i)
        {
            object value = reader.GetValue(i);
            if (value == null || value is DBNull)
                return null;
            if (value is string)
                return (string)value;
            if (value is byte[])
                return System.Text.Encoding.UTF8.GetString((byte[])value);
            try
            {
                return reader.GetString(i);
            }
            catch (InvalidCastException)
            {
            }
            if (value is double)
                return ((double)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            if (value is bool)
                return (bool)value ? "1" : "0";
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private SQLiteException Failed(DbException e)
        {
            SqliteException se = e as SqliteException;
            string message = e.Message;
            // Mono.Data.Sqlite puts a general line before SQLite's own text.
            int nl = message.IndexOf('\n');
            if (se != null && nl >= 0)
                message = message.Substring(nl + 1);
            errorMessage = message;
            return new SQLiteException(message, e);
        }
    }
}
