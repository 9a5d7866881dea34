using Common.Settings;
using Common.WinForms;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// Toolbar settings of one GamePanel: where its toolbars dock, and in subclasses one
    /// ToolbarDisplayStyles property per toolbar, which GamePanel.RegisterToolbar links to a
    /// toolbar by the property's name.
    /// </summary>
    public class ToolbarSettingsPage : SettingsPage
    {
        public enum ToolbarDisplayStyles
        {
            [Description("Hidden")]
            Hidden,
            [Description("Text")]
            Text,
            [Description("Icon")]
            Icon,
            [Description("Icon and Text")]
            IconAndText,
            /// <summary>
            /// Checked buttons show icon and text, the others only their icon.
            /// </summary>
            [Description("Icon and Text when active")]
            ActiveAndInactive,
        }

        public override string SettingsDefaultGroupName => "Game Panels";

        public override string SettingsDefaultDisplayName => "Toolbars";

        private TabAlignment _ToolbarLocation = TabAlignment.Top;
        [DefaultValue(TabAlignment.Top)]
        [SortedCategory("Game Panel Toolbars", 7)]
        [DisplayName("Toolbar Location")]
        [Description("Side of the panel the toolbars dock to")]
        public virtual TabAlignment ToolbarLocation
        {
            get => _ToolbarLocation;
            set => UpdateSetting(ref _ToolbarLocation, value, nameof(ToolbarLocation));
        }
    }
}
