/*
 * Holds a location string, a canned string and a mode. The copy constructor and Copy both take all
 * three values from another instance.
 */
using Adapdev.Cryptography;

using S3Transfer;

namespace AmazonFileSystem
{
    public enum S3Type
    {
        /// <summary>
        /// BackUpMode is zero, so a new S3Properties starts in that mode.
        /// </summary>
        BackUpMode = 0,
        PlainMode,
        FlatHierarchyMode,
    }
    public class S3Properties
    {

        string location;
        string canned;
        S3Type mode;

        public string Location { get { return location; } set { location = value; } }
        public string Canned { get { return canned; } set { canned = value; } }
        public S3Type Mode { get { return mode; } set { mode = value; } }

        public S3Properties()
        {
        }
        public S3Properties(S3Properties s3p)
        {
            Canned = s3p.Canned;
            Mode = s3p.Mode;
            Location = s3p.Location;
        }
        /// <summary>
        /// Overwrites this instance in place, so existing references to it see the new values.
        /// </summary>
        public void Copy(S3Properties s3p)
        {
            Canned = s3p.Canned;
            Mode = s3p.Mode;
            Location = s3p.Location;
        }
    }
}
