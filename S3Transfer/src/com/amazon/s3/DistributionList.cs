/*
 * Plain records for a page of distribution summaries. DistributionList carries the paging fields
 * and the summaries in reply order, and each DistributionSummary flattens a distribution with its
 * origin, CNAME, comment and enabled flag.
 */
using System;
using System.Collections.Generic;

namespace com.amazon.s3
{
    public class DistributionList
    {
        public DistributionList() {}

        public string  Marker;
        public string  NextMarker;
        public int     MaxItems;
        public string  sMaxItems;
        public bool    IsTruncated;
        public string  sIsTruncated;
        public List<DistributionSummary> ListDistributionSummary;
    }

    public class DistributionSummary
    {
        public DistributionSummary() { }

        public string  Id;
        public string  Status;
        public DateTime LastModifiedTime;
        public string  sLastModifiedTime;
        public string  DomainName;
        public string  Origin;
        public string  Cname;
        public string  Comment;
        public bool Enabled;
        public string sEnabled;
    }
}
