/*
 * Presents a name-and-type pair as a name holding a changeable value.
 */
using System;

namespace DBSqlSpace
{
    public class NameValue : NameType
    {
        public NameValue(string n, string t) : base(n,t)
        {
        }
        public string Value
        {
            // Value reads and writes through the Type property.
            get { return Type; }
            set { Type = value; }
        }
    }
}
