using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Common.Utility;

namespace Common.WinForms.ListViewDisplayHelper
{
	/// <summary>
	/// Base of the sorters ListViewDisplayHelper sets as a list view's ListViewItemSorter.
	/// </summary>
	public abstract class ListViewItemSorter : IComparer
	{
		protected ListViewItemSorter(ListView listView, SortOrder sortOrder)
		{
			ListView = listView;
			SortOrder = sortOrder;
		}

		protected ListView ListView { get; }

		public SortOrder SortOrder { get; }

		public int Compare(object x, object y)
		{
			int result = CompareItems((ListViewItem)x, (ListViewItem)y);
			return SortOrder == SortOrder.Descending ? -result : SortOrder == SortOrder.None ? 0 : result;
		}

		protected abstract int CompareItems(ListViewItem x, ListViewItem y);

		/// <summary>
		/// The column's text, empty when the item has no such sub item.
		/// </summary>
		protected static string ColumnText(ListViewItem item, int column)
		{
			return column < item.SubItems.Count ? item.SubItems[column].Text : string.Empty;
		}
	}

	/// <summary>
	/// Sorts by a column's text in natural order ("9" before "10").
	/// </summary>
	public class ListViewItemColumnSorter : ListViewItemSorter
	{
		private static readonly AlphanumericComparer Comparer = new AlphanumericComparer();

		public ListViewItemColumnSorter(ListView listView, SortOrder sortOrder, int column) : base(listView, sortOrder)
		{
			Column = column;
		}

		public int Column { get; }

		protected override int CompareItems(ListViewItem x, ListViewItem y)
		{
			return Comparer.Compare(ColumnText(x, Column), ColumnText(y, Column));
		}
	}

	/// <summary>
	/// Sorts by a column's number ("1,234"); text that is no number sorts before numbers, by text.
	/// </summary>
	public class ListViewItemNumericColumnSorter : ListViewItemColumnSorter
	{
		public ListViewItemNumericColumnSorter(ListView listView, SortOrder sortOrder, int column) : base(listView, sortOrder, column) { }

		protected virtual bool TryParse(string text, out double value)
		{
			return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value);
		}

		protected override int CompareItems(ListViewItem x, ListViewItem y)
		{
			bool xNumber = TryParse(ColumnText(x, Column), out double xValue);
			bool yNumber = TryParse(ColumnText(y, Column), out double yValue);

			if (xNumber && yNumber)
				return xValue.CompareTo(yValue);
			if (xNumber != yNumber)
				return xNumber ? 1 : -1;
			return base.CompareItems(x, y);
		}
	}

	/// <summary>
	/// Sorts by a column's percentage ("45 %").
	/// </summary>
	public class ListViewItemPercentColumnSorter : ListViewItemNumericColumnSorter
	{
		public ListViewItemPercentColumnSorter(ListView listView, SortOrder sortOrder, int column) : base(listView, sortOrder, column) { }

		protected override bool TryParse(string text, out double value)
		{
			return base.TryParse(text.Replace(CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, string.Empty), out value);
		}
	}

	/// <summary>
	/// Sorts by the items' Tag (as T) with TagComparer.
	/// </summary>
	public abstract class ListViewItemTagSorter<T> : ListViewItemSorter where T : class
	{
		protected ListViewItemTagSorter(ListView listView) : this(listView, SortOrder.Ascending) { }

		protected ListViewItemTagSorter(ListView listView, SortOrder sortOrder) : base(listView, sortOrder) { }

		protected abstract IComparer<T> TagComparer { get; }

		protected override int CompareItems(ListViewItem x, ListViewItem y)
		{
			return TagComparer.Compare(x.Tag as T, y.Tag as T);
		}
	}
}
