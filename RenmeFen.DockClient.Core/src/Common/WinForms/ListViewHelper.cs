/*
 * Adds one image to both a ListView's small and large image lists through AddScaledImage and
 * returns the index they share, so a single ImageIndex serves every view.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common.WinForms {
  public static class ListViewHelper {
    public static int AddListViewImage(ListView listView, Image image, ContentAlignment alignment = ContentAlignment.MiddleCenter) {
      if (listView == null || image == null) {
        return -1;
      }
      int index = -1;
      foreach (var imageList in new[] { listView.SmallImageList, listView.LargeImageList }) {
        if (imageList != null) {
          // A list that returns -1 is skipped. Differing indices give -1, and so does a view with
          // neither list.
          int ii = imageList.AddScaledImage(image, alignment);
          if (ii != -1) {
            if (index == -1) {
              index = ii;
            } else {
              if (index != ii) {
                return -1;
              }
            }
          }
        }
      }
      return index;
    }
  }
}
