/*
 * Adds one quest toolbar setting to the toolbar settings page. The value is kept in a private
 * field, written through the base page's UpdateSetting, and placed by its attributes in the "Game
 * Panel Toolbars" category.
 */
using System.ComponentModel;
using Common.WinForms;
using RenmeFen.DockClient.Core.GamePanels;

namespace RenmeFen.DockClient.GamePanels.QuestPanel
{
    public class QuestToolbarSettingsPage : ToolbarSettingsPage
    {
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.ActiveAndInactive)]
        [SortedCategory("Game Panel Toolbars", 7)]
        [DisplayName("Quest Toolbar")]
        [Description("Display style of Quest toolbar buttons")]
        public ToolbarDisplayStyles QuestToolbar
        {
            get => _QuestToolbar;
            set => UpdateSetting(ref _QuestToolbar, value);
        }
        /// <summary>
        /// The initial value matches the DefaultValue attribute, so a new page starts at the grid's
        /// default.
        /// </summary>
        private ToolbarDisplayStyles _QuestToolbar = ToolbarDisplayStyles.ActiveAndInactive;
    }
}
