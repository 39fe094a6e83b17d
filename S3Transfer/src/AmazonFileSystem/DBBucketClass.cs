/*
 * Holds a bucket's database id and status code, with named status constants and a lookup from code
 * to text. Status copies and comparisons cover only the id and status, never the name.
 */
using System;

namespace AmazonFileSystem
{
    public class DBBucketClass
    {
        public static int DBOk = 1;
        public static int DBFaulty = 2;
        public static int DBIgnore = 3;
        public static int DBUninitialised = 4;
        public static int DBRestore = 5;

        public static String[] StringDBStatus = { "DBOk","DBFaulty","DBIgnore","DBUninitialised","Restore" };

        /// <summary>
        /// Codes start at 1, so the index is shifted down: DBStatusString(3) reads entry 2,
        /// "DBIgnore", and DBRestore (5) reads "Restore"; a code outside 1 to 5 throws.
        /// </summary>
        public static string DBStatusString(int i)
        {
            return StringDBStatus[i - 1];

        }

        private string name;

        private int dBId;

        private int dBStatus = DBUninitialised;



        public DBBucketClass(string name)
        {
            this.name = name;
        }

        public DBBucketClass(DBBucketClass bcDB)
        {
            this.name = bcDB.name;
            this.dBStatus = bcDB.dBStatus;
            this.dBId = bcDB.dBId;

        }


        public string Name
        {
            set
            {
                name = value;

            }

            get { return name; }
        }

        public int DBId
        {
            set{dBId = value;}
            get { return dBId; }
        }
        public int DBStatus
        {
            set { dBStatus = value; }
            get { return dBStatus; }
        }


        /// <summary>
        /// Ignores name, so instances with the same id and status are equal whatever they are
        /// called; null gives false.
        /// </summary>
        public bool DBEquals(DBBucketClass p)
        {
            if (p == null) return false;
            if (p.dBId != dBId) return false;
            if (p.dBStatus != dBStatus) return false;

            return true;
        }

        /// <summary>
        /// Overwrites only id and status and keeps this instance's name; p must not be null.
        /// </summary>
        public void DBCopy(DBBucketClass p)
        {
            dBId = p.dBId;
            dBStatus = p.dBStatus;
        }

    }
}
