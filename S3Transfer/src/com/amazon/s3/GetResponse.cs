/*
 * Wraps an S3 GET response. getTheResponse has the base class perform the request, then
 * GetGetResponse builds an S3Object whose metadata is every named response header.
 * extractMetadataStripped is a separate helper that removes Utils.METADATA_PREFIX from header
 * names. GetResponseStream gives the body for reading.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.IO;

namespace com.amazon.s3
{
    public class GetResponse : Response
    {
        private S3Object obj;

        public S3Object Object
        {
            get { return obj; }
        }

        public GetResponse()
        {
        }


        /// <summary>
        /// Reads headers from response, which getAResponse fills first, so getTheResponse calls
        /// this second.
        /// </summary>
        public GetResponse GetGetResponse()
        {
            SortedList meta = extractMetadata(response);     

            this.obj = new S3Object("", meta);      

            return this;
        }

        public GetResponse getTheResponse(System.Net.WebRequest request)
        {
            base.getAResponse(request);

            GetGetResponse();

            return this;
        }

        private static SortedList extractMetadata(System.Net.WebResponse response)
        {
            SortedList meta = new SortedList();
            foreach (string key in response.Headers.Keys)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    meta.Add(key, response.Headers[key]);
                }
            }
            return meta;
        }

        /// <summary>
        /// Keys that start with the prefix lose it, and other keys are kept as they are. If a
        /// stripped key equals a key already added, SortedList.Add throws ArgumentException.
        /// </summary>
        public static SortedList extractMetadataStripped(SortedList unstripped)
        {
            SortedList meta = new SortedList();
            foreach (string key in unstripped.Keys)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    if (key.StartsWith(Utils.METADATA_PREFIX))
                    {
                        string newKey = key.Substring(Utils.METADATA_PREFIX.Length);
                        meta.Add(newKey, unstripped[key]);
                    }
                    else
                    {
                        meta.Add(key, unstripped[key]);
                    }
                }
            }
            return meta;
        }

        public Stream GetResponseStream()
        {
            return response.GetResponseStream();
        }
    }
}
