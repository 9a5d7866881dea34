/*
 * Base class for game plugins. The host assigns a game instance, two settings managers and a main
 * window, and this class turns changes to them into protected events and overridable hooks.
 * Assigning gameInstance moves the connection-status and player subscriptions from the old
 * instance to the new one, so PlayerChanged and ConnectionStatusChanged only fire for the current
 * instance. A player message with tag 0 or a stopped connection first calls ClearGamePlugin with
 * the matching flags and then the change hook. UIThread and MessageBox give derived classes access
 * to the main window.
 */
using Common.Settings;
using Crossfire.GamePanels;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IxriTo.WinForms.Extensions;

namespace Crossfire.GamePlugins {
    public abstract class GamePluginBase {
        private GameInstance _gameInstance;
        private SettingsManager _settingsManager;
        private SettingsManager _playerSettingsManager;

        /// <summary>
        /// Hooks with empty bodies. A plugin overrides them for its own setup and teardown, and
        /// nothing in this class calls them.
        /// </summary>
        public virtual void SetupGamePlugin() { }
        public virtual void CleanupGamePlugin() { }

        /// <summary>
        /// Browsable(false) and EditorBrowsable(Never) keep these host-set properties out of
        /// property grids and IntelliSense.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Form MainWindow { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GameInstance gameInstance {
            get {
                return _gameInstance;
            }
            set {
                // Assigning the same instance again returns early, so no handler is attached twice
                // and no events fire.
                if (_gameInstance == value)
                    return;

                // Handlers are detached from the old instance before Removing is raised, so its
                // events no longer reach this plugin after the swap. Setting null raises only
                // Removing.
                if (_gameInstance != null) {
                    _gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
                    _gameInstance.ServerToClient.Player -= ServerToClient_Player;

                    GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>(_gameInstance, ChangeTypes.Removing));
                }

                _gameInstance = value;

                if (_gameInstance != null) {
                    _gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
                    _gameInstance.ServerToClient.Player += ServerToClient_Player;

                    GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>(_gameInstance, ChangeTypes.Adding));
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager settingsManager {
            get {
                return _settingsManager;
            }
            set {
                // Works like gameInstance but has no subscriptions. The same value does nothing,
                // the old manager is reported as Removing and the new one as Adding.
                if (_settingsManager == value)
                    return;

                if (_settingsManager != null) {
                    SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_settingsManager, ChangeTypes.Removing));
                }

                _settingsManager = value;

                if (_settingsManager != null) {
                    SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_settingsManager, ChangeTypes.Adding));
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager playerSettingsManager {
			get {
				return _playerSettingsManager;
			}
			set {
				// Mirrors settingsManager for the per-player settings and raises
				// PlayerSettingsManagerChanged.
				if (_playerSettingsManager == value)
					return;

				if (_playerSettingsManager != null) {
					PlayerSettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_playerSettingsManager, ChangeTypes.Removing));
				}

				_playerSettingsManager = value;

				if (_playerSettingsManager != null) {
					PlayerSettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_playerSettingsManager, ChangeTypes.Adding));
				}
			}
		}

        /// <summary>
        /// Fired when the gameInstance property is changed
        /// </summary>
        protected event EventHandler<InstanceChangedEventArgs<GameInstance>> GameInstanceChanged;

        /// <summary>
        /// Fired when the settingsManager property is changed
        /// </summary>
        protected event EventHandler<InstanceChangedEventArgs<SettingsManager>> SettingsManagerChanged;

        /// <summary>
        /// Fired when the playerSettingsManager property is changed
        /// </summary>
        protected event EventHandler<InstanceChangedEventArgs<SettingsManager>> PlayerSettingsManagerChanged;

		private void ServerToClient_Player(object sender, PlayerEventArgs e) {
			// Tag 0 is handled as the player going away. Player state is cleared and PlayerChanged
			// gets an empty name instead of e.PlayerName.
			if (e.tag == 0) {
				ClearGamePlugin(ClearTypeFlags.Player);
				PlayerChanged(String.Empty);
				return;
			}

			PlayerChanged(e.PlayerName);
		}

		private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e) {
			// A stopped connection clears both server and player state (flags 1 | 2 = 3) before
			// derived classes see the status. Every status, Stopped included, still reaches
			// ConnectionStatusChanged.
			if (e.Status == ConnectionStatuses.Stopped) {
				ClearGamePlugin(ClearTypeFlags.Server | ClearTypeFlags.Player);
			}

			ConnectionStatusChanged(e.Status);
		}

        protected virtual void PlayerChanged(string PlayerName) {

        }

        protected virtual void ConnectionStatusChanged(ConnectionStatuses connectionStatus) {

        }

        protected virtual void ClearGamePlugin(ClearTypeFlags ClearTypes) { }

		/// <summary>
		/// These are distinct bit values, so one ClearGamePlugin call can name several kinds of
		/// state at once.
		/// </summary>
		[Flags]
		public enum ClearTypeFlags {
			Server = 1,
			Player = 2,
		}

		protected void UIThread(MethodInvoker action) {
            var form = MainWindow;
            // Without a main window the action is dropped, not run on the calling thread.
            if (form == null) return;

            form.UIThread(action);
        }

        protected void MessageBox(string message, string caption = "") {
            // A null or empty caption falls back to the client's default title.
            if (string.IsNullOrEmpty(caption)) caption = "Crossfire DockWindow Client";
            Crossfire.Utility.Forms.FormFormattedMessageBox.Show(MainWindow, message, caption);
        }
    }
}
