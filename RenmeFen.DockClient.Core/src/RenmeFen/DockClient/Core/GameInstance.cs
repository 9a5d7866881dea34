/*
 * Ties one server connection to its protocol managers and drives the login handshake and key-bound
 * commands. The constructor creates a single socket connection, a handler for incoming messages
 * and a builder for outgoing ones, and hands all three to each manager so they share one channel.
 * An incoming Version message triggers the protocol checks, setup options, info requests and the
 * login-method negotiation. The server's loginmethod reply in turn either sends add-me or requests
 * MOTD, news and rules, and raises OnLogin. Key presses resolve through the keybinding manager
 * into commands sent by the user command manager, with a debounce on repeated keys, and a
 * disconnect clears that debounce state and the account credentials.
 */
using RenmeFen.DockClient.Data;
using RenmeFen.ServerInterface.Managers.AnimationManagement;
using RenmeFen.ServerInterface.Managers.InfoManagement;
using RenmeFen.ServerInterface.Managers.ItemManagement;
using RenmeFen.ServerInterface.Managers.KnowledgeManagement;
using RenmeFen.ServerInterface.Managers.MapManagement;
using RenmeFen.ServerInterface.Managers.MapSizeManagement;
using RenmeFen.ServerInterface.Managers.MessageManagement;
using RenmeFen.ServerInterface.Managers.PlayerManagement;
using RenmeFen.ServerInterface.Managers.QuestManagement;
using RenmeFen.ServerInterface.Managers.SkillManagement;
using RenmeFen.ServerInterface.Managers.SpellManagement;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.Utility.Logging;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.DockClient.Core.Managers.ServerPlayerManagement;
using RenmeFen.DockClient.Core.Utility.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core
{
	public class GameInstance
	{
		/// <summary>
		/// Game Instance Logger
		/// </summary>
		public static Logger Logger { get; } = new Logger("GameInstance", Logger.Levels.Info);

		#region Const Fields
		public const string DefaultClientVersionString = "Crossfire Client";
		#endregion

		#region Public Fields
		/// <summary>
		/// Sent as the "loginmethod" setup only when the server's S-&gt;C version is at least 1026,
		/// and then compared with the server's reply, which logs a warning on a difference.
		/// </summary>
		public int LoginMethod { get; set; } = 2;
		public string ClientVersionString { get; set; } = DefaultClientVersionString;
		/// <summary>
		/// If the server's C-&gt;S version exceeds this, a notice is shown and, with
		/// DisconnectOnProtocolMismatch, the connection ends. Both overridden versions are sent
		/// back to the server in the version reply.
		/// </summary>
		public int OverriddenClientProtocolVersion { get; set; } = 1023;
		public int OverriddenServerProtocolVersion { get; set; } = 1030;
		public bool DisconnectOnProtocolMismatch { get; set; } = true;
		public bool Darkness { get; set; } = true;
		/// <summary>
		/// Sets how many spellmon setup messages go out, with values 1 through SpellMon; 2 sends
		/// spellmon=1 then spellmon=2, and 0 or less sends none.
		/// </summary>
		public int SpellMon { get; set; } = 2;
		/// <summary>
		/// Used only when MapSizeMode is Explicit, right after the version handshake.
		/// </summary>
		public Size MapSize { get; set; } = new Size(11, 11);
		public int NotificationLevel { get; set; } = 3;
		/// <summary>
		/// When true, every executed command is echoed as a "# command" client notice.
		/// </summary>
		public bool DisplayCommands = true;
		#endregion

		#region Properties

		#region Events
		/// <summary>
		/// Raised with LoginMethod 0 for servers below 1026 right after add-me, and otherwise with
		/// the value parsed from the server's loginmethod reply.
		/// </summary>
		public event EventHandler<LoginEventArgs> OnLogin;
		#endregion

		#region Instance
		public string AccountUsername { get; set; } = string.Empty;
		public string AccountPassword { get; set; } = string.Empty;
		public MessageHandler ServerToClient { get; }
		public MessageBuilder ClientToServer { get; }
		public SocketConnection Connection { get; }
		public InfoManager InfoManager { get; }
		public MessageManager MessageManager { get; }
		public ItemManager ItemManager { get; }
		public FaceManagerImage FaceManager { get; }
		public PlayerManager PlayerManager { get; }
		public KnowledgeManager KnowledgeManager { get; }
		public QuestManager QuestManager { get; }
		public SpellManager SpellManager { get; }
		public SkillManager SkillManager { get; }
		public UserCommandManager UserCommandManager { get; }
		public KeybindManager KeybindManager { get; }
		public MapSizeManager MapSizeManager { get; }
		public MapManager MapManager { get; }
		public AnimationDataManager AnimationManager { get; }
		public ServerPlayerManager ServerPlayerManager { get; }
		public AutoCompleteManager AutoCompleteManager { get; }
		#endregion

		#region Pseudo Instance
		/// <summary>
		/// Both panels may stay null; Refocus and SetCommandText then do nothing.
		/// </summary>
		public IGamePanelCommand CommandPanel { get; set; } = null;
		public IGamePanelFocus FocusPanel { get; set; } = null;
		public bool ExtendedStats { get; set; } = false;
		public int FaceSet { get; set; } = 0;
		public MapSizeModes MapSizeMode { get; set; } = MapSizeModes.Maximum;
		public bool FaceCache { get; set; } = false;
		public bool Heartbeat { get; set; } = false;
		/// <summary>
		/// When false, the image_info reply starts no checksum requests and no faces are re-asked.
		/// </summary>
		public bool RequestImageSums { get; set; } = false;
		/// <summary>
		/// Sent as num_look_objects only when positive.
		/// </summary>
		public int NumLookObjects { get; set; } = 0;
		/// <summary>
		/// Sent to the server as the integer value of the sound2 setup.
		/// </summary>
		public AudioSetttings Audio { get; set; } = AudioSetttings.None;
		#endregion

		#region Helper Properties
		public bool ValidPlayer => PlayerManager.Player.ValidPlayer;
		#endregion

		#endregion

		#region Private Fields
		/// <summary>
		/// ID of the last command sent from a non-edit key binding; only nonzero IDs returned by
		/// SendUserCommand are stored, and a disconnect resets it to 0.
		/// </summary>
		private ushort WaitingForCommandID = 0;
		/// <summary>
		/// Key that sent the command in WaitingForCommandID; the two together decide whether a
		/// repeated press is dropped.
		/// </summary>
		private Keys DebounceKey = Keys.None;
		#endregion

		public GameInstance()
		{
			//Generate components
			Connection = new SocketConnection();
			ServerToClient = new MessageHandler(Connection);
			ClientToServer = new MessageBuilder(Connection);

			InfoManager = new InfoManager(Connection, ClientToServer, ServerToClient);
			MessageManager = new MessageManager(Connection, ClientToServer, ServerToClient);
			ItemManager = new ItemManager(Connection, ClientToServer, ServerToClient);
			FaceManager = new FaceManagerImage(Connection, ClientToServer, ServerToClient);
			PlayerManager = new PlayerManager(Connection, ClientToServer, ServerToClient);
			KnowledgeManager = new KnowledgeManager(Connection, ClientToServer, ServerToClient);
			QuestManager = new QuestManager(Connection, ClientToServer, ServerToClient);
			SpellManager = new SpellManager(Connection, ClientToServer, ServerToClient);
			SkillManager = new SkillManager(Connection, ClientToServer, ServerToClient);
			UserCommandManager = new UserCommandManager(Connection, ClientToServer, ServerToClient);
			KeybindManager = new KeybindManager(Connection, ClientToServer, ServerToClient);
			MapSizeManager = new MapSizeManager(Connection, ClientToServer, ServerToClient);
			AnimationManager = new AnimationDataManager(Connection, ClientToServer, ServerToClient);
			// MapSizeManager and AnimationManager must be constructed first because MapManager
			// takes them; likewise AutoCompleteManager needs the five managers passed to it.
			MapManager = new MapManager(Connection, ClientToServer, ServerToClient, MapSizeManager, AnimationManager);
			ServerPlayerManager = new ServerPlayerManager(Connection, ClientToServer, ServerToClient);
			AutoCompleteManager = new AutoCompleteManager(Connection, ClientToServer, ServerToClient, InfoManager, UserCommandManager, SkillManager, SpellManager, ServerPlayerManager);
				
			// Handlers are attached only after every manager exists, since they call into several
			// of them.
			Connection.OnStatusChanged += Connection_OnStatusChanged;
			ServerToClient.Version += ServerToClient_Version;
			ServerToClient.Setup += ServerToClient_Setup;
			ServerToClient.Goodbye += ServerToClient_Goodbye;
			InfoManager.InfoAvailable += InfoManager_InfoAvailable;
			MapSizeManager.MaximumMapSizeChanged += MapSizeManager_MaximumMapSizeChanged;
		}

		#region Private Events
		private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
		{
			switch(e.Status)
			{
			// Only the Disconnected status acts; every other status is ignored.
			case ConnectionStatuses.Disconnected://Reset everything
				WaitingForCommandID = 0;
				DebounceKey = Keys.None;
				AccountUsername = string.Empty;
				AccountPassword = string.Empty;
				break;
			}
		}
		private void ServerToClient_Goodbye(object sender, EventArgs e)
		{
			this.Connection.Disconnect();
		}
		private void ServerToClient_Version(object sender, MessageHandler.VersionEventArgs e)
		{
			Logger.Info("Version: C->S: The server sends {0}, this client understands up to {1}", e.ClientToServerProtocolVersion, 1023);
			Logger.Info("Version: S->C: The server understands up to {0}, this client can send {1}", e.ServerToClientProtocolVersion, 1030);
			Logger.Info("Version: VersionString={0}", e.ClientVersionString);

			// The C->S check runs first so that a mismatch with disconnect enabled returns before
			// any version reply or setup is sent.
			if(e.ClientToServerProtocolVersion > OverriddenClientProtocolVersion)
			{
				var Text = $"This client does not support server protocol version {e.ClientToServerProtocolVersion}. This client knows protocol versions up to {OverriddenClientProtocolVersion}.";
				MessageManager.AddClientMessage(Text, RenmeFen.ServerInterface.Definitions.NewClient.MsgSubTypeClient.Server);

				if(DisconnectOnProtocolMismatch)
				{
					Connection.Disconnect();
					return;
				}
			}
			// The S->C comparison only posts a notice in either direction and never disconnects.
			if(e.ServerToClientProtocolVersion > OverriddenServerProtocolVersion)
			{
				var Text = $"The server supports protocol version {e.ServerToClientProtocolVersion}. This client knows protocol versions up to {OverriddenServerProtocolVersion}. Consider upgrading the client.";
				MessageManager.AddClientMessage(Text, RenmeFen.ServerInterface.Definitions.NewClient.MsgSubTypeClient.Server);
			}
			else if(e.ServerToClientProtocolVersion < OverriddenServerProtocolVersion)
			{
				var Text = $"The server supports protocol version {e.ServerToClientProtocolVersion}. This client knows protocol versions up to {OverriddenServerProtocolVersion} and may send invalid messages to the server.";
				MessageManager.AddClientMessage(Text, RenmeFen.ServerInterface.Definitions.NewClient.MsgSubTypeClient.Server);
			}

			// A blank ClientVersionString falls back to the default string.
			ClientToServer.SendProtocolVersion(OverriddenClientProtocolVersion, OverriddenServerProtocolVersion, String.IsNullOrWhiteSpace(ClientVersionString) ? DefaultClientVersionString : ClientVersionString);

			//Login initialization done here
			if(e.ServerToClientProtocolVersion >= 1026)
			{
				// Each option is its own setup message, sent only to servers at 1026 or above.
				ClientToServer.SendProtocolSetup("notifications", NotificationLevel);
				ClientToServer.SendProtocolSetup("tick", true);
				ClientToServer.SendProtocolSetup("want_pickup", true);
				ClientToServer.SendProtocolSetup("faceset", FaceSet);
				ClientToServer.SendProtocolSetup("facecache", FaceCache);
				ClientToServer.SendProtocolSetup("darkness", Darkness);
				ClientToServer.SendProtocolSetup("extended_stats", ExtendedStats);
				ClientToServer.SendProtocolSetup("map2cmd", true);
				ClientToServer.SendProtocolSetup("newmapcmd", true);
				if(NumLookObjects > 0)
					ClientToServer.SendProtocolSetup("num_look_objects", NumLookObjects);
				for(int i = 1; i <= SpellMon; i++)
					ClientToServer.SendProtocolSetup("spellmon", i);
				ClientToServer.SendProtocolSetup("sound2", (int)Audio);
				ClientToServer.SendProtocolSetup("beat", Heartbeat);
			}

			// SetupMapSize always runs; Explicit mode then overrides the result with MapSize,
			// while Maximum mode relies on MaximumMapSizeChanged.
			MapSizeManager.SetupMapSize();
			if(MapSizeMode == MapSizeModes.Explicit)
				MapSizeManager.SetMapSize(MapSize.Width, MapSize.Height);

			// The image info request comes last; its reply is what starts the checksum batches in
			// InfoManager_InfoAvailable.
			if(e.ServerToClientProtocolVersion >= 1023)
			{
				InfoManager.RequestSkillInfo();
				InfoManager.RequestExperienceTable();
				InfoManager.RequestSpellPaths();
				InfoManager.RequestKnowledgeInfo();
				InfoManager.RequestRaces();
				InfoManager.RequestClasses();
				InfoManager.RequestStartingMap();
				InfoManager.RequestNewCharInfo();

				InfoManager.RequestImageInfo();
			}

			// Servers at 1026 or above negotiate the login method and continue in
			// ServerToClient_Setup; older servers get add-me and OnLogin with 0 at once.
			if(e.ServerToClientProtocolVersion >= 1026)
				ClientToServer.SendProtocolSetup("loginmethod", LoginMethod);
			else
			{
				ClientToServer.SendProtocolAddMe();
				OnLogin?.Invoke(this, new LoginEventArgs()
				{
					LoginMethod = 0,
				});
			}
		}
		private void MapSizeManager_MaximumMapSizeChanged(object sender, MapSizeEventArgs e)
		{
			//Update the map size dynamically if we are in max mode
			if(MapSizeMode == MapSizeModes.Maximum)
				MapSizeManager.SetMapSize(e.Width, e.Height);
		}
		private void ServerToClient_Setup(object sender, MessageHandler.SetupEventArgs e)
		{
			int val;
			// Only the command name is lowercased; the value is compared as received.
			switch(e.SetupCommand.ToLower())
			{
			case "mapsize":
				//server is refusing maps larger than the specified size
				//we did not and cannot know what size we requested,
				//thus this information is necessary to know what we requested
				break;
			case "loginmethod":
				Logger.Info("Setup: {0}={1}", e.SetupCommand, e.SetupValue);
				// A non-integer reply becomes 0, so "FALSE" is treated as method 0 without an
				// error, while any other text such as "abc" also becomes 0 but logs an error.
				if(!int.TryParse(e.SetupValue, out val))
				{
					val = 0;
					if(e.SetupValue != "FALSE")
						Logger.Error("Setup: loginmethod response was {0}", e.SetupValue);
				}

				// A difference only warns; the server's value, not the requested one, decides the
				// path below.
				if(val != LoginMethod)
				{
					Logger.Warning("Setup: Wanted LoginMethod {0}, Server using {1}", LoginMethod, val);
				}

				if(val == 0)
				{
					//Login started to the standard MOTD way
					ClientToServer.SendProtocolAddMe();
				}
				else
				{
					//Start login process
					//Sending additional character-related information/requests can go here.
					InfoManager.RequestMOTD();
					InfoManager.RequestNews();
					InfoManager.RequestRules();
				}

				// OnLogin reports the server's value, so listeners see 0 even if a higher method
				// was requested.
				OnLogin?.Invoke(this, new LoginEventArgs()
				{
					LoginMethod = val,
				});
				break;
			default:
				Logger.Info("Setup: {0}={1}", e.SetupCommand, e.SetupValue);
				break;
			}
		}
		private void InfoManager_InfoAvailable(object sender, InfoManager.InfoAvailableEventArgs e)
		{
			switch(e.InfoType)
			{
			case "image_info":
				if(RequestImageSums == false)
					break;

				// Requests checksums in batches of 500 faces; with LastFace 1234 the ranges are
				// 1-500, 501-1000 and 1001-1234.
				for(int i = 1; i <= InfoManager.ImageInfo.LastFace; i += 500)
					InfoManager.RequestImageSums(i, Math.Min(i + 500 - 1, InfoManager.ImageInfo.LastFace));

				break;
			case "image_sums":
				// Checked on every image_sums reply; faces are asked for only once the collected
				// sums reach LastFace.
				if(InfoManager.ImageSums.Count == InfoManager.ImageInfo.LastFace)
				{
					//Force all faces to be asked for. If they do not exist locally, they will be requested.
					//This will get any new faces or updated faces
					for(int i = 1; i <= InfoManager.ImageInfo.LastFace; i++)
						ClientToServer.SendProtocolAskFace(i);
				}
				break;
			}
		}
		#endregion

		#region Handle Keypresses

		/// <summary>
		/// Find a modifier keybinding for the <see cref="Keys"/> and execute the corresponding command.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		public bool HandleModifierDown(Keys keyData)
		{
			// Modifier bindings are looked up by key and direction, and their commands are never
			// run in edit mode.
			var ModifierBind = KeybindManager.GetModifierBinding(keyData, ModifierKeypressTypes.Down);
			if(ModifierBind == null)
			{
				Logger.Debug("Unknown Modifier Binding (down): {0}", keyData);
				return false;
			}

			//Execute bind command
			HandleBindingCommand(ModifierBind.Command, keyData, false);

			return true;
		}

		/// <summary>
		/// Find a modifier keybinding for the <see cref="Keys"/> and execute the corresponding command.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		public bool HandleModifierUp(Keys keyData)
		{
			var ModifierBind = KeybindManager.GetModifierBinding(keyData, ModifierKeypressTypes.Up);
			if(ModifierBind == null)
			{
				Logger.Debug("Unknown Modifier Binding (up): {0}", keyData);
				return false;
			}

			//Execute bind command
			HandleBindingCommand(ModifierBind.Command, keyData, false);

			return true;
		}

		/// <summary>
		/// Find a keybinding for the <see cref="Keys"/> and execute the corresponding command.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		public bool HandleKeyPress(Keys keyData)
		{
			var Bind = KeybindManager.GetKeyBinding(keyData);
			if(Bind == null)
			{
				Logger.Debug("Unknown Binding: {0}", keyData);
				return false;
			}//No key bind

			//Execute bind command
			HandleBindingCommand(Bind.Command, keyData, Bind.EditMode);

			return true;
		}

		/// <summary>
		/// In edit mode the command is placed in the command panel for the player to finish instead
		/// of being sent.
		/// </summary>
		private void HandleBindingCommand(string Command, Keys keyData, bool EditMode)
		{
			//Execute bind command
			if(EditMode)
			{
				// Replaces the panel text first, then appends a space only when the command is
				// non-empty.
				SetCommandText(Command, false);
				if(!string.IsNullOrEmpty(Command))
					SetCommandText(" ", true);//Leaves space between command and player input that client may add
			}
			else
			{
				// A press is dropped only if it is the same key and its earlier command is still
				// pending; a different key sends immediately and becomes the tracked one.
				if(UserCommandManager.WaitingForCommand(WaitingForCommandID) && DebounceKey == keyData)
				{
					Logger.Debug("Dropped Command {0} [{1}], Waiting for CommandID {2}", Command, DebounceKey, WaitingForCommandID);
					return;
				}
				var CommandID = UserCommandManager.SendUserCommand(Command, 0);
				// A zero ID is not tracked, so the next press of that key is not debounced against
				// it.
				if(CommandID != 0)
				{
					WaitingForCommandID = CommandID;
					DebounceKey = keyData;
				}

				// Focus returns to the focus panel only after a sent command; edit mode leaves
				// focus in the command panel.
				Refocus();
			}
		}

		#endregion

		public void Refocus()
		{
			FocusPanel?.Focus();
		}

		public void SetCommandText(string Command, bool Append)
		{
			CommandPanel?.SetCommandText(Command, Append);
		}

		/// <summary>
		/// Sends without refocusing and ignores the returned ID, so these commands take no part in
		/// the key debounce.
		/// </summary>
		public void ExecuteUserCommand(string command)
		{
			if(string.IsNullOrEmpty(command))
				return;

			if(DisplayCommands)
				MessageManager.AddClientMessage($"# {command}", RenmeFen.ServerInterface.Definitions.NewClient.MsgSubTypeClient.Notice);
			UserCommandManager.SendUserCommand(command, 0);
		}

		public void ExecuteGameCommand(GameCommand command, IWin32Window owner)
		{
			if(command == null)
				return;

			// Matches placeholders such as {target}; "cast {spell} on {target}" prompts twice.
			const string Pattern = @"{(\w+)}";
			var Matches = Regex.Matches(command.CommandString, Pattern, RegexOptions.IgnoreCase);

			string CommandString = command.CommandString;
			Dictionary<string, string> RegexReplace = new Dictionary<string, string>();//Prevent "'a'a;a" -> "'a'a;'b'" in later replace routine
			// Each match prompts, even a repeated placeholder, and the last answer for it wins; an
			// empty or whitespace answer abandons the whole command with nothing sent.
			foreach(Match match in Matches)
			{
				var ParamID = match.Groups[1].Value;
				// The prompt shows the Title of the parameter whose ParameterID matches, or the
				// raw ID if none does.
				string ParameterName = command.CommandParameters.FirstOrDefault(x => x.ParameterID == ParamID)?.Title ?? ParamID;
				var Input = FormPromptString.PromptString(owner, $"Enter {ParameterName}", "", 0);
				if(string.IsNullOrWhiteSpace(Input))
					return;

				RegexReplace[match.Value] = Input.Trim();
			}
			//Replace in command string, in one pass, so no answer is searched for placeholders
			CommandString = Regex.Replace(CommandString, Pattern, m => RegexReplace[m.Value], RegexOptions.IgnoreCase);

			if(DisplayCommands)
				MessageManager.AddClientMessage($"# {CommandString}", RenmeFen.ServerInterface.Definitions.NewClient.MsgSubTypeClient.Notice);
			UserCommandManager.SendUserCommand(CommandString, 0);

			Refocus();
		}

		/// <summary>
		/// With Character scope, a missing host or player name gives null because BuildDataFileName
		/// needs both.
		/// </summary>
		public string GetUserDataFileName(UserData.Scopes scope, string extension)
		{
			return UserData.BuildDataFileName(scope, extension, Connection?.Host, PlayerManager?.Player?.Name);
		}

		#region Support Constant Data Types

		/// <summary>
		/// SoundMusic equals Sound | Music, so the combined value is 3 when sent as sound2.
		/// </summary>
		[Flags]
		public enum AudioSetttings
		{
			None = 0,
			Sound = 1,
			Music = 2,
			[Description("Sound + Music")]
			SoundMusic = 3,
		}

		/// <summary>
		/// With None, neither the handshake nor the maximum-size event calls SetMapSize; only
		/// SetupMapSize runs.
		/// </summary>
		public enum MapSizeModes
		{
			Maximum,//Uses the server-reported maximum values
			Explicit,//Uses the provided values in MapSize
			None//Uses the server or client-specified defaults
		}
		#endregion
	}
}
