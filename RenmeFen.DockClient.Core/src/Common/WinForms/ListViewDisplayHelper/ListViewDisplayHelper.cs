/*
 * Builds drop-down menus that switch a list view's view, sorter and grouper, and keeps the current
 * choices checked. Each Add method stores the choice in a list and adds a menu item whose Tag is
 * that choice. Sorters and groupers are also added to their column's menu. Every change goes
 * through SetView, SetSorter or SetGrouper, which update the list view and then call UpdateChecks.
 * The order in which sorters and groupers are added fixes the indexes that SaveState writes and
 * LoadState reads, so saving and loading need the same order of registration.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms.ListViewDisplayHelper
{
	/// <summary>
	/// Menus that change a list view's view, sorting and grouping: ViewContextMenu,
	/// SorterContextMenu and GrouperContextMenu (null while empty), and per column a menu with that
	/// column's sorters and groupers, shown when its header is clicked. The choices made can be
	/// saved and restored as text.
	/// </summary>
	public class ListViewDisplayHelper
	{
		private readonly ListView _listView;
		private readonly List<View> _views = new List<View>();
		private readonly List<ListViewItemSorter> _sorters = new List<ListViewItemSorter>();
		private readonly List<ListViewItemColumnGrouper> _groupers = new List<ListViewItemColumnGrouper>();
		private View _defaultView;
		private ListViewItemSorter _defaultSorter;
		private ListViewItemColumnGrouper _defaultGrouper;
		private ListViewItemSorter _sorter;
		private ListViewItemColumnGrouper _grouper;

		public ListViewDisplayHelper(ListView listView)
		{
			_listView = listView;
			// The default view is the one the list view had at construction, unless a view is
			// later added with isDefault.
			_defaultView = listView.View;
			listView.ColumnClick += (s, e) =>
			{
				// Columns with no sorter or grouper have no menu, so clicking their header does
				// nothing.
				if (ColumnContextMenus.TryGetValue(e.Column, out var menu))
					menu.Show(Cursor.Position);
			};
		}

		public ToolStripDropDown ViewContextMenu { get; private set; }
		public ToolStripDropDown SorterContextMenu { get; private set; }
		public ToolStripDropDown GrouperContextMenu { get; private set; }
		public IDictionary<int, ContextMenuStrip> ColumnContextMenus { get; } = new Dictionary<int, ContextMenuStrip>();

		public ToolStripItem CurrentViewMenuItem => ViewContextMenu?.Items.OfType<ToolStripMenuItem>().FirstOrDefault(x => x.Tag is View view && view == _listView.View);

		public void AddListViewChangeView(string text, Image image, View view, bool isDefault = false)
		{
			_views.Add(view);
			// The menu is created on the first call, so ViewContextMenu stays null until a view is
			// added.
			AddItem(ViewContextMenu = ViewContextMenu ?? new ContextMenuStrip(), text, image, view, () => SetView(view));
			if (isDefault)
			{
				_defaultView = view;
				SetView(view);
			}
		}

		public void AddListViewItemSorter(string text, Image image, ListViewItemSorter sorter, int column, bool isDefault = false)
		{
			_sorters.Add(sorter);
			AddItem(SorterContextMenu = SorterContextMenu ?? new ContextMenuStrip(), text, image, sorter, () => SetSorter(sorter));
			// The same sorter object is the Tag in both menus, so UpdateChecks checks both entries
			// together.
			AddItem(ColumnMenu(column), text, image, sorter, () => SetSorter(sorter));
			if (isDefault)
			{
				_defaultSorter = sorter;
				SetSorter(sorter);
			}
		}

		public void AddListViewItemGrouper(string text, Image image, ListViewItemColumnGrouper grouper, int column, bool isDefault = false)
		{
			_groupers.Add(grouper);
			AddItem(GrouperContextMenu = GrouperContextMenu ?? new ContextMenuStrip(), text, image, grouper, () => SetGrouper(grouper));
			AddItem(ColumnMenu(column), text, image, grouper, () => SetGrouper(grouper));
			if (isDefault)
			{
				_defaultGrouper = grouper;
				SetGrouper(grouper);
			}
		}

		/// <summary>
		/// Separates the sorters and groupers from the items added after them.
		/// </summary>
		public void AddListViewItemSeparators()
		{
			// Only menus that exist at the time of the call get a separator, and the sorter menu
			// never gets one. Call this after the column's sorters and groupers are registered.
			foreach (var menu in ColumnContextMenus.Values.Concat(new[] { GrouperContextMenu }).Where(x => x != null))
				menu.Items.Add(new ToolStripSeparator());
		}

		public void AddListViewItemClearGroups(string text, Image image)
		{
			foreach (var menu in ColumnContextMenus.Values.Concat(new[] { GrouperContextMenu }).Where(x => x != null))
				AddItem(menu, text, image, null, () => SetGrouper(null));
		}

		public void AddListViewAutoResizeColumns(string text, Image image)
		{
			foreach (var menu in ColumnContextMenus.Values.Concat(new[] { ViewContextMenu }).Where(x => x != null))
				AddItem(menu, text, image, null, () => _listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent));
		}

		/// <summary>
		/// Switches to the next added view and returns its menu item.
		/// </summary>
		public ToolStripItem CycleView()
		{
			if (_views.Count == 0)
				return null;

			// A view not in the list gives IndexOf -1, which starts over at the first view. With
			// views [Details, List, Tile] and List current, (1+1)%3 picks Tile, and Tile wraps to
			// Details.
			SetView(_views[(_views.IndexOf(_listView.View) + 1) % _views.Count]);
			return CurrentViewMenuItem;
		}

		/// <summary>
		/// Puts an added or changed item into its group, when the items are grouped.
		/// </summary>
		public void SetItemGroup(ListViewItem item)
		{
			_grouper?.SetItemGroup(item);
		}

		/// <summary>
		/// "view;sorter;grouper", the sorter and grouper by their index in the order added (-1 for
		/// none).
		/// </summary>
		public string SaveState()
		{
			// For example, Details with the first sorter and no grouper gives "1;0;-1".
			return string.Join(";", (int)_listView.View, _sorters.IndexOf(_sorter), _groupers.IndexOf(_grouper));
		}

		public void LoadState(string state)
		{
			// Null, a wrong part count or a non-number part returns without changing anything.
			var parts = (state ?? string.Empty).Split(';');
			if (parts.Length != 3 || !int.TryParse(parts[0], out int view) || !int.TryParse(parts[1], out int sorter) ||
				!int.TryParse(parts[2], out int grouper))
				return;

			SetView((View)view);
			// An index out of range clears the sorter instead of throwing, for example when fewer
			// sorters are registered than when the state was saved.
			SetSorter(sorter >= 0 && sorter < _sorters.Count ? _sorters[sorter] : null);
			SetGrouper(grouper >= 0 && grouper < _groupers.Count ? _groupers[grouper] : null);
		}

		public void ResetState()
		{
			SetView(_defaultView);
			// When nothing was added with isDefault, the defaults are null, so a reset removes
			// sorting and grouping.
			SetSorter(_defaultSorter);
			SetGrouper(_defaultGrouper);
		}

		private ContextMenuStrip ColumnMenu(int column)
		{
			if (!ColumnContextMenus.TryGetValue(column, out var menu))
				ColumnContextMenus[column] = menu = new ContextMenuStrip();
			return menu;
		}

		private void AddItem(ToolStripDropDown menu, string text, Image image, object choice, Action action)
		{
			menu.Items.Add(new ToolStripMenuItem(text, image, (s, e) => action()) { Tag = choice });
		}

		private void SetView(View view)
		{
			_listView.View = view;
			UpdateChecks();
		}

		private void SetSorter(ListViewItemSorter sorter)
		{
			_sorter = sorter;
			// Assigning ListViewItemSorter makes the list view sort its items again at once.
			_listView.ListViewItemSorter = sorter;
			UpdateChecks();
		}

		private void SetGrouper(ListViewItemColumnGrouper grouper)
		{
			_grouper = grouper;
			if (grouper == null)
				_listView.Groups.Clear();
			else
				grouper.GroupItems();
			// GroupItems already turns groups on, so this line only matters when grouping is
			// cleared.
			_listView.ShowGroups = grouper != null;
			UpdateChecks();
		}

		/// <summary>
		/// Checks the menu items of the current view, sorter and grouper.
		/// </summary>
		private void UpdateChecks()
		{
			var menus = ColumnContextMenus.Values.Concat(new[] { ViewContextMenu, SorterContextMenu, GrouperContextMenu });
			foreach (var item in menus.Where(x => x != null).SelectMany(x => x.Items.OfType<ToolStripMenuItem>()))
				item.Checked = item.Tag != null && (item.Tag.Equals(_listView.View) || item.Tag == _sorter || item.Tag == _grouper);
		}
	}
}
