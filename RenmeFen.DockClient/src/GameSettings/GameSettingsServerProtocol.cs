/*
 * Holds the protocol-level values the client uses when talking to the server: extended stats,
 * notification level, login method, spell monitoring, the client and server protocol version
 * numbers, the client version string, and whether to disconnect on a protocol mismatch. The
 * numeric modes are plain ints whose meanings appear only in the Description text. Every setter
 * routes through the base page's UpdateSetting with its backing field.
 */
using RenmeFen.DockClient.Core;
using System.ComponentModel;

namespace RenmeFen.DockClient.GameSettings
{
	[DefaultProperty(nameof(ExtendedStats))]
	public class GameSettingsServerProtocol : Common.Settings.SettingsPage
	{
		public const string ID = "serverprotocol";

		public override string SettingsDefaultGroupName => "Server Setup";

		public override string SettingsDefaultDisplayName => "Protocol Options";

		private bool _ExtendedStats = true;
		[DefaultValue(true),
			SortedCategoryAttribute("Advanced Protocol Options", 2),
			DisplayName("Extended Stats"),
			Description("Request extended stats (base, max, race, applied)")]
		public bool ExtendedStats
		{
			get => _ExtendedStats;
			set => UpdateSetting(ref _ExtendedStats, value);
		}

		/// <summary>
		/// Stored as an int, not an enum, so nothing here limits it to the 1 to 3 listed in the
		/// description; the same holds for LoginMethod (0 to 2) and SpellMon (0 to 2).
		/// </summary>
		private int _NotificationLevel = 3;
		[DefaultValue(3),
			SortedCategoryAttribute("Advanced Protocol Options", 2),
			DisplayName("Notification Level"),
			Description("1 = quest, 2 = knowledge, 3 = extra stats and character status flags")]
		public int NotificationLevel
		{
			get => _NotificationLevel;
			set => UpdateSetting(ref _NotificationLevel, value);
		}

		private int _LoginMethod = 2;
		[DefaultValue(2),
			SortedCategoryAttribute("Advanced Protocol Options", 2),
			DisplayName("Login Method"),
			Description("0 = old, 1 = jx, 2 = new")]
		public int LoginMethod
		{
			get => _LoginMethod;
			set => UpdateSetting(ref _LoginMethod, value);
		}

		private int _SpellMon = 2;
		[DefaultValue(2),
			SortedCategoryAttribute("Advanced Protocol Options", 2),
			DisplayName("Monitor Spells"),
			Description("Monitor spell list changes: 0 = off, 1 = on, 2 = on with spell usage")]
		public int SpellMon
		{
			get => _SpellMon;
			set => UpdateSetting(ref _SpellMon, value);
		}

		/// <summary>
		/// The two version overrides default to different numbers, 1023 for the client and 1030 for
		/// the server, and this class does not compare them; the descriptions give how each should
		/// relate to what the server requires and understands.
		/// </summary>
		private int _ClientProtocolVersion = 1023;
		[DefaultValue(1023),
			SortedCategoryAttribute("Protocol Versions", 4),
			DisplayName("Client Protocol Version"),
			Description("Overrides the protocol version number the client understands. Should be equal to (or above) what the server requires. Note this does not change the actual protocol.")]
		public int ClientProtocolVersion
		{
			get => _ClientProtocolVersion;
			set => UpdateSetting(ref _ClientProtocolVersion, value);
		}

		private int _ServerProtocolVersion = 1030;
		[DefaultValue(1030),
			SortedCategoryAttribute("Protocol Versions", 4),
			DisplayName("Server Protocol Version"),
			Description("Overrides the protocol version number the client sends. Should be equal to (or below) what the server understands. Note this does not change the actual protocol.")]
		public int ServerProtocolVersion
		{
			get => _ServerProtocolVersion;
			set => UpdateSetting(ref _ServerProtocolVersion, value);
		}

		/// <summary>
		/// The literal appears both in the initializer and in DefaultValue; if only one is edited,
		/// the property grid and XmlSerializer treat a fresh value as non-default.
		/// </summary>
		private string _ClientVersionString = "Crossfire DockWindow Client v0.8.13.0";
		[DefaultValue("Crossfire DockWindow Client v0.8.13.0"),
			SortedCategoryAttribute("Protocol Versions", 4),
			DisplayName("Client Version String"),
			Description("Client Version to send to the server, for identification purposes")]
		public string ClientVersionString
		{
			get => _ClientVersionString;
			set => UpdateSetting(ref _ClientVersionString, value);
		}

		private bool _DisconnectOnProtocolMismatch = true;
		[DefaultValue(true),
			SortedCategoryAttribute("Protocol Versions", 4),
			DisplayName("Disconnect on protocol mismatch"),
			Description("If the protocol versions would cause issues with playing, disconnect")]
		public bool DisconnectOnProtocolMismatch
		{
			get => _DisconnectOnProtocolMismatch;
			set => UpdateSetting(ref _DisconnectOnProtocolMismatch, value);
		}
	}
}
