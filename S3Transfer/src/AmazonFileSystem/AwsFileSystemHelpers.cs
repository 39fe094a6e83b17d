/*
 * Parses and formats S3 path strings of the form "/$/bucket/key...", and holds a log text with an
 * optional order for error handlers. BucketAndKeyName keeps the raw name and splits it only when
 * needed: BucketName, KeyName and FileName call Init on first use. Setting NameS3 clears the init
 * flag, so the next read parses the name again. Parent and DisplayNameS3 work on the raw string
 * directly, without parsing it.
 */
using System;
using System.IO;
using System.Text;
using ThreadMessagesSpace;

namespace AmazonFileSystem
{
    // EHandlerParams
    public class EHandlerParams
    {
        public string LogRequest;
        public Order  order;

        public EHandlerParams(string req)
        {
            LogRequest = req;
            order = null;
        }

        /// <summary>
        /// The preamble comes first and is joined to the request with one space, so preamble "GET"
        /// and request "obj" give "GET obj".
        /// </summary>
        public EHandlerParams(string req, string preamble)
        {
            LogRequest = preamble + " " + req;
            order = null;
        }

        public EHandlerParams(string req, Order ord)
        {
            LogRequest = req;
            order = ord;
        }
    }

    public class BucketAndKeyName
    {
        private static string rooty = "/$/";
        private static string bucketRooty = "/";
        private static string keyRooty = "/";
        private string S3Name;
        private string bucketName;
        private string keyName;
        private bool init;

        public BucketAndKeyName()
        {
            S3Name = BucketAndKeyName.rooty;
            bucketName = bucketRooty;
            keyName = keyRooty;
            init = false;
        }

        /// <summary>
        /// Only "/" and the root "/$/" are resolved here; any other name leaves init false, so the
        /// first property read parses it.
        /// </summary>
        public BucketAndKeyName(string name)
        {

            this.S3Name = name;

            if (this.S3Name == "/")
            {
                bucketName = "/";
                keyName = "/";
                init = true;
                return;
            }
            
            if (this.S3Name == BucketAndKeyName.rooty)
            {
                bucketName = BucketAndKeyName.bucketRooty;
                keyName = BucketAndKeyName.keyRooty;
                init = true;
            }
        }

        /// <summary>
        /// Splitting "/$/bucket/a/b" on '/' gives "", "$", "bucket", "a", "b": index 2 becomes the
        /// bucket and the rest are joined again as "/a/b". A name with exactly three parts, such as
        /// "/$/", returns without changing the fields.
        /// </summary>
        public void Init(string name)
        {
            this.init = true;

            if (string.IsNullOrEmpty(name)) return;

            string[] objName = name.Split("/".ToCharArray());
            if (objName.Length == 3) return;
            if (objName.Length < 3) { bucketName = bucketRooty; keyName = keyRooty; return; }   // the plain root "/", as the constructor takes it

            this.bucketName = objName[2];

            // After this loop keyName always starts with "/"; for "/$/bucket/" the single empty
            // part gives keyName "/".
            this.keyName = "";
            for (int i=3; i<objName.Length; i++)
            {
                this.keyName = keyName + "/"  + objName[i];
            }
            if (string.IsNullOrEmpty(keyName)) keyName = "/";
        }

        public string BucketName
        {
            get
            {
                if (!init) Init(this.S3Name);

                return bucketName;
            }
        }

        public string KeyName
        {
            get
            {
                if (!init) Init(this.S3Name);

                // Removes the leading slash that keyName keeps internally, so "/a/b" reads as
                // "a/b" and a root key "/" becomes empty.
                return keyName.Substring(1);
            }
        }       

        public string DisplayNameS3
        {
            get 
            {
                // Drops the first two characters, so "/$/bucket/a" is shown as "/bucket/a".
                if (this.S3Name.Length > 2)
                    return S3Name.Substring(2);
                else
                   return this.S3Name;
            }
        }
        
        public string NameS3
        {
            set 
            { 
                this.S3Name = value;
                init = false;
            }

            get { return this.S3Name; }
        }

        public string FileName
        {
            get
            {
                if (!init) Init(this.S3Name);

                // A root or bucket-only name has no key part, so the bucket name is returned as
                // the file name.
                if (this.keyName == null) return this.BucketName;
                if (this.keyName == "/") return this.BucketName;

                // A folder key such as "a/b/" loses its trailing slash first, so Path.GetFileName
                // gives "b" and not an empty string.
                if (this.keyName.EndsWith("/"))
                    return Path.GetFileName(KeyName.Substring(0, KeyName.Length - 1));
                else
                    return Path.GetFileName(KeyName);
               
             }
        }

        /// <summary>
        /// Returns the raw name up to and including the previous separator, so "/$/bucket/a/b"
        /// gives "/$/bucket/a/". The folder form "/$/bucket/a/" gives "/$/bucket/", because its
        /// trailing empty part is skipped first.
        /// </summary>
        public string Parent
        {
            get
            {
                // The parent of the root is the plain "/", not the root itself.
                if (S3Name == BucketAndKeyName.rooty)
                    return "/";


                string[] names = this.S3Name.Split("/".ToCharArray());

                int parentEndWith = names.Length;

                if (parentEndWith < 2)
                    return rooty;

                parentEndWith--;

                if (string.IsNullOrEmpty(names[names.Length - 1]))
                {
                    if (parentEndWith < 2)
                        return rooty;
                    parentEndWith--;
                }

                StringBuilder parent = new StringBuilder();

                for (int i = 0; i < parentEndWith; i++)
                    parent.Append(names[i] + "/");
            

                return parent.ToString();
            }
        }
    }
}
