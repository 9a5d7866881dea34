/*
 * IComparer that sorts a ListView by the text of one column. The constructor subscribes to column
 * clicks and installs itself as the list's sorter. Each click on the current column flips the
 * order, and a click on another column switches to it in ascending order, after which the list is
 * sorted again.
 */
namespace Common.WinForms
{
    using System.Windows.Forms;
    using System.Collections;
    using Common.Utility;

    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Compares the two subitem texts.
        /// </summary>
        private AlphanumericComparer ObjectCompare = new AlphanumericComparer();

        /// <summary>
        /// SortColumn starts at 0 and Order at None, so every comparison returns 0 until a column
        /// is clicked.
        /// </summary>
        public ListViewColumnSorter(ListView listView)
        {
            listView.ColumnClick += ColumnClick;
            listView.ListViewItemSorter = this;
        }

        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            compareResult = ObjectCompare.Compare(
                listviewX.SubItems[SortColumn].Text,
                listviewY.SubItems[SortColumn].Text);

            if (Order == SortOrder.Ascending)
                return compareResult;

            if (Order == SortOrder.Descending)
                return (-compareResult);

            // Order None treats all items as equal.
            return 0;
        }



        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        private void ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == SortColumn)
            {
                // From None or Descending the order becomes Ascending, so the first click on
                // column 0 sorts ascending.
                if (Order == SortOrder.Ascending)
                    Order = SortOrder.Descending;
                else
                    Order = SortOrder.Ascending;
            }
            else
            {
                SortColumn = e.Column;
                Order = SortOrder.Ascending;
            }

            (sender as ListView).Sort();
        }
    }
}
