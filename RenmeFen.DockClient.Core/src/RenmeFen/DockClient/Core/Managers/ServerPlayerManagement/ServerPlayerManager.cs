/*
 * Keeps a name-keyed list of players on the server, built by parsing the text of server info
 * messages. Player events record the logged-in character's name, so first-person party messages
 * can be credited to it. Each DrawExtInfo message is matched against patterns that may supply a
 * name plus several optional fields. The handler then updates the existing entry with only the
 * fields found, or adds a new entry.
 */
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using TheBlackRoom.Core.Extensions;

namespace RenmeFen.DockClient.Core.Managers.ServerPlayerManagement
{
	public class ServerPlayerManager : DataListManager<string, ServerPlayer, List<ServerPlayer>>
	{
		#region Fields

		/// <summary>
		/// Empty while no character is logged in. Party messages parsed in that state produce no
		/// name and are dropped.
		/// </summary>
		private string _currentPlayerName = string.Empty;

		#endregion Fields

		#region Constructors

		public ServerPlayerManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.Player += Handler_Player;
			Handler.DrawExtInfo += Handler_DrawExtInfo;
		}

		#endregion Constructors

		#region Properties

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => false;
		/// <summary>
		/// Entries are only added or updated here. A logout marks a player inactive instead of
		/// removing it.
		/// </summary>
		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes |
																			DataModificationTypes.Added |
																			DataModificationTypes.Updated;

		#endregion Properties

		#region Methods

		#region Event Handlers

		private void Handler_Player(object sender, MessageHandler.PlayerEventArgs e)
		{
			if (e.tag == 0)
			{
				_currentPlayerName = string.Empty;
				return;
			}

			_currentPlayerName = e.PlayerName;
		}

