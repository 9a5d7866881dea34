using Common.Settings;
using System.ComponentModel;

namespace CrossfireClientPluginDiscord
{
    /// <summary>
    /// Settings page requested by the plugin under the key "discord". The plugin reacts to
    /// SettingChanged for each property by its property name.
    /// </summary>
    public class GameSettingsDiscord : SettingsPage
    {
        /// <summary>
        /// Basic sends an empty activity. Full builds server, character and play-time details from
        /// the options below.
        /// </summary>
        public enum ActivityDisplayTypes
        {
            Basic,
            Full
        }

        #region Settings

        private bool _EnableDiscordIntegration = true;
        /// <summary>
        /// Turning this off disposes the SDK connection. Turning it on starts a new one through
        /// SetupDiscord.
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Discord Integration", 1)]
        [DisplayName("Enable Discord Integration")]
        [Description("Enable or disable Discord integration, and set RenmeFen as your current Discord Activity")]
        public bool EnableDiscordIntegration
        {
            get { return _EnableDiscordIntegration; }
            set { UpdateSetting(ref _EnableDiscordIntegration, value); }
        }

        private ActivityDisplayTypes _ActivityDisplayType = ActivityDisplayTypes.Full;
        /// <summary>
        /// Each DefaultValue attribute repeats its field's initializer, so the two must be changed
        /// together.
        /// </summary>
        [DefaultValue(ActivityDisplayTypes.Full)]
        [SortedCategory("Discord Activity Display", 3)]
        [DisplayName("Activity Display Type")]
        [Description("Enable extended information as part of activity information")]
        public ActivityDisplayTypes ActivityDisplayType
        {
            get { return _ActivityDisplayType; }
            set { UpdateSetting(ref _ActivityDisplayType, value); }
        }

        private bool _DisplayActivityServer = true;
        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]
        [DisplayName("Display Server")]
        [Description("Display connected server as part of full activity information")]
        public bool DisplayActivityServer
        {
            get { return _DisplayActivityServer; }
            set { UpdateSetting(ref _DisplayActivityServer, value); }
        }

        private bool _DisplayActivityPlayerName = true;
        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]
        [DisplayName("Display Player Name")]
        [Description("Display player name as part of full activity information")]
        public bool DisplayActivityPlayerName
        {
            get { return _DisplayActivityPlayerName; }
            set { UpdateSetting(ref _DisplayActivityPlayerName, value); }
        }

        private bool _DisplayActivityPlayerTitle = true;
        /// <summary>
        /// Ignored unless DisplayActivityPlayerName is on. When on, the title is shown instead of
        /// the name.
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]
        [DisplayName("Display Player Title")]
        [Description("Display player title when displaying player name")]
        public bool DisplayActivityPlayerTitle
        {
            get { return _DisplayActivityPlayerTitle; }
            set { UpdateSetting(ref _DisplayActivityPlayerTitle, value); }
        }

        private bool _DisplayActivityPlayerLevel = true;
        /// <summary>
        /// Also needs DisplayActivityPlayerName. The level is appended in parentheses after the
        /// name or title.
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]
        [DisplayName("Display Player Level")]
        [Description("Display player level when displaying player name")]
        public bool DisplayActivityPlayerLevel
        {
            get { return _DisplayActivityPlayerLevel; }
            set { UpdateSetting(ref _DisplayActivityPlayerLevel, value); }
        }

        private bool _DisplayPlayTime = true;
        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]
        [DisplayName("Display Play Time")]
        [Description("Display play time as part of full activity information")]
        public bool DisplayActivityPlayTime
        {
            get { return _DisplayPlayTime; }
            set { UpdateSetting(ref _DisplayPlayTime, value); }
        }

        #endregion

        public override string SettingsDefaultGroupName => "Discord";

        public override string SettingsDefaultDisplayName => "General";
    }
}
