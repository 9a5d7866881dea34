/*
 * Adds a Notes Toolbar option for the display style of the notes panel's toolbar buttons.
 * GamePanelNotes registers its toolbar under this property's name and supplies this page as its
 * custom toolbar settings page.
 */
using RenmeFen.DockClient.Core.GamePanels;
using System.ComponentModel;
using Common.WinForms;

namespace RenmeFen.DockClient.GamePanels.NotesPanel
{
    public class NotesToolbarSettingsPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Starts as Text, which matches the DefaultValue attribute below.
        /// </summary>
        ToolbarDisplayStyles _NotesToolbar = ToolbarDisplayStyles.Text;
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Text)]
        [SortedCategory("Game Panel Toolbars", 7)]
        [DisplayName("Notes Toolbar")]
        [Description("Display style of Notes toolbar buttons")]
        public ToolbarDisplayStyles NotesToolbar
        {
            get
            {
                return _NotesToolbar;
            }
            set
            {
                UpdateSetting(ref _NotesToolbar, value);
            }
        }
    }
}
