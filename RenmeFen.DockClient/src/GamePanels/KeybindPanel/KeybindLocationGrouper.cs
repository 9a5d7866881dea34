/*
 * Groups keybind list view rows by the value in one column, expected to be the location. Groups
 * are ordered by location value rather than by header text whenever every header can be read back
 * as a location description.
 */
using System;
using System.Collections.Generic;
using TheBlackRoom.Core.Extensions;
using Common.WinForms.ListViewDisplayHelper;
using RenmeFen.DockClient.Core.Managers;
using System.Windows.Forms;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
    public class KeybindLocationGrouper : ListViewItemColumnGrouper
    {
        /// <summary>
        /// The base grouper uses this comparer to order the groups it builds from the column's cell
        /// text.
        /// </summary>
        protected override IComparer<ListViewGroup> GroupSorter { get; } = new KeybindComparer();

        public KeybindLocationGrouper(ListView listView, int columnIndex)
            : base(listView, columnIndex)
        {
            // With these flags off, headers are left as the bare cell text, which the comparer
            // below must be able to parse as a location description.
            this.PrependColumnHeader = false;
            this.AppendItemCount = false;
        }

        public KeybindLocationGrouper(ListView listView, SortOrder sortOrder, int columnIndex)
            : base(listView, sortOrder, columnIndex)
        {
            this.PrependColumnHeader = false;
            this.AppendItemCount = false;
        }

        private class KeybindComparer : IComparer<ListViewGroup>
        {
            public int Compare(ListViewGroup x, ListViewGroup y)
            {
                // If both headers parse to locations, they are ordered by their enum values. If
                // either header fails to parse, both fall back to an ordinal-free string CompareTo
                // on the header text.
                if (TheBlackRoom.Core.Utility.EnumDescription.TryParse<KeybindManager.KeybindLocations>(x.Header, true,
                        out var xEnum) &&
                    TheBlackRoom.Core.Utility.EnumDescription.TryParse<KeybindManager.KeybindLocations>(y.Header, true,
                        out var yEnum))
                    return xEnum.CompareOrderedValues(yEnum);
                else
                    return x.Header.CompareTo(y.Header);
            }
        }
    }
}
