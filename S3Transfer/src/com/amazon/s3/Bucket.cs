/*
 * Holds one bucket's name and creation date, given directly or read from an XML element. Child
 * elements named exactly Name and CreationDate are read and others are ignored. A missing child
 * leaves its field null or at the default date.
 */
using System;
using System.Web;
using Util;




using System.Xml;

namespace com.amazon.s3
{
   public class Bucket
   {
      string name;
      DateTime creationDate;

      public string Name
      {
         get
         {
            return name;
         }
      }

      public DateTime CreationDate
      {
         get
         {
            return creationDate;
         }
      }
      public Bucket(string name, DateTime creationDate)
      {
         this.name = name;
         this.creationDate = creationDate;
      }
      public Bucket(XmlNode node)
      {
         foreach (XmlNode aNode in node.ChildNodes)
         {
            if (aNode.Name.Equals("Name"))
            {
               this.name = aNode.InnerText;
            }
            else if (aNode.Name.Equals("CreationDate"))
            {
               this.creationDate = Ut.DateParse(aNode.InnerText);
            }
         }
      }
   }
}