		private void Handler_DrawExtInfo(object sender, MessageHandler.DrawExtInfoEventArgs e)
		{
			// Each local stays null unless a pattern supplies it. Null means the matching property
			// of an existing player is left unchanged.
			string name = null;
			ServerPlayerActions? action = null;
			string actionDetails = null;
			string partyName = null;
			bool? playerActive = null;
			bool? AFK = null;
			bool? DM = null;
			bool? bot = null;
			bool? hostile = null;

			if (e.MessageType == MsgTypes.Admin)
				switch ((MsgSubTypeAdmin)e.SubType)
				{
					case MsgSubTypeAdmin.Player:
						// The captured first word becomes the player's name, and entering or
						// leaving also sets the active flag.
						if (e.Message.RegexMatches(@"^(\S+) has entered the game\.$", out name))
						{
							action = ServerPlayerActions.LoggedIn;
							actionDetails = "Entered the game";
							playerActive = true;
						}
						else if (e.Message.RegexMatches(@"^(\S+) leaves the game\.$", out name) ||
								 e.Message.RegexMatches(@"^(\S+) left the game\.$", out name))
						{
							action = ServerPlayerActions.LoggedOut;
							actionDetails = "Left the game";
							playerActive = false;
						}
						break;

					case MsgSubTypeAdmin.DM:
						break;
				}
			else if (e.MessageType == MsgTypes.Command)
				switch ((MsgSubTypeCommand)e.SubType)
				{
					case MsgSubTypeCommand.Success:
						// These success messages are in the second person, so they are credited to
						// the current player.
						if (e.Message.RegexMatches(@"^You have formed party: (.*)$", out partyName))
						{
							name = _currentPlayerName;
							action = ServerPlayerActions.PartyJoin;
							actionDetails = "Created party " + partyName;
						}
						else if (e.Message.RegexMatches(@"^You have joined party: (.*)$", out partyName))
						{
							name = _currentPlayerName;
							action = ServerPlayerActions.PartyJoin;
							actionDetails = "Joined party " + partyName;
						}
						else if (e.Message.RegexMatches(@"^You leave party (.*)\.$", out partyName))
						{
							name = _currentPlayerName;
							action = ServerPlayerActions.PartyLeave;
							actionDetails = "Left party " + partyName;
							// An empty, non-null party name clears the player's party; null would
							// leave it as it was.
							partyName = string.Empty;
						}
						break;

					case MsgSubTypeCommand.Who:
						// The summary line of the who listing supplies no name and sets no fields.
						if (e.Message.RegexMatches(@"^Total Players"))
						{
						}
						else if (e.Message.RegexMatches(@"^\[fixed\](\S+)", out name))
						{
							// Each tag sets its flag to true or false explicitly, so a tag missing
							// from a later listing clears that flag.
							bot = e.Message.RegexMatches(@"<BOT>");
							AFK = e.Message.RegexMatches(@"<AFK>");
							DM = e.Message.RegexMatches(@"<WIZ>");
							hostile = e.Message.RegexMatches(@"<Hostile>");
							playerActive = true;
						}
						break;
				}
			else if (e.MessageType == MsgTypes.Communication)
			{
				// Skipped so that patterns such as the catch-all emote one cannot record a player
				// named You from the local player's own lines.
				if (e.Message.StartsWith("You"))
				{ }
				else
				{
					switch ((MsgSubTypeCommunication)e.SubType)
					{
						case MsgSubTypeCommunication.Say:
							if (e.Message.RegexMatches(@"^(\S+) says: (.*)$", out name, out actionDetails))
								action = ServerPlayerActions.Say;
							break;

						case MsgSubTypeCommunication.Tell:
							if (e.Message.RegexMatches(@"^(\S+) tells you: (.*)$", out name, out actionDetails))
								action = ServerPlayerActions.Tell;
							break;

						case MsgSubTypeCommunication.Me:
						case MsgSubTypeCommunication.Emote:
							// Emotes have no separator, so the first word is taken as the name and
							// the rest as the details.
							if (e.Message.RegexMatches(@"^(\S+) (.*)$", out name, out actionDetails))
								action = ServerPlayerActions.Emote;
							break;

						case MsgSubTypeCommunication.Party:
							// Party chat is tried first, then leave notices, then join notices.
							// The first pattern that matches decides the action.
							if (e.Message.RegexMatches(@"^<(.*?)> (\S+) says: (.*)$", out partyName, out name, out actionDetails))
								action = ServerPlayerActions.PartySay;
							else if (e.Message.RegexMatches(@"^(\S+) leaves party (.*)\.$", out name, out partyName))
							{
								action = ServerPlayerActions.PartyLeave;
								actionDetails = "Left party " + partyName;
								partyName = string.Empty;
							}
							else if (e.Message.RegexMatches(@"^(\S+) joins party (.*)$", out name, out partyName))
							{
								action = ServerPlayerActions.PartyJoin;
								actionDetails = "Joined party " + partyName;
							}
							break;

						case MsgSubTypeCommunication.Shout:
							if (e.Message.RegexMatches(@"^(\S+) shouts: (.*)$", out name, out actionDetails))
								action = ServerPlayerActions.Shout;
							break;

						case MsgSubTypeCommunication.Chat:
							if (e.Message.RegexMatches(@"^(\S+) chats: (.*)$", out name, out actionDetails))
								action = ServerPlayerActions.Chat;
							break;
					}
				}
			}

			// Unrecognised messages, and first-person messages with no current player, stop here.
			if (string.IsNullOrEmpty(name))
				return;

			bool Update = false;
			ServerPlayer player;
			int index;
			// An existing player is edited between BeginPropertiesChanged and
			// EndPropertiesChanged, so the names of the changed properties can be passed to
			// UpdateDataObject.
			if (GetDataObject(name, out player, out index))
			{
				player.BeginPropertiesChanged();
				Update = true;
			}
			else
			{
				player = new ServerPlayer { PlayerName = name };
			}

			if (playerActive != null)
				player.Active = (bool)playerActive;
			if (partyName != null)
				player.PartyName = partyName;
			if (action != null)
				player.Action = (ServerPlayerActions)action;
			if (actionDetails != null)
				player.ActionDetails = actionDetails;
			if (AFK != null)
				player.AFK = (bool)AFK;
			if (DM != null)
				player.DungeonMaster = (bool)DM;
			if (bot != null)
				player.Bot = (bool)bot;
			if (hostile != null)
				player.Hostile = (bool)hostile;
			if (Update)
			{
				// LastUpdate is stamped only on updates. New entries are added keyed by name and
				// keep its default value.
				player.LastUpdate = DateTime.Now;
				IReadOnlyCollection<string> PropertiesChanged = player.EndPropertiesChanged();
				index = UpdateDataObject(player, PropertiesChanged);
			}
			else
			{
				index = AddDataObject(name, player);
			}
		}

		#endregion Event Handlers

		#endregion Methods
	}
}
