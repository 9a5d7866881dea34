using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using Common.WinForms.ListViewDisplayHelper;
using RenmeFen.DockClient.Core.Keybinding;
using System.Collections.Generic;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
    /// <summary>
    /// Sorts rows by the keybind modifier stored in each item's tag, so order follows the enum and
    /// not the displayed text.
    /// </summary>
    public class KeybindGameKeyModifierSorter : ListViewItemTagSorter<KeybindListViewTagContent>
    {
        protected override IComparer<KeybindListViewTagContent> TagComparer { get; } = new KeybindComparer();

        public KeybindGameKeyModifierSorter(ListView listView) : base(listView) { }
        public KeybindGameKeyModifierSorter(ListView listView, SortOrder sortOrder) : base(listView, sortOrder) { }

        private class KeybindComparer : IComparer<KeybindListViewTagContent>
        {
            public int Compare(KeybindListViewTagContent x, KeybindListViewTagContent y)
            {
                // Assumes both tags carry a keybind; a null keybind would throw here.
                return x.Keybind.Modifier.CompareOrderedValues(y.Keybind.Modifier);
            }
        }
    }
}
