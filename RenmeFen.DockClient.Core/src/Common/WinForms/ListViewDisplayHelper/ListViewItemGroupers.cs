using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common.Utility;

namespace Common.WinForms.ListViewDisplayHelper
{
	/// <summary>
	/// Groups a list view's items by a column's text. Groups are named by that text and ordered by
	/// GroupSorter (natural order of the names by default), reversed for SortOrder.Descending.
	/// </summary>
	public class ListViewItemColumnGrouper
	{
		public ListViewItemColumnGrouper(ListView listView, int column) : this(listView, SortOrder.Ascending, column) { }

		public ListViewItemColumnGrouper(ListView listView, SortOrder sortOrder, int column)
		{
			ListView = listView;
			SortOrder = sortOrder;
			Column = column;
		}

		protected ListView ListView { get; }

		public SortOrder SortOrder { get; }

		public int Column { get; }

		/// <summary>
		/// Headers read "Column: name" instead of "name".
		/// </summary>
		public bool PrependColumnHeader { get; set; } = true;

		/// <summary>
		/// Headers end with the group's item count, "name (3)".
		/// </summary>
		public bool AppendItemCount { get; set; } = true;

		protected virtual IComparer<ListViewGroup> GroupSorter { get; } = new GroupNameComparer();

		protected virtual string GroupName(ListViewItem item)
		{
			return Column < item.SubItems.Count ? item.SubItems[Column].Text : string.Empty;
		}

		/// <summary>
		/// Builds the groups of all items and shows them.
		/// </summary>
		public void GroupItems()
		{
			var items = ListView.Items.Cast<ListViewItem>().ToList();
			var groups = items.Select(GroupName).Distinct().Select(x => new ListViewGroup(x, x)).ToList();

			groups.Sort(GroupSorter);
			if (SortOrder == SortOrder.Descending)
				groups.Reverse();

			ListView.BeginUpdate();
			ListView.Groups.Clear();
			ListView.Groups.AddRange(groups.ToArray());
			foreach (var item in items)
				item.Group = ListView.Groups[GroupName(item)];
			UpdateHeaders();
			ListView.ShowGroups = true;
			ListView.EndUpdate();
		}

		/// <summary>
		/// Puts one (added or changed) item into its group; a new group rebuilds all groups, so
		/// that it takes its place in the order.
		/// </summary>
		public void SetItemGroup(ListViewItem item)
		{
			var group = ListView.Groups[GroupName(item)];
			if (group == null)
			{
				GroupItems();
				return;
			}

			item.Group = group;
			foreach (var empty in ListView.Groups.Cast<ListViewGroup>().Where(x => x.Items.Count == 0).ToList())
				ListView.Groups.Remove(empty);
			UpdateHeaders();
		}

		private void UpdateHeaders()
		{
			foreach (ListViewGroup group in ListView.Groups)
			{
				group.Header = (PrependColumnHeader && Column < ListView.Columns.Count ? ListView.Columns[Column].Text + ": " : string.Empty) +
					group.Name + (AppendItemCount ? $" ({group.Items.Count})" : string.Empty);
			}
		}

		private class GroupNameComparer : IComparer<ListViewGroup>
		{
			private readonly AlphanumericComparer _comparer = new AlphanumericComparer();

			public int Compare(ListViewGroup x, ListViewGroup y) => _comparer.Compare(x.Name, y.Name);
		}
	}

	/// <summary>
	/// Groups by the first character of a column's text ("A", "B", ...).
	/// </summary>
	public class ListViewItemCharacterColumnGrouper : ListViewItemColumnGrouper
	{
		public ListViewItemCharacterColumnGrouper(ListView listView, SortOrder sortOrder, int column) : base(listView, sortOrder, column) { }

		protected override string GroupName(ListViewItem item)
		{
			string text = base.GroupName(item);
			return text.Length > 0 ? char.ToUpper(text[0]).ToString() : text;
		}
	}
}
