/*
 * Lists known bucket applications, with UnknownApplication as zero.
 */
using Util;
using AmazonFileSystem;

namespace AmazonFileSystem
{
    public enum BucketApplication { UnknownApplication = 0, S3Fox, JungleDisk}
}
