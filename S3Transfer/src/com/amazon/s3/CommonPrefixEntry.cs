/*
 * One CommonPrefixes element of a bucket listing: a "folder" that the delimiter rolled up, e.g.
 * "photos/2009/".
 */
using System;
using System.Xml;

namespace com.amazon.s3
{
    public class CommonPrefixEntry
    {
        private String prefix = null;

        public String Prefix
        {
            get
            {
                return this.prefix;
            }
        }

        /// <summary>
        /// Reads the Prefix child; without one Prefix stays null.
        /// </summary>
        public CommonPrefixEntry(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name.Equals("Prefix"))
                {
                    this.prefix = child.InnerText;
                }
            }
        }
    }
}
