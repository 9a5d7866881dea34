/*
 * Sorts keybind list view rows by their key, reading the keybind from each row's tag object
 * through the base tag sorter and a nested comparer.
 */
using System.Collections.Generic;
using TheBlackRoom.Core.Extensions;
using Common.WinForms.ListViewDisplayHelper;
using RenmeFen.DockClient.Core.Keybinding;
using System.Windows.Forms;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
    public class KeybindGameKeySorter : ListViewItemTagSorter<KeybindListViewTagContent>
    {
        protected override IComparer<KeybindListViewTagContent> TagComparer { get; } = new KeybindComparer();

        public KeybindGameKeySorter(ListView listView) : base(listView) { }
        public KeybindGameKeySorter(ListView listView, SortOrder sortOrder) : base(listView, sortOrder) { }

        private class KeybindComparer : IComparer<KeybindListViewTagContent>
        {
            public int Compare(KeybindListViewTagContent x, KeybindListViewTagContent y)
            {
                // Only the key is compared, using the CompareOrderedValues extension; rows with
                // the same key keep no defined order relative to each other.
                return x.Keybind.Key.CompareOrderedValues(y.Keybind.Key);
            }
        }
    }
}
