/*
 * Plain records for a distribution and its configuration, filled field by field by the response
 * readers. Each s-prefixed string keeps the raw text beside its parsed value.
 */
using System;

namespace com.amazon.s3
{
    public class Distribution
    {
        public Distribution() { }
        public string Id;
        public string Status;
        public DateTime LastModifiedTime;
        public string sLastModifiedTime;
        public string DomainName;

        public DistributionConfig DistributionConfig;
    }

    public class DistributionConfig
    {
        /// <summary>
        /// The full constructor derives sEnabled as "true" or "false" from Enabled; the empty one
        /// leaves the strings null and Enabled false.
        /// </summary>
        public DistributionConfig(string _Origin, string _CallerReference, string _Cname, string _Comment, bool _Enabled)
        {
            Origin = _Origin;
            CallerReference = _CallerReference;
            Cname = _Cname;
            Comment = _Comment;
            Enabled = _Enabled;
            sEnabled = Enabled ? "true" : "false";
        }
        public DistributionConfig() { }

        public string Origin;
        public string CallerReference;
        public string Cname;
        public string Comment;
        public bool Enabled;
        public string sEnabled;
    }
}
