/*
 * Base class for dock-client game plugins, wired up through the MainWindow, gameInstance and two
 * settings manager properties. Assigning gameInstance hooks that instance's connection status and
 * player events. Those handlers call ClearGamePlugin where state must be dropped, then forward to
 * the PlayerChanged or ConnectionStatusChanged overrides. The settings manager setters only raise
 * Removing and Adding notifications through the protected events. UIThread and MessageBox both go
 * through MainWindow, so they depend on it being set.
 */
using RenmeFen.DockClient.Core.Utility.Forms;
using Common.Settings;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.Core.GamePlugins
{
	public abstract class GamePluginBase
	{
		#region Fields

		private GameInstance _gameInstance;
		private SettingsManager _settingsManager;
		private SettingsManager _playerSettingsManager;

		#endregion Fields

		#region Events

		protected event EventHandler<InstanceChangedEventArgs<GameInstance>> GameInstanceChanged;

		protected event EventHandler<InstanceChangedEventArgs<SettingsManager>> SettingsManagerChanged;

		protected event EventHandler<InstanceChangedEventArgs<SettingsManager>> PlayerSettingsManagerChanged;

		#endregion Events

		#region Methods

		#region Server Events

		private void ServerToClient_Player(object sender, MessageHandler.PlayerEventArgs e)
		{
			// A tag of zero means no player: player state is cleared first, then subclasses get an
			// empty name, so PlayerChanged never receives null from this path.
			if (e.tag == 0)
			{
				ClearGamePlugin(ClearTypeFlags.Player);
				PlayerChanged(String.Empty);
			}
			else
			{
				PlayerChanged(e.PlayerName);
			}
		}

		private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
		{
			// On disconnect, server and player state are both cleared (flags combine to 3) before
			// subclasses learn the new status. Other statuses are forwarded without clearing.
			if (e.Status == ConnectionStatuses.Disconnected)
			{
				ClearGamePlugin(ClearTypeFlags.Server | ClearTypeFlags.Player);
			}

			ConnectionStatusChanged(e.Status);
		}

		#endregion Server Events

		#region Overrides

		/// <summary>
		/// Empty hooks, so subclasses override only the ones they need.
		/// </summary>
		public virtual void SetupGamePlugin()
		{
		}

		public virtual void CleanupGamePlugin()
		{
		}

		protected virtual void PlayerChanged(string PlayerName)
		{
		}

		protected virtual void ConnectionStatusChanged(ConnectionStatuses connectionStatus)
		{
		}

		/// <summary>
		/// Receives a combination of ClearTypeFlags. With Server | Player both bits are set, so
		/// overrides should test each flag rather than compare for equality.
		/// </summary>
		protected virtual void ClearGamePlugin(ClearTypeFlags ClearTypes)
		{
		}

		#endregion Overrides

		#region Utility

		protected void UIThread(MethodInvoker action)
		{
			Form mainWindow = MainWindow;

			// With no main window there is nothing to marshal onto, so the action is dropped
			// rather than run on the calling thread.
			if (mainWindow == null)
				return;

			mainWindow.UIThread(action);
		}

		protected void MessageBox(string message, string caption = "")
		{
			// Null and empty captions both fall back to the fixed default caption.
			if (String.IsNullOrEmpty(caption))
			{
				caption = "Crossfire DockWindow Client";
			}

			FormFormattedMessageBox.Show(MainWindow, message, caption);
		}

		#endregion Utility

		#endregion Methods

		#region Properties

		private Form _MainWindow;
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public Form MainWindow
		{
			get => _MainWindow;
			set => _MainWindow = value;
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public GameInstance gameInstance
		{
			get => _gameInstance;
			set
			{
				// Reassigning the same instance does nothing: handlers are not detached and
				// reattached, and no change events fire.
				if (_gameInstance == value)
					return;

				// The old instance is unhooked and announced as Removing before the field changes,
				// so subscribers still see it as current while they detach.
				if (_gameInstance != null)
				{
					_gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
					_gameInstance.ServerToClient.Player -= ServerToClient_Player;
					GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>(_gameInstance, ChangeTypes.Removing));
				}

				_gameInstance = value;

				// Setting null leaves the plugin unhooked and raises no Adding event.
				if (_gameInstance != null)
				{
					_gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
					_gameInstance.ServerToClient.Player += ServerToClient_Player;
					GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>(_gameInstance, ChangeTypes.Adding));
				}
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public SettingsManager settingsManager
		{
			get => _settingsManager;
			set
			{
				// Same pattern as gameInstance, with no server events to hook: Removing for the
				// old manager, then Adding for the new one. Each is skipped when that side is
				// null.
				if (_settingsManager == value)
					return;

				if (_settingsManager != null)
					SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_settingsManager, ChangeTypes.Removing));

				_settingsManager = value;

				if (_settingsManager != null)
					SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_settingsManager, ChangeTypes.Adding));
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public SettingsManager playerSettingsManager
		{
			get => _playerSettingsManager;
			set
			{
				// Mirrors settingsManager for the per-player settings.
				if (_playerSettingsManager == value)
					return;

				if (_playerSettingsManager != null)
					PlayerSettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_playerSettingsManager, ChangeTypes.Removing));

				_playerSettingsManager = value;

				if (_playerSettingsManager != null)
					PlayerSettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_playerSettingsManager, ChangeTypes.Adding));
			}
		}

		#endregion Properties

		#region Sub-Classes

		/// <summary>
		/// Marked as flags so Server and Player can be passed to ClearGamePlugin together.
		/// </summary>
		[Flags]
		public enum ClearTypeFlags
		{
			Server = 1,
			Player = 2
		}

		#endregion Sub-Classes
	}
}
