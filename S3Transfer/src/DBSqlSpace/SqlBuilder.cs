/*
 * Builds SQL statement text by joining strings: create table, insert into ... values, update ...
 * set and select ... from. Each public builder starts from an empty string, calls a header method
 * that overwrites it, appends comma-separated pieces through ref parameters and then adds a tail.
 * Every helper both changes the ref string and returns it, so either result can be used. String
 * values are quoted with their single quotes doubled, while integers, column names, types and
 * table names are appended as given.
 */
using System;
using System.Collections.Generic;


namespace DBSqlSpace
{
   using com.amazon.s3;

   /// <summary>
   /// A column name and its SQL type text, written as "name type" by the List&lt;NameType&gt;
   /// overload of createString.
   /// </summary>
   public class NameType
   {
      string name;
      string type;
      public string Name { get { return name; } set { name = value; } }
      public string Type { get { return type; } set { type = value; } }
      public NameType(string n, string t)
      {
         name = n;
         type = t;
      }
   }

   public class sqlbuilder
   {
      public sqlbuilder()
      {

      }

      /// <summary>
      /// Doubles each single quote so the value can sit between quotes, e.g. it's becomes it''s.
      /// </summary>
      private static string EscapeLiteral(object value)
      {
         string s = Convert.ToString(value);
         return s == null ? null : s.Replace("'", "''");
      }

      public string addComma(ref string strDB)
      {
         strDB += ",";
         return strDB;
      }

      /// <summary>
      /// Joins the names with commas and puts no comma before the first, so an empty array leaves
      /// strDB unchanged.
      /// </summary>
      public string addNames(ref string strDB, string[] Names)
      {
         for (int i = 0; i < Names.Length; i++)
         {
            if (i != 0)
            {
               strDB += ",";
            }
            strDB += Names[i];
         }
         return strDB;
      }
      /// <summary>
      /// Example: table t with pairs (a, 1) and (b, x'y) gives "update t set a = '1',b = 'x''y' ".
      /// Every value is quoted, the text has no where clause and it ends with a space.
      /// </summary>
      public string updateStrings(string table, List<NameValue> nv)
      {
         string insert = "";
         updateHdr(ref insert, table);
         addUpdateValueStrs(ref insert, nv);
         insert += " ";
         return insert;
      }
      public string addUpdateValueStrs(ref string sql, List<NameValue> nv)
      {
         for (int i = 0; i < nv.Count; i++)
         {
            if (i != 0)
            {
               sql += ",";
            }
            sql += nv[i].Name;
            sql += " = ";
            sql += "'";
            sql += EscapeLiteral(nv[i].Value);
            sql += "'";
         }
         return sql;
      }
      /// <summary>
      /// Assigns rather than appends, so anything already in sql is discarded.
      /// </summary>
      public string updateHdr(ref string sql, string table)
      {
         sql = "update ";
         sql += table;
         sql += " set ";
         return sql;
      }
      public string addCreateNames(ref string strDB, string[] Names)
      {
         for (int i = 0; i < Names.Length; i++)
         {
            if (i != 0)
            {
               strDB += ",";
            }
            strDB += Names[i];
         }
         return strDB;
      }

      public string addCreateNames(ref string strDB, List<NameType> nt)
      {
         for (int i = 0; i < nt.Count; i++)
         {
            if (i != 0)
            {
               strDB += ",";
            }
            strDB += nt[i].Name;
            strDB += " ";
            strDB += nt[i].Type;
         }
         return strDB;
      }

      public string addValueInts(ref string insert, int[] Values)
      {
         for (int i = 0; i < Values.Length; i++)
         {
            if (i != 0)
            {
               insert += ",";
            }
            insert += Values[i].ToString();
         }
         return insert;
      }

      /// <summary>
      /// Only the exact text "null" is written bare, as SQL NULL; any other value, "NULL" included,
      /// is quoted and escaped. Example: ["a", "null"] appends 'a',null.
      /// </summary>
      public string addValueStrs(ref string insert, string[] strValues)
      {
         for (int i = 0; i < strValues.Length; i++)
         {
            bool nullOk = strValues[i] != "null";
            if (i != 0)
            {
               insert += ",";
            }
            if (nullOk)
            {
               insert += "'";
               insert += EscapeLiteral(strValues[i]);
            }
            else
            {
               insert += strValues[i];
            }
            if (nullOk)
            {
               insert += "'";
            }
         }
         return insert;
      }

      public string createHdr(ref string create, string table)
      {
         create = "create table ";
         create += table;
         create += " (";
         return create;
      }

      public string createTail(ref string create)
      {
         create += ");";
         return create;
      }

      /// <summary>
      /// Each entry of Names carries its own type text, e.g. table t with ["id int", "n text"]
      /// gives "create table t (id int,n text);".
      /// </summary>
      public string createString(string table, string[] Names, bool defaultInts)
      {
         string create = "";

         createHdr(ref create, table);
         addCreateNames(ref create, Names);
         createTail(ref create);
         return create;
      }
      public string createString(string table, List<NameType> nt)
      {
         string create = "";

         createHdr(ref create, table);
         addCreateNames(ref create, nt);
         createTail(ref create);
         return create;
      }

      public string insertHdr(ref string insert, string table)
      {
         insert = "insert into ";
         insert += table;
         insert += " values (";
         return insert;
      }

      public string insertTail(ref string insert)
      {
         insert += " );";
         return insert;
      }

      /// <summary>
      /// Integers come first, then strings, with a comma between the two groups only when Values is
      /// not empty. Example: [1, 2] and ["a"] give "insert into t values (1,2,'a' );".
      /// </summary>
      public string insertIntsStr(string table, int[] Values, string[] strValues)
      {
         string insert = "";

         insertHdr(ref insert, table);
         addValueInts(ref insert, Values);
         if (Values.Length != 0)
         {
            insert += ",";
         }
         addValueStrs(ref insert, strValues);
         insertTail(ref insert);
         return insert;
      }
      public string insertStrings(string table, string[] Values)
      {
         string insert = "";

         insertHdr(ref insert, table);
         addValueStrs(ref insert, Values);
         insertTail(ref insert);
         return insert;
      }
      public string insertInts(string table, int[] Values)
      {
         string insert = "";

         insertHdr(ref insert, table);
         addValueInts(ref insert, Values);
         insertTail(ref insert);
         return insert;
      }
      public string selectHdr(ref string select)
      {
         select = "select ";
         return select;
      }
      public string selectFrom(ref string select, string table)
      {
         select += " from ";
         select += table;
         select += " ;";
         return select;
      }

      /// <summary>
      /// Example: table t with ["a", "b"] gives "select a,b from t ;".
      /// </summary>
      public string selectString(string table, string[] Names)
      {
         string select = "";
         selectHdr(ref select);
         addNames(ref select, Names);
         selectFrom(ref select, table);
         return select;
      }
   }
}
