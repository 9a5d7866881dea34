using System;
using System.Collections.Generic;
using TheBlackRoom.Core.Extensions;
using Common.WinForms.ListViewDisplayHelper;
using RenmeFen.DockClient.Core.Keybinding;
using System.Windows.Forms;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
    /// <summary>
    /// Groups keybind rows by game key, with groups in the key enum's declared order.
    /// </summary>
    public class KeybindGameKeyGrouper : ListViewItemColumnGrouper
    {
        protected override IComparer<ListViewGroup> GroupSorter { get; } = new KeybindComparer();

        public KeybindGameKeyGrouper(ListView listView, int columnIndex)
            : base(listView, columnIndex)
        {
            // Headers carry only the key description, without the column name or an item count.
            this.PrependColumnHeader = false;
            this.AppendItemCount = false;
        }

        public KeybindGameKeyGrouper(ListView listView, SortOrder sortOrder, int columnIndex)
            : base(listView, sortOrder, columnIndex)
        {
            this.PrependColumnHeader = false;
            this.AppendItemCount = false;
        }

        private class KeybindComparer : IComparer<ListViewGroup>
        {
            public int Compare(ListViewGroup x, ListViewGroup y)
            {
                // Both headers must parse as game keys through their descriptions for enum
                // ordering; otherwise plain string comparison decides.
                if (TheBlackRoom.Core.Utility.EnumDescription.TryParse<GameKeys>(x.Header, true, out var xEnum) &&
                    TheBlackRoom.Core.Utility.EnumDescription.TryParse<GameKeys>(y.Header, true, out var yEnum))
                    return xEnum.CompareOrderedValues(yEnum);
                else
                    return x.Header.CompareTo(y.Header);
            }
        }
    }
}
