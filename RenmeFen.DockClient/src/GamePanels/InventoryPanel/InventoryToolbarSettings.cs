/*
 * Defines two settings pages for inventory toolbars. The first adds a Find toolbar display style
 * to the base toolbar page. Its subclass adds a Filter style on top, so a page of that type
 * carries both styles.
 */
using RenmeFen.DockClient.Core;
using Common.Settings;
using System.ComponentModel;
using RenmeFen.DockClient.Core.GamePanels;
using Common.WinForms;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    public class InventoryToolbarSettingsFindPage : ToolbarSettingsPage
    {
        /// <summary>
        /// Defaults to Text, matching its DefaultValue. The Container and Ground panels use this
        /// page, and both have their filter/sort toolbar off.
        /// </summary>
        private ToolbarDisplayStyles _FindToolbar = ToolbarDisplayStyles.Text;

        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Text)]
        [SortedCategory("Game Panel Toolbars", 7)]
        [DisplayName("Find Toolbar")]
        [Description("Display style of Find toolbar buttons")]
        public ToolbarDisplayStyles FindToolbar
        {
            get { return _FindToolbar; }
            set
            {
                UpdateSetting(ref _FindToolbar, value);
            }
        }
    }

    public class InventoryToolbarSettingsPage : InventoryToolbarSettingsFindPage
    {
        /// <summary>
        /// Defaults to Icon, matching its DefaultValue, unlike the Find style's Text default. It
        /// shares the Game Panel Toolbars group, number 7, with FindToolbar.
        /// </summary>
        private ToolbarDisplayStyles _FilterToolbar = ToolbarDisplayStyles.Icon;

        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ToolbarDisplayStyles.Icon)]
        [SortedCategory("Game Panel Toolbars", 7)]
        [DisplayName("Filter Toolbar")]
        [Description("Display style of Filter toolbar buttons")]
        public ToolbarDisplayStyles FilterToolbar
        {
            get { return _FilterToolbar; }
            set
            {
                UpdateSetting(ref _FilterToolbar, value);
            }
        }
    }

}
