using System;
using System.Timers;
using System.ComponentModel.Composition;
using Discord;
using Result = Discord.Result;
using RenmeFen.DockClient.Core;
using RenmeFen.ServerInterface.Managers.PlayerManagement;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.DockClient.Core.GamePlugins;
using Common.Settings;

namespace RenmeFen.DockClient.Plugins.Discord
{
    /// <summary>
    /// Exported as GamePluginBase so MEF composition finds it among the client's plug-ins.
    /// </summary>
    [Export(typeof(GamePluginBase))]
    public class GamePluginDiscord : GamePluginBase
    {
        private const long AppID = 0; // placeholder: application id at the service
        private const string DefaultLargeImage = "scorn";
        private const string DefaultLargeText = "RenmeFen";
        private const string DefaultSmallImage = "";
        private const string DefaultSmallText = "";

        /// <summary>
        /// These are static, so every instance of the plug-in shares one SDK instance, one pair of
        /// handlers and one callback timer.
        /// </summary>
        private static global::Discord.Discord _discord;
        private static ActivityManager.UpdateActivityHandler _updateActivityHandler;
        private static ActivityManager.ClearActivityHandler _clearActivityHandler;
        private static System.Timers.Timer _discordTimer;
        /// <summary>
        /// The timer pumps callbacks on a pool thread, so each use and the disposal of the SDK
        /// instance take this lock.
        /// </summary>
        private static readonly object _discordLock = new object();
        /// <summary>
        /// Set once when the type initializes, so the shown play time runs from then and does not
        /// restart on reconnect or character change.
        /// </summary>
        private static long _discordStartTime = DateTimeOffset.Now.ToUnixTimeSeconds();

        public GamePluginDiscord() : base()
        {
            GameInstanceChanged += GamePluginDiscord_GameInstanceChanged;
            SettingsManagerChanged += GamePluginDiscord_SettingsManagerChanged;
        }

