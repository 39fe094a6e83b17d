/*
 * Keeps four process-wide sorted string maps as static state, each starting empty, that any code
 * can read, fill or replace. Getters hand out the live list, so changes made through one caller
 * are seen by all others until a setter swaps in a new list.
 */
using System.Collections.Generic;

namespace S3Transfer.Forms
{
    public static class ChangeMetaDataClass
    {


        public static SortedList<string, string> ChangeMeta
        {
            set { changeMeta = value; }
            get { return changeMeta; }
        }
        public static SortedList<string, string> AddMeta
        {
            set { addMeta = value; }
            get { return addMeta; }
        }
        public static SortedList<string, string> RemMeta
        {
            set { remMeta = value; }
            get { return remMeta; }
        }
        public static SortedList<string, string> RemStandardMeta
        {
            set { remStdMeta = value; }
            get { return remStdMeta; }
        }

        /// <summary>
        /// SortedList keeps its keys in order and throws on Add of a key already present.
        /// </summary>
        private static SortedList<string, string> addMeta = new SortedList<string, string>();
        private static SortedList<string, string> remMeta = new SortedList<string, string>();
        private static SortedList<string, string> remStdMeta = new SortedList<string, string>();
        private static SortedList<string, string> changeMeta = new SortedList<string, string>();
      
    }

}
