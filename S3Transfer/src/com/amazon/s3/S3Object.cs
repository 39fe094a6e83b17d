/*
 * An object as a reply gives it: its data as text and its headers, keyed by header name.
 */
using System;
using System.Collections;

namespace com.amazon.s3
{
    public class S3Object
    {
        private string data;
        private SortedList metadata;

        public string Data
        {
            get { return this.data; }
        }

        public SortedList Metadata
        {
            get { return this.metadata; }
        }

        public S3Object(string data, SortedList metadata)
        {
            this.data = data;
            this.metadata = metadata;
        }
    }
}