        private void GamePluginDiscord_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    // Every added game instance gets a handler, and it is detached on removal so a
                    // removed instance stops pushing updates.
                    e.Instance.PlayerManager.DataChanged += PlayerManager_DataChanged;
                    break;
                case ChangeTypes.Removing:
                    e.Instance.PlayerManager.DataChanged -= PlayerManager_DataChanged;
                    break;
            }
        }

        private void PlayerManager_DataChanged(object sender, DataUpdatedEventArgs<Player> e)
        {
            // Only name, title and level changes refresh the activity. Other player data changes
            // do not.
            if ((e.WasUpdated(nameof(Player.Name)) ||
                e.WasUpdated(nameof(Player.Title)) ||
                e.WasUpdated(nameof(Player.Level))))
            {
                UpdateDiscord();
            }
        }

        GameSettingsDiscord gsDiscord;

        private void GamePluginDiscord_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    gsDiscord = e.Instance.RequestSettingsPage<GameSettingsDiscord>("discord");
                    gsDiscord.SettingChanged += Settings_SettingsChanged;
                    break;
                case ChangeTypes.Removing:
                    // This relies on an earlier Adding event having set gsDiscord.
                    gsDiscord.SettingChanged -= Settings_SettingsChanged;
                    gsDiscord = null;
                    break;
            }
        }

        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // Changes from other settings pages are ignored.
            if (sender == gsDiscord)
            {
                switch (e.SettingName)
                {
                    case nameof(GameSettingsDiscord.EnableDiscordIntegration):
                        if (gsDiscord.EnableDiscordIntegration)
                        {
                            SetupDiscord();
                        }
                        else
                        {
                            CleanupDiscord();
                        }
                        break;

                    case nameof(GameSettingsDiscord.ActivityDisplayType):
                    case nameof(GameSettingsDiscord.DisplayActivityServer):
                    case nameof(GameSettingsDiscord.DisplayActivityPlayerName):
                    case nameof(GameSettingsDiscord.DisplayActivityPlayerTitle):
                    case nameof(GameSettingsDiscord.DisplayActivityPlayerLevel):
                    case nameof(GameSettingsDiscord.DisplayActivityPlayTime):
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

        protected override void ConnectionStatusChanged(ConnectionStatuses connectionStatus)
        {
            base.ConnectionStatusChanged(connectionStatus);

            UpdateDiscord();
        }

        protected override void PlayerChanged(string PlayerName)
        {
            base.PlayerChanged(PlayerName);

            UpdateDiscord();
        }

        public void SetupDiscord()
        {
            // Abort if already set up
            if (_discord != null)
            {
                return;
            }

            try
            {
                // With NoRequireDiscord, a missing chat client shows up as a ResultException here
                // rather than being launched or required.
                _discord = new(AppID, (ulong)CreateFlags.NoRequireDiscord);
            }
            catch (System.DllNotFoundException)
            {
                _discord = null;
                return;
            }
            catch (global::Discord.ResultException)
            {
                _discord = null;
                return;
            }

            // Setup handlers
            _updateActivityHandler = new ActivityManager.UpdateActivityHandler(discordActivityResult);
            // Both handlers point to the same result callback and are kept so each update reuses
            // the same delegate.
            _clearActivityHandler = new ActivityManager.ClearActivityHandler(discordActivityResult);

            // Setup callback timer
            _discordTimer = new System.Timers.Timer();
            // The SDK only delivers results and events when RunCallbacks is called. System.Timers
            // raises Elapsed on a thread-pool thread, so this runs off the UI thread.
            _discordTimer.Elapsed += _discordTimer_Tick;
            // 100 ms means about ten callback pumps per second.
            _discordTimer.Interval = 100;
            _discordTimer.Enabled = true;

            // Update status
            UpdateDiscord();
        }

        public void CleanupDiscord()
        {
            // Cleanup callback timer
            _discordTimer?.Dispose();
            _discordTimer = null;

            // Cleanup Discord library
            lock (_discordLock)
            {
                try
                {
                    _discord?.Dispose();
                }
                catch (System.Runtime.InteropServices.SEHException)
                {
                }
                // Cleared even if Dispose threw, so a later SetupDiscord can create a fresh instance.
                _discord = null;
            }
        }

        public void UpdateDiscord()
        {
            // Disable Discord activity status
            if (_discord == null || gsDiscord == null)
            {
                return;
            }

            // Clear status
            if (gsDiscord.ActivityDisplayType == GameSettingsDiscord.ActivityDisplayTypes.Basic)
            {
                lock (_discordLock)
                    _discord?.GetActivityManager().UpdateActivity(new Activity(), _updateActivityHandler);
                return;
            }

            // Build final activity text
            string tServer = null;
            if (gsDiscord.DisplayActivityServer)
            {
                // The host is shown only while connected; any other state gets the placeholder.
                if (gameInstance.Connection != null && gameInstance.Connection.ConnectionStatus == ConnectionStatuses.Connected)
                {
                    tServer = gameInstance.Connection?.Host;
                }
                if (string.IsNullOrEmpty(tServer))
                {
                    tServer = "<Unknown Server>";
                }
            }

            string tPlayer = null;
            if (gsDiscord.DisplayActivityPlayerName)
            {
                if (gameInstance?.PlayerManager?.Player != null && gameInstance.PlayerManager.Player.ValidPlayer)
                {
                    if (gsDiscord.DisplayActivityPlayerTitle)
                    {
                        tPlayer = gameInstance.PlayerManager.Player.Title;
                    }
                    else
                    {
                        tPlayer = gameInstance.PlayerManager.Player.Name;
                    }
                    if (gsDiscord.DisplayActivityPlayerLevel)
                    {
                        // Example: "Scorn (Level 12)" when name and level are both enabled.
                        tPlayer += string.Format(" (Level {0})", gameInstance.PlayerManager.Player.Level);
                    }
                }
                // An empty name or title also falls back to the placeholder.
                if (string.IsNullOrEmpty(tPlayer))
                {
                    tPlayer = "<Unknown Character>";
                }
            }

            // Setup activity object
            Activity activity = new()
            {
                Type = ActivityType.Playing,
                Details = tServer,
                State = tPlayer,
                // For consistency, use a fixed party size
                Party =
                {
                    Size =
                    {
                        MaxSize = 0,       // default: 0
                        CurrentSize = 0,   // default: 0
                    }
                },
                Timestamps =
                {
                    Start = (gsDiscord.DisplayActivityPlayTime) ? _discordStartTime : 0
                },
                Assets =
                {
                    LargeImage = DefaultLargeImage,
                    LargeText = DefaultLargeText,
                    SmallImage = DefaultSmallImage,
                    SmallText = DefaultSmallText,
                }
            };

            // Update Discord activity, unless it was cleaned up meanwhile. A timestamp Start of 0
            // leaves elapsed time unset, so play time disappears when DisplayActivityPlayTime is off.
            lock (_discordLock)
                _discord?.GetActivityManager().UpdateActivity(activity, _updateActivityHandler);
        }

        private void _discordTimer_Tick(Object sender, EventArgs e)
        {
            try
            {
                // A SDK failure, for example when the client goes away, tears integration down.
                // Only switching EnableDiscordIntegration back on sets it up again.
                lock (_discordLock)
                    _discord?.RunCallbacks();
            }
            catch (global::Discord.ResultException)
            {
                CleanupDiscord();
            }
        }

        /// <summary>
        /// Results of update and clear calls are ignored.
        /// </summary>
        private void discordActivityResult(Result result)
        {
        }
    }
}
