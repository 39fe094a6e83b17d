/*
 * Lists the calling formats, with PATH as the default zero value.
 */
namespace com.amazon.s3
{
    #region bucketregion
    public enum CallingFormat { PATH=0, SUBDOMAIN, VANITY }
    #endregion
}
