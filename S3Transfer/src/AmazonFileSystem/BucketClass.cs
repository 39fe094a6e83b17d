/*
 * Maps two enums to and from fixed strings and holds per-bucket settings. The persist helpers
 * translate by position: an enum value's integer indexes its string array, and parsing walks the
 * array while stepping the enum up by one from its first value. BucketClass stores a bucket's
 * names, mode, application, location, two flags and a database status code. It can be cloned field
 * by field and offers two equality checks of different strictness.
 */
namespace AmazonFileSystem
{
    public static class S3TypePersist
    {
        /// <summary>
        /// Indexes the array with the enum's integer value, so a value outside 0 to 2 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string S3TypeToString(AmazonFileSystem.S3Type s3Type)
        {
            return (StringS3Type[(int)s3Type]);
        }

        public static AmazonFileSystem.S3Type StringToS3Type(string str)
        {
            // The loop pairs the i-th string with BackUpMode plus i: "FlatHierarchyMode" is the
            // third entry, reached after two increments. The match is an exact, case-sensitive
            // comparison, and any unmatched string, null included, falls back to BackUpMode.
            AmazonFileSystem.S3Type i = AmazonFileSystem.S3Type.BackUpMode;

            foreach(string s in StringS3Type)
            {
                if (s == str)
                    return i;

                i = ((AmazonFileSystem.S3Type)((int)i + 1));
            }

            return AmazonFileSystem.S3Type.BackUpMode;
        }
        public static string[] StringS3Type = {"BackUpMode","PlainMode","FlatHierarchyMode"};
   
    } 

    public static class BucketApplicationPersist
    {
        public static string BucketApplicationToString(AmazonFileSystem.BucketApplication ba)
        {
            return(StringBucketApplication[(int)ba]);
        }

        public static AmazonFileSystem.BucketApplication StringToBucketApplication(string str)
        {
            // Same positional scheme as StringToS3Type: "S3Fox" returns UnknownApplication plus
            // one, and an unrecognised string returns UnknownApplication.
            AmazonFileSystem.BucketApplication i = AmazonFileSystem.BucketApplication.UnknownApplication;

            foreach(string s in StringBucketApplication)
            {
                if (s == str)
                    return i;

                i = ((AmazonFileSystem.BucketApplication)((int)i + 1));
            }

            return AmazonFileSystem.BucketApplication.UnknownApplication;
        }
        public static string[] StringBucketApplication = {"Unknown","S3Fox","JungleDisk"};
    } 
 

    
    public class BucketClass
    {
        
     
        /// <summary>
        /// Not set by the two-argument constructor, so it stays null until Name is assigned or
        /// copied from another instance.
        /// </summary>
        private string name;

        private string originalName;




        private S3Type s3Type ;

        private BucketApplication bucketApplication ;

        private string locationName = "US";

        private bool sissleBucket = true;


        /// <summary>
        /// Starts as DBBucketClass.DBUninitialised (4) until a caller assigns DBStatus.
        /// </summary>
        private int dBStatus = DBBucketClass.DBUninitialised;

        private bool sissleMkr = true;

        public BucketClass(string originalName, S3Type s3Type)
        {
            this.s3Type = s3Type;
            this.originalName = originalName;
        }

        /// <summary>
        /// Copies all eight fields of bc; bc must not be null.
        /// </summary>
        public BucketClass(BucketClass bc)
        {
            this.locationName = bc.locationName;
            this.s3Type = bc.s3Type;
            this.originalName = bc.originalName;
            this.name = bc.name;
            this.bucketApplication = bc.bucketApplication;
            this.sissleBucket = bc.sissleBucket;
            this.sissleMkr = bc.sissleMkr;
            this.dBStatus = bc.dBStatus;
        }
        public bool SissleMkr
        {
            set { sissleMkr = value; }

            get { return sissleMkr; }
        }

        public string LocationName
        {
            set { locationName = value; }

            get { return locationName; }
        }

        public bool SissleBucket
        {
            set { sissleBucket = value; }

            get { return sissleBucket; }
        }

        public string Name
        {
            set { name = value; }

            get { return name; }
        }

        public string OriginalName
        {
            set { originalName = value; }

            get { return originalName; }
        }

        public S3Type S3Type
        {
            set
            {
                s3Type = value;

            }

            get { return s3Type; }
        }



        public BucketApplication BucketApplication
        {
            set { bucketApplication = value; }

            get { return bucketApplication; }
        }

        

        public int DBStatus
        {
            set { dBStatus = value; }
            get { return dBStatus; }
        }

        /// <summary>
        /// Compares five settings and ignores name, sissleMkr and dBStatus, so two buckets that
        /// differ only in those count as equal; a null argument gives false.
        /// </summary>
        public bool AllEquals(BucketClass p)
        {
            if (p == null) return false;

            if (p.bucketApplication != bucketApplication) return false;
            if (p.sissleBucket != sissleBucket) return false;
            if (p.locationName != locationName) return false;
            if (p.originalName != originalName) return false;
            if (p.s3Type != s3Type) return false;

            return true;
        }

        /// <summary>
        /// Looser than AllEquals: only location, original name and mode must match, so a differing
        /// application or sissleBucket still gives true.
        /// </summary>
        public bool StandardEquals(BucketClass p)
        {
            if (p == null) return false;

       
            if (p.locationName != locationName) return false;
            if (p.originalName != originalName) return false;
            if (p.s3Type != s3Type) return false;

            return true;
        }
    }
}
