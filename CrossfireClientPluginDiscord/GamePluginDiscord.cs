using Discord;
using Crossfire;
using Crossfire.GamePanels;
using Crossfire.GamePlugins;
using Common.Settings;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.PlayerManagement;
using System.ComponentModel.Composition;
using System.Timers;

namespace CrossfireClientPluginDiscord
{
    /// <summary>
    /// Exported through MEF as a GamePluginBase. All SDK state below is static, so every instance
    /// shares one SDK connection and one timer.
    /// </summary>
    [Export(typeof(GamePluginBase))]
    public class GamePluginDiscord : GamePluginBase
    {
        private const long AppID = 0;

        private const string DefaultLargeImage = "scorn";
        private const string DefaultLargeText = "RenmeFen";
        private const string DefaultSmallImage = "";
        private const string DefaultSmallText = "";

        /// <summary>
        /// Null whenever the SDK could not start or has been cleaned up. UpdateDiscord and the
        /// timer tick both treat null as "integration off".
        /// </summary>
        private static Discord.Discord _discord;
        /// <summary>
        /// The handlers are assigned once in SetupDiscord, so every UpdateActivity call reuses the
        /// same delegate instance.
        /// </summary>
        private static ActivityManager.UpdateActivityHandler _updateActivityHandler;
        private static ActivityManager.ClearActivityHandler _clearActivityHandler;
        private static System.Timers.Timer _discordTimer;
        /// <summary>
        /// The timer ticks on pool threads, so each use and the disposal of the SDK instance take
        /// this lock.
        /// </summary>
        private static readonly object _discordLock = new object();
        /// <summary>
        /// Set once by the static initializer, so the shown play time counts from the first use of
        /// this type, not from login or reconnect.
        /// </summary>
        private static long _discordStartTime = System.DateTimeOffset.Now.ToUnixTimeSeconds();

        private GameSettingsDiscord gsDiscord;

        public GamePluginDiscord() : base()
        {
            GameInstanceChanged += GamePluginDiscord_GameInstanceChanged;
            SettingsManagerChanged += GamePluginDiscord_SettingsManagerChanged;
        }

        /// <summary>
        /// Moves the player-data subscription along with the game instance, so a removed instance
        /// no longer triggers status updates.
        /// </summary>
        private void GamePluginDiscord_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.AddOrSetValue:
                    e.Instance.PlayerManager.DataChanged += PlayerManager_DataChanged;
                    break;

