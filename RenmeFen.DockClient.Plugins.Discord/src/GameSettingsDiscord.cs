using Common.Settings;
using System;
using System.ComponentModel;

namespace RenmeFen.DockClient.Plugins.Discord
{
    /// <summary>
    /// Each setter passes its property name to UpdateSetting, and the plugin switches on those
    /// names. Renaming a property therefore changes which branch reacts to it.
    /// </summary>
    public class GameSettingsDiscord : SettingsPage
    {
        public override string SettingsDefaultGroupName => "Discord";

        public override string SettingsDefaultDisplayName => "General";

        /// <summary>
        /// DefaultValue only describes the default; the field initializer actually sets it, so
        /// change both together.
        /// </summary>
        private bool _EnableDiscordIntegration = true;

        [DefaultValue(true)]
        [SortedCategory("Discord Integration", 1)]

        [DisplayName("Enable Discord Integration")]
        [Description("Enable or disable Discord integration, and set RenmeFen as your current Discord Activity")]
        public bool EnableDiscordIntegration
        {
            get => _EnableDiscordIntegration;
            set => UpdateSetting(ref _EnableDiscordIntegration, value, nameof(EnableDiscordIntegration));
        }

        private ActivityDisplayTypes _ActivityDisplayType = ActivityDisplayTypes.Full;
        /// <summary>
        /// Basic makes the plugin send an empty activity and ignore the Display settings below.
        /// Full builds details from them.
        /// </summary>
        public enum ActivityDisplayTypes
        {
            Basic,
            Full,
        }

        [DefaultValue(ActivityDisplayTypes.Full)]
        [SortedCategory("Discord Activity Display", 3)]

        [DisplayName("Activity Display Type")]
        [Description("Enable extended information as part of activity information")]
        public ActivityDisplayTypes ActivityDisplayType
        {
            get => _ActivityDisplayType;
            set => UpdateSetting(ref _ActivityDisplayType, value, nameof(ActivityDisplayType));
        }

        private bool _DisplayActivityServer = true;

        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]

        [DisplayName("Display Server")]
        [Description("Display connected server as part of full activity information")]
        public bool DisplayActivityServer
        {
            get => _DisplayActivityServer;
            set => UpdateSetting(ref _DisplayActivityServer, value, nameof(DisplayActivityServer));
        }

        private bool _DisplayActivityPlayerName = true;

        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]

        [DisplayName("Display Player Name")]
        [Description("Display player name as part of full activity information")]
        public bool DisplayActivityPlayerName
        {
            get => _DisplayActivityPlayerName;
            set => UpdateSetting(ref _DisplayActivityPlayerName, value, nameof(DisplayActivityPlayerName));
        }

        /// <summary>
        /// The title replaces the name, and only when DisplayActivityPlayerName is on.
        /// </summary>
        private bool _DisplayActivityPlayerTitle = true;

        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]

        [DisplayName("Display Player Title")]
        [Description("Display player title when displaying player name")]
        public bool DisplayActivityPlayerTitle
        {
            get => _DisplayActivityPlayerTitle;
            set => UpdateSetting(ref _DisplayActivityPlayerTitle, value, nameof(DisplayActivityPlayerTitle));
        }

        /// <summary>
        /// The level is appended only when DisplayActivityPlayerName is on.
        /// </summary>
        private bool _DisplayActivityPlayerLevel = true;

        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]

        [DisplayName("Display Player Level")]
        [Description("Display player level when displaying player name")]
        public bool DisplayActivityPlayerLevel
        {
            get => _DisplayActivityPlayerLevel;
            set => UpdateSetting(ref _DisplayActivityPlayerLevel, value, nameof(DisplayActivityPlayerLevel));
        }

        /// <summary>
        /// The field name differs from the property, but change notifications use the property
        /// name.
        /// </summary>
        private bool _DisplayPlayTime = true;

        [DefaultValue(true)]
        [SortedCategory("Discord Activity Display", 3)]

        [DisplayName("Display Play Time")]
        [Description("Display play time as part of full activity information")]
        public bool DisplayActivityPlayTime
        {
            get => _DisplayPlayTime;
            set => UpdateSetting(ref _DisplayPlayTime, value, nameof(DisplayActivityPlayTime));
        }
    }
}
