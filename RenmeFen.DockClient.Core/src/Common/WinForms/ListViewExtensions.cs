/*
 * Extension methods that rebuild a ListView's groups from one column's text and set column widths
 * to fill the client width less a vertical scroll bar's width. Each method returns at once for a
 * null view or a view with no columns. Widths set by the two auto-resize methods never go below
 * the shared MinimumColumnWidth, while ResizeColumns only keeps widths from going below zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static System.Windows.Forms.ListView;

namespace Common.WinForms {
  public static class ListViewExtensions {
    /// <summary>
    /// Lower bound for widths set by AutoResizeLastColumn and AutoResizeAllColumns; being static,
    /// it is shared by every list view.
    /// </summary>
    public static int MinimumColumnWidth = 30;

    public static void GroupByColumn(this ListView listView, int columnIndex, SortOrder sortOrder, IComparer<string> comparer = null, string groupNameFormat = "{0}") {
      if (listView == null) {
        return;
      }
      if (columnIndex < 0 || columnIndex >= listView.Columns.Count) {
        return;
      }
      listView.BeginUpdate();
      listView.Groups.Clear();
      var items = listView.Items.OfType<ListViewItem>();

      // GroupBy keeps keys in the order they first occur, so sorting first makes the groups come
      // out sorted. Example: column texts b, a, b in ascending order give group a with 1 item,
      // then group b with 2. A null comparer means the default string comparer.
      IEnumerable<IGrouping<string, ListViewItem>> groups;
      switch (sortOrder) {
      case SortOrder.Ascending:
        groups = items.OrderBy(x => x.SubItems[columnIndex].Text, comparer).GroupBy(x => x.SubItems[columnIndex].Text);
        break;
      case SortOrder.Descending:
        groups = items.OrderByDescending(x => x.SubItems[columnIndex].Text, comparer).GroupBy(x => x.SubItems[columnIndex].Text);
        break;
      case SortOrder.None:
      default:
        groups = items.GroupBy(x => x.SubItems[columnIndex].Text);
        break;
      }
      int groupIndex = 0;
      foreach (var group in groups) {
        // groupNameFormat may use {0} for the column text, {1} for the item count and {2} for the
        // group's position. The group's key is only that position as text.
        string groupName = string.Format(groupNameFormat, group.Key, group.Count(), groupIndex);
        var g = listView.Groups.Add((groupIndex++).ToString(), groupName);
        foreach (var item in group) {
          item.Group = g;
        }
      }
      listView.EndUpdate();
    }

    public static void AutoResizeLastColumn(this ListView listView) {
      if (listView == null) {
        return;
      }
      int columns = listView.Columns.Count;
      if (columns == 0) {
        return;
      }
      int totalWidth = 0;
      for (int i = 0; i < columns - 1; ++i) {
        totalWidth += listView.Columns[i].Width;
      }
      // Example: a client width of 500, a scroll bar of 17 and other columns of 100 and 150 give
      // 233. A negative remainder becomes MinimumColumnWidth.
      int remainingWidth = listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - totalWidth;
      listView.Columns[columns - 1].Width = Math.Max(MinimumColumnWidth, remainingWidth);
    }

    public static void AutoResizeAllColumns(this ListView listView) {
      if (listView == null) {
        return;
      }
      int columns = listView.Columns.Count;
      if (columns == 0) {
        return;
      }
      // Integer division drops the remainder: 483 over 4 columns gives 120 each.
      int width = (listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / columns;
      width = Math.Max(MinimumColumnWidth, width);
      listView.BeginUpdate();
      for (int i = 0; i < columns; i++) {
        listView.Columns[i].Width = width;
      }
      listView.EndUpdate();
    }

    public static void ResizeColumns(this ListView listView, params float[] columnWidths) {
      if (listView == null) {
        return;
      }
      int columns = listView.Columns.Count;
      if (columns == 0) {
        return;
      }
      if (columnWidths == null || columnWidths.Length == 0) {
        return;
      }
      int totalWidth = listView.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
      listView.BeginUpdate();
      for (int i = 0; i < columns && i < columnWidths.Length; ++i) {
        // Each value is a fraction of the usable width: with 483 and fractions 0.25 and 0.75, the
        // columns get 120 and 362 because the cast truncates. Extra fractions are ignored, columns
        // without a fraction keep their width, and negative fractions give 0.
        listView.Columns[i].Width = (int)Math.Max(0, totalWidth * columnWidths[i]);
      }
      listView.EndUpdate();
    }
  }
}