                case ChangeTypes.Remove:
                    e.Instance.PlayerManager.DataChanged -= PlayerManager_DataChanged;
                    break;
            }
        }

        private void PlayerManager_DataChanged(object sender, DataUpdatedEventArgs<Player> e)
        {
            // Only these three fields affect the displayed text. Other player updates would just
            // resend the same activity.
            if (e.WasUpdated("Name") || e.WasUpdated("Title") || e.WasUpdated("Level"))
                UpdateDiscord();
        }

        /// <summary>
        /// Remove expects an earlier AddOrSetValue to have set gsDiscord. Once it is null,
        /// UpdateDiscord returns without doing anything.
        /// </summary>
        private void GamePluginDiscord_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.AddOrSetValue:
                    gsDiscord = e.Instance.RequestSettingsPage<GameSettingsDiscord>("discord");
                    gsDiscord.SettingChanged += Settings_SettingsChanged;
                    break;

                case ChangeTypes.Remove:
                    gsDiscord.SettingChanged -= Settings_SettingsChanged;
                    gsDiscord = null;
                    break;
            }
        }

        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // make sure these are the game settings
            if (sender == gsDiscord)
            {
                switch (e.SettingName)
                {
                    // The cases match by property name, so renaming a settings property silently
                    // stops its updates here.
                    case nameof(gsDiscord.EnableDiscordIntegration):
                        if (gsDiscord.EnableDiscordIntegration)
                            SetupDiscord();
                        else
                            CleanupDiscord();
                        break;

                    case nameof(gsDiscord.ActivityDisplayType):
                    case nameof(gsDiscord.DisplayActivityServer):
                    case nameof(gsDiscord.DisplayActivityPlayerName):
                    case nameof(gsDiscord.DisplayActivityPlayerTitle):
                    case nameof(gsDiscord.DisplayActivityPlayerLevel):
                    case nameof(gsDiscord.DisplayActivityPlayTime):
                        UpdateDiscord();
                        break;
                }
            }
        }

        public override void CleanupGamePlugin()
        {
            base.CleanupGamePlugin();
            CleanupDiscord();
        }

        protected override void ConnectionStatusChanged(RenmeFen.ServerInterface.Network.ConnectionStatuses connectionStatus)
        {
            base.ConnectionStatusChanged(connectionStatus);
            UpdateDiscord();
        }

        protected override void PlayerChanged(string PlayerName)
        {
            base.PlayerChanged(PlayerName);
            UpdateDiscord();
        }

        /// <summary>
        /// Safe to call repeatedly: an existing connection is kept. After a failed start nothing is
        /// assigned and no timer runs, so a later call tries again.
        /// </summary>
        public void SetupDiscord()
        {
            if (_discord != null)
                return;

            try
            {
                // With NoRequireDiscord the SDK throws when the Discord client is absent instead
                // of trying to start it.
                _discord = new Discord.Discord(AppID, (System.UInt64)CreateFlags.NoRequireDiscord);
            }
            catch (System.DllNotFoundException)
            {
                // Discord not installed so ignore
                _discord = null;
                return;
            }
            catch (ResultException)
            {
                // Discord not running so ignore
                _discord = null;
                return;
            }

            _updateActivityHandler = discordActivityResult;
            _clearActivityHandler = discordActivityResult;

            // The SDK delivers results only through RunCallbacks, so this polls it every 100 ms on
            // a thread-pool thread.
            _discordTimer = new System.Timers.Timer();
            _discordTimer.Elapsed += _discordTimer_Tick;
            _discordTimer.Interval = 100;
            _discordTimer.Enabled = true;

            UpdateDiscord();
        }

        public void CleanupDiscord()
        {
            // The timer goes first so that no further tick calls RunCallbacks on the instance
            // being disposed.
            _discordTimer?.Dispose();
            _discordTimer = null;

            lock (_discordLock)
            {
                if (_discord != null)
                {
                    try
                    {
                        _discord.Dispose();
                    }
                    catch (System.Runtime.InteropServices.SEHException)
                    {
                    }
                }

                _discord = null;
            }
        }

        public void UpdateDiscord()
        {
            if (_discord == null || gsDiscord == null)
                return;

            // Basic mode sends an empty activity rather than the detailed one.
            if (gsDiscord.ActivityDisplayType == GameSettingsDiscord.ActivityDisplayTypes.Basic)
            {
                // clear activity for basic display
                lock (_discordLock)
                    _discord?.GetActivityManager().UpdateActivity(new Activity { }, _updateActivityHandler);
                return;
            }

            string server = null;
            string playerInfo = null;

            if (gsDiscord.DisplayActivityServer)
            {
                // The host is shown only once logged in. Any other state, or an empty host, shows
                // "<Unknown Server>".
                if ((gameInstance.Connection != null) && (gameInstance.Connection.ConnectionStatus == RenmeFen.ServerInterface.Network.ConnectionStatuses.LoggedIn))
                    server = gameInstance.Connection?.Host;

                if (string.IsNullOrEmpty(server))
                    server = "<Unknown Server>";
            }

            if (gsDiscord.DisplayActivityPlayerName)
            {
                var player = gameInstance?.PlayerManager?.Player;

                if ((player != null) && player.ValidPlayer)
                {
                    // The title replaces the name instead of being added to it. The title and
                    // level options only matter while the name option is on.
                    if (gsDiscord.DisplayActivityPlayerTitle)
                        playerInfo = player.Title;
                    else
                        playerInfo = player.Name;

                    if (gsDiscord.DisplayActivityPlayerLevel)
                        playerInfo += string.Format(" (Level {0})", player.Level);
                }

                if (string.IsNullOrEmpty(playerInfo))
                    playerInfo = "<Unknown Character>";
            }

            var activity = new Activity
            {
                Type = ActivityType.Playing,
                Details = server,
                State = playerInfo,
                Party =
                {
                    Size =
                    {
                        MaxSize = 0,
                        CurrentSize = 0
                    }
                },
                Timestamps =
                {
                    Start = gsDiscord.DisplayActivityPlayTime ? _discordStartTime : 0
                },
                Assets =
                {
                    LargeImage = DefaultLargeImage,
                    LargeText = DefaultLargeText,
                    SmallImage = DefaultSmallImage,
                    SmallText = DefaultSmallText
                }
            };

            // Unless it was cleaned up meanwhile.
            lock (_discordLock)
                _discord?.GetActivityManager().UpdateActivity(activity, _updateActivityHandler);
        }

        #region Discord Event Handlers

        /// <summary>
        /// A ResultException from the SDK, such as the client closing, shuts the integration down.
        /// It restarts only when SetupDiscord runs again.
        /// </summary>
        private void _discordTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                lock (_discordLock)
                    _discord?.RunCallbacks();
            }
            catch (ResultException)
            {
                CleanupDiscord();
            }
        }

        private void discordActivityResult(Result result)
        {
        }
        #endregion
    }
}
