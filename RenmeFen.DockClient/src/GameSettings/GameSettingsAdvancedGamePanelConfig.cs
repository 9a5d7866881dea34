/*
 * Holds six switches that decide which categories of game panel the client may offer, and answers
 * that question through HasEnabledFlag. Each bool property is backed by a private field, and its
 * setter hands that field by ref to the base SettingsPage's UpdateSetting. The attributes tell a
 * property grid how to group, name and default each property. A caller passes a panel's
 * GamePanelTypeFlags to HasEnabledFlag and gets false when any of those flags belongs to a
 * category that is switched off.
 */
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using System;
using System.ComponentModel;

namespace RenmeFen.DockClient.GameSettings
{
	[DefaultProperty(nameof(DungeonMasterPanels))]
	public class GameSettingsAdvancedGamePanelConfig : Common.Settings.SettingsPage
	{
		/// <summary>
		/// Public constant naming this page; each of the other settings pages declares its own ID
		/// constant with different text.
		/// </summary>
		public const string ID = "advancedgamepanelconfig";

		public override string SettingsDefaultGroupName => "Advanced Client Options";

		public override string SettingsDefaultDisplayName => "Game Panels";

		private bool _DungeonMasterPanels;
		[DefaultValue(false),
			SortedCategory("Game Panel Types", 0),
			DisplayName("Dungeon Master Panels"),
			Description("Enable or disable Game Panels specifically designed for dungeon masters and admins. Requires restart to take effect.")]
		public bool DungeonMasterPanels
		{
			get => _DungeonMasterPanels;
			set => UpdateSetting(ref _DungeonMasterPanels, value);
		}

		private bool _SecondaryPanels;
		[DefaultValue(false),
			SortedCategoryAttribute("Game Panel Types", 0),
			DisplayName("Secondary Panels"),
			Description("Enable or disable secondary versions of existing Game Panels, that allow for an additional view with a different display or filtering.")]
		public bool SecondaryPanels
		{
			get => _SecondaryPanels;
			set => UpdateSetting(ref _SecondaryPanels, value);
		}

		/// <summary>
		/// ExternalPanels is the only switch here that starts on, so its true initializer must stay
		/// equal to its DefaultValue(true); if they differed, a fresh page would show this option
		/// as changed from its default.
		/// </summary>
		private bool _ExternalPanels = true;
		[DefaultValue(true),
			SortedCategoryAttribute("Game Panel Types", 0),
			DisplayName("External Panels"),
			Description("Enable or disable Game Panels that add functionality to the client but are not part of the crossfire game. Requires restart to take effect.")]
		public bool ExternalPanels
		{
			get => _ExternalPanels;
			set => UpdateSetting(ref _ExternalPanels, value);
		}

		private bool _ExperimentalPanels;
		[DefaultValue(false),
			SortedCategoryAttribute("Game Panel Types", 0),
			DisplayName("Experimental Panels"),
			Description("Enable or disable Game Panels that are experimental or not complete. Requires restart to take effect.")]
		public bool ExperimentalPanels
		{
			get => _ExperimentalPanels;
			set => UpdateSetting(ref _ExperimentalPanels, value);
		}

		private bool _DebugPanels;
		[DefaultValue(false),
			SortedCategoryAttribute("Game Panel Types", 0),
			DisplayName("Debug Panels"),
			Description("Enable or disable Game Panels specifically designed for development and debugging. Requires restart to take effect.")]
		public bool DebugPanels
		{
			get => _DebugPanels;
			set => UpdateSetting(ref _DebugPanels, value);
		}

		private bool _ObsoletePanels;
		[DefaultValue(false),
			SortedCategoryAttribute("Game Panel Types", 0),
			DisplayName("Obsolete Panels"),
			Description("Enable or disable Game Panels that are no longer needed, used or maintained. Requires restart to take effect.")]
		public bool ObsoletePanels
		{
			get => _ObsoletePanels;
			set => UpdateSetting(ref _ObsoletePanels, value);
		}

		/// <summary>
		/// Each flag that is present is checked against its own switch, and the first disabled one
		/// returns false, so a panel needs every one of its categories enabled. Example: flags
		/// DungeonMaster | Debug, with DungeonMasterPanels true and DebugPanels false, pass the
		/// first test and fail the Debug test, returning false. Flags that carry none of the six
		/// tested values fall through every test and return true.
		/// </summary>
		public bool HasEnabledFlag(GamePanelTypeFlags flags)
		{
			if (flags.HasFlag(GamePanelTypeFlags.DungeonMaster) && !DungeonMasterPanels)
				return false;
			if (flags.HasFlag(GamePanelTypeFlags.SecondaryType) && !SecondaryPanels)
				return false;
			if (flags.HasFlag(GamePanelTypeFlags.External) && !ExternalPanels)
				return false;
			if (flags.HasFlag(GamePanelTypeFlags.Experimental) && !ExperimentalPanels)
				return false;
			if (flags.HasFlag(GamePanelTypeFlags.Debug) && !DebugPanels)
				return false;
			if (flags.HasFlag(GamePanelTypeFlags.Obsolete) && !ObsoletePanels)
				return false;

			return true;
		}
	}
}
