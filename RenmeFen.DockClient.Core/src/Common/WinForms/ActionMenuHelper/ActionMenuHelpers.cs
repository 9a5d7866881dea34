using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.WinForms.ActionMenuHelper
{
	/// <summary>
	/// Acts on the first selected item; AddAction&lt;T&gt; passes the item's Tag when it is a T.
	/// </summary>
	public class ListViewActionMenuHelper : ActionMenuHelperBase<ListView, ListViewItem>
	{
		public ListViewActionMenuHelper(ListView listView) : base(listView) { }

		protected override bool IsItemSelected => Control.SelectedItems.Count > 0;

		protected override ListViewItem SelectedItem => Control.SelectedItems.Count > 0 ? Control.SelectedItems[0] : null;

		public new void AddAction(string text, Image image, Action<ListViewItem> action, ActionShortcuts shortcut = ActionShortcuts.None)
		{
			base.AddAction(text, image, action, shortcut);
		}

		public void AddAction<T>(string text, Image image, Action<T> action, ActionShortcuts shortcut)
		{
			base.AddAction(text, image, item => { if (item.Tag is T tag) action(tag); }, shortcut);
		}
	}

	/// <summary>
	/// Acts on the selected node, which a right-click also selects. AddAction&lt;T&gt; passes the
	/// node's property memberName when it is a T.
	/// </summary>
	public class TreeViewActionMenuHelper : ActionMenuHelperBase<TreeView, TreeNode>
	{
		public TreeViewActionMenuHelper(TreeView treeView) : base(treeView)
		{
			treeView.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) treeView.SelectedNode = e.Node; };
		}

		protected override bool IsItemSelected => Control.SelectedNode != null;

		protected override TreeNode SelectedItem => Control.SelectedNode;

		public new void AddAction(string text, Image image, Action<TreeNode> action, ActionShortcuts shortcut = ActionShortcuts.None)
		{
			base.AddAction(text, image, action, shortcut);
		}

		public void AddAction<T>(string text, Image image, Action<T> action, ActionShortcuts shortcut, string memberName = nameof(TreeNode.Tag))
		{
			var property = typeof(TreeNode).GetProperty(memberName);
			base.AddAction(text, image, node => { if (property.GetValue(node) is T value) action(value); }, shortcut);
		}
	}

	/// <summary>
	/// Acts on the selected item when it is a T, which a right-click also selects.
	/// </summary>
	public class ListBoxActionMenuHelper<T> : ActionMenuHelperBase<ListBox, T>
	{
		public ListBoxActionMenuHelper(ListBox listBox) : base(listBox)
		{
			listBox.MouseDown += (s, e) =>
			{
				int index = listBox.IndexFromPoint(e.Location);
				if (e.Button == MouseButtons.Right && index >= 0 && !listBox.GetSelected(index))
				{
					listBox.ClearSelected();
					listBox.SelectedIndex = index;
				}
			};
		}

		protected override bool IsItemSelected => Control.SelectedItem is T;

		protected override T SelectedItem => Control.SelectedItem is T item ? item : default(T);
	}

	public class ListBoxActionMenuHelper : ListBoxActionMenuHelper<object>
	{
		public ListBoxActionMenuHelper(ListBox listBox) : base(listBox) { }
	}

	public class IsItemSelectedEventArgs : EventArgs
	{
		public bool IsItemSelected { get; set; }
	}

	public class SelectedItemEventArgs<TItem> : EventArgs
	{
		public TItem SelectedItem { get; set; }
	}

	/// <summary>
	/// For any control: the owner tells through the two events whether an item is selected and
	/// which.
	/// </summary>
	public class GenericActionMenuHelper<TControl, TItem> : ActionMenuHelperBase<TControl, TItem> where TControl : Control
	{
		public GenericActionMenuHelper(TControl control) : base(control) { }

		public event EventHandler<IsItemSelectedEventArgs> GetIsItemSelected;
		public event EventHandler<SelectedItemEventArgs<TItem>> GetSelectedItem;

		protected override bool IsItemSelected
		{
			get
			{
				var e = new IsItemSelectedEventArgs();
				GetIsItemSelected?.Invoke(this, e);
				return e.IsItemSelected;
			}
		}

		protected override TItem SelectedItem
		{
			get
			{
				var e = new SelectedItemEventArgs<TItem>();
				GetSelectedItem?.Invoke(this, e);
				return e.SelectedItem;
			}
		}
	}
}
