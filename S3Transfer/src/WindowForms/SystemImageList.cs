/*
 * The icon lists of the explorer list views. Windows keeps one system image list of file icons
 * that all programs share; here a WinForms ImageList of blank icons stands in for it, one icon per
 * kind of item: a folder, a special shell folder ("::" path) and a file of each extension. As in
 * the system list, an index means the same kind in every size, so all SystemImageList objects
 * share one table of kinds and each adds a blank icon of its own size when a new kind appears.
 * SystemImageListHelper puts a list on a ListView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WindowForms
{
    public class SystemImageList
    {
        /// <summary>
        /// The index of each kind met so far, shared by all sizes, and the lists to keep in step.
        /// </summary>
        private static readonly Dictionary<string, int> kinds = new Dictionary<string, int>();
        private static readonly List<SystemImageList> lists = new List<SystemImageList>();

        private readonly ImageList imageList;
        private readonly SystemImageListSize size;

        public SystemImageList(SystemImageListSize size)
        {
            this.size = size;
            int pixels = size == SystemImageListSize.SmallIcons ? 16 :
                         size == SystemImageListSize.LargeIcons ? 32 : 48;
            imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(pixels, pixels);
            lock (kinds)
            {
                for (int i = 0; i < kinds.Count; i++)
                    imageList.Images.Add(Blank(pixels));
                lists.Add(this);
            }
        }

        internal ImageList ImageList
        {
            get { return imageList; }
        }

        internal SystemImageListSize ListSize
        {
            get { return size; }
        }

        /// <summary>
        /// The index of the icon for a file name (by its extension) or, when isFolder is true, for
        /// a folder; a "::" name is a special shell folder. A kind met for the first time gets the
        /// next index and a blank icon in every list.
        /// </summary>
        public int IconIndex(string fileName, bool isFolder)
        {
            string kind;
            if (fileName != null && fileName.StartsWith("::"))
                kind = "::";
            else if (isFolder)
                kind = "folder";
            else
                kind = "file" + System.IO.Path.GetExtension(fileName ?? "").ToLowerInvariant();

            lock (kinds)
            {
                int index;
                if (kinds.TryGetValue(kind, out index))
                    return index;
                index = kinds.Count;
                kinds.Add(kind, index);
                foreach (SystemImageList list in lists)
                    list.imageList.Images.Add(Blank(list.imageList.ImageSize.Width));
                return index;
            }
        }

        private static Bitmap Blank(int pixels)
        {
            return new Bitmap(pixels, pixels, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }
    }

    public static class SystemImageListHelper
    {
        /// <summary>
        /// Gives the list view the image list: as its state images when forStateImages is set,
        /// otherwise as its small icons or, for the larger sizes, as its large icons.
        /// </summary>
        public static void SetListViewImageList(ListView listView, SystemImageList sysImageList, bool forStateImages)
        {
            if (forStateImages)
                listView.StateImageList = sysImageList.ImageList;
            else if (sysImageList.ListSize == SystemImageListSize.SmallIcons)
                listView.SmallImageList = sysImageList.ImageList;
            else
                listView.LargeImageList = sysImageList.ImageList;
        }
    }
}
