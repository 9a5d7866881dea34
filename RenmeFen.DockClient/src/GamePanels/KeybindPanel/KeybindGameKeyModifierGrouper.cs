using System;
using System.Collections.Generic;
using TheBlackRoom.Core.Extensions;
using Common.WinForms.ListViewDisplayHelper;
using RenmeFen.DockClient.Core.Keybinding;
using System.Windows.Forms;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
    /// <summary>
    /// Groups keybind rows by modifier, with groups ordered by the modifier's declared order
    /// instead of by header text.
    /// </summary>
    public class KeybindGameKeyModifierGrouper : ListViewItemColumnGrouper
    {
        protected override IComparer<ListViewGroup> GroupSorter { get; } = new KeybindComparer();

        public KeybindGameKeyModifierGrouper(ListView listView, int columnIndex)
            : base(listView, columnIndex)
        {
            // Group headers show only the modifier text, without the column name or an item count.
            this.PrependColumnHeader = false;
            this.AppendItemCount = false;
        }

        public KeybindGameKeyModifierGrouper(ListView listView, SortOrder sortOrder, int columnIndex)
            : base(listView, sortOrder, columnIndex)
        {
            this.PrependColumnHeader = false;
            this.AppendItemCount = false;
        }

        private class KeybindComparer : IComparer<ListViewGroup>
        {
            public int Compare(ListViewGroup x, ListViewGroup y)
            {
                // A header is matched back to its modifier through its description, ignoring case;
                // if either side does not match, ordering falls back to plain text.
                if (TheBlackRoom.Core.Utility.EnumDescription.TryParse<GameKeyModifiers>(x.Header, true,
                        out var xEnum) &&
                    TheBlackRoom.Core.Utility.EnumDescription.TryParse<GameKeyModifiers>(y.Header, true,
                        out var yEnum))
                    return xEnum.CompareOrderedValues(yEnum);
                else
                    return x.Header.CompareTo(y.Header);
            }
        }
    }
}
