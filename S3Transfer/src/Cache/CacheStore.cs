/*
 * Pairs a folder-items source with a bUTC flag that every new instance starts as false.
 */
using BaseFileSystem;

namespace Cache
{
    public class CacheStore
    {

        public IBaseFolderItems sfi;
        public bool bUTC;

        public CacheStore(IBaseFolderItems sfi)
        {
            this.sfi = sfi;
            this.bUTC = false;
        }


    }
}
