/*
 * Wraps one keybind and its location as a list view row. The row's columns are key, modifier,
 * location, category and command. The object stores itself in the row's Tag, which is how the
 * sorter gets the keybind back. UpdateListViewItem rewrites an existing row's text in the same
 * column order.
 */
using System.Windows.Forms;
using TheBlackRoom.Core.Utility;
using TheBlackRoom.Core.Extensions;
using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.DockClient.Core.Managers;
using System.Drawing;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
    public class KeybindListViewTagContent
    { 
        public KeybindManager.KeybindLocations Location { get; set; }
        public KeyBind Keybind { get; set; }

        /// <summary>
        /// The edit-mode font is always set on the command column. WinForms only uses a sub-item's
        /// own style when UseItemStyleForSubItems is false, so that font shows only for keybinds in
        /// edit mode.
        /// </summary>
        public ListViewItem CreateListViewItem(Font editModeFont)
        {
            var lvi = new ListViewItem(new string[]
                {
                    Keybind.Key.GetDescription(),
                    Keybind.Modifier.GetDescription(),
                    Location.GetDescription(),
                    Keybind.Category,
                    Keybind.Command
                })
            {
                // KeybindGameKeySorter reads this Tag back as the content object, so every row
                // must carry it.
                Tag = this,
                UseItemStyleForSubItems = !Keybind.EditMode
            };
            lvi.SubItems[4].Font = editModeFont;
            return lvi;
        }

        /// <summary>
        /// Expects a row made by CreateListViewItem, with at least five sub-items in the same
        /// order. The command font is not touched here, because it was already set when the row was
        /// created.
        /// </summary>
        public void UpdateListViewItem(ListViewItem lvi)
        {
            lvi.Text = Keybind.Key.GetDescription();
            lvi.SubItems[1].Text = Keybind.Modifier.GetDescription();
            lvi.SubItems[2].Text = Location.GetDescription();
            lvi.SubItems[3].Text = Keybind.Category;
            lvi.SubItems[4].Text = Keybind.Command;
            lvi.UseItemStyleForSubItems = !Keybind.EditMode;
        }

        /// <summary>
        /// Convenience wrapper that builds the content object and its row in one step.
        /// </summary>
        public static ListViewItem CreateListViewItem(KeybindManager.KeybindLocations Location, KeyBind KeyBind, Font editModeFont)
            => new KeybindListViewTagContent
            {
                Location = Location,
                Keybind = KeyBind
            }.CreateListViewItem(editModeFont);
    }
}
