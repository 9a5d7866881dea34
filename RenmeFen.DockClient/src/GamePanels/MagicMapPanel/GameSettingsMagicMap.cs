using Common.Settings;
using System.ComponentModel;

namespace RenmeFen.DockClient.GamePanels.MagicMapPanel
{
    public class GameSettingsMagicMap : SettingsPage
    {
        public override string SettingsDefaultGroupName => "Magic Map Panel";
        public override string SettingsDefaultDisplayName => "General";

        /// <summary>
        /// The initializer and DefaultValue(true) must agree, because the attribute only declares
        /// the default and does not set the field.
        /// </summary>
        private bool _AutoShowPanel = true;
        [DefaultValue(true)]
        [SortedCategory("Behaviour", 0)]
        [DisplayName("Auto Show Panel")]
        [Description("Show the Magic Map panel when a magic map arrives from the server")]
        public bool AutoShowPanel
        {
            get => _AutoShowPanel;
            set => UpdateSetting(ref _AutoShowPanel, value);
        }
    }
}
