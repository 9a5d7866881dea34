namespace TheBlackRoom.WinForms.Extensions
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using TheBlackRoom.Gfx.Extensions;
    using TheBlackRoom.WinForms.Utility;

    public static class ListView_Extensions
    {
        const int LVM_SETICONSPACING = 0x1000 + 53;

        /// <summary>
        /// Small icon view with groups lays items out in the width of the first column, so that
        /// column is made as wide as the widest item.
        /// </summary>
        public static void FixGroupedSmallIconColumns(this ListView listView)
        {
            if (listView.View != View.SmallIcon || listView.Columns.Count == 0)
                return;

            int width = 0;
            foreach (ListViewItem item in listView.Items)
                width = Math.Max(width, TextRenderer.MeasureText(item.Text, item.Font).Width);

            listView.Columns[0].Width = width + (listView.SmallImageList?.ImageSize.Width ?? 0) + 8;
        }

        /// <summary>
        /// Sets the distance between icons in large icon view (Windows only).
        /// </summary>
        public static void SetIconSpacing(this ListView listView, int horizontal, int vertical)
        {
            NativeMethods.SendMessage(listView, LVM_SETICONSPACING, IntPtr.Zero, (IntPtr)((vertical << 16) | (horizontal & 0xFFFF)));
        }

        /// <summary>
        /// Adds the image, scaled to fit and centred, to the small and the large image list and
        /// returns its index; -1 for no image, no image list or image lists whose counts differ.
        /// </summary>
        public static int AddListViewImage(this ListView listView, Image image)
        {
            int index = -1;
            if (image == null)
                return index;

            foreach (var imageList in new[] { listView.SmallImageList, listView.LargeImageList })
            {
                if (imageList == null)
                    continue;

                var size = new Rectangle(Point.Empty, imageList.ImageSize);
                var bitmap = new Bitmap(size.Width, size.Height);
                using (var g = Graphics.FromImage(bitmap))
                    g.DrawImage(image, new Rectangle(Point.Empty, image.Size).ScaleAspect(size).Align(size, ContentAlignment.MiddleCenter));

                imageList.Images.Add(bitmap);
                if (index != -1 && index != imageList.Images.Count - 1)
                    return -1;
                index = imageList.Images.Count - 1;
            }
            return index;
        }
    }
}
