/*
 * Stores two semicolon-delimited command lists, one for after a player is chosen and one for when
 * the server sends a new map; each is a string property whose setter passes its backing field by
 * ref to the base page's UpdateSetting.
 */
using RenmeFen.DockClient.Core;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace RenmeFen.DockClient.GameSettings
{
	[DefaultProperty(nameof(OnChoosePlayer))]
	public class GameSettingsAutoCommands : Common.Settings.SettingsPage
	{
		public const string ID = "autocommands";

		public override string SettingsDefaultGroupName => "Advanced Client Options";

		public override string SettingsDefaultDisplayName => "Auto-Commands";

		private string _OnChoosePlayer = "";
		/// <summary>
		/// The Editor attribute makes a property grid edit this string with
		/// SemicolonDelimitedStringEditor instead of a plain text box; the empty initializer
		/// matches DefaultValue("").
		/// </summary>
		[DefaultValue(""),
			SortedCategoryAttribute("Events", 2),
			DisplayName("On Choose Player"),
			Description("List of commands to run after choosing a player. Use ; to delimit commands."),
			Editor(typeof(Common.WinForms.Editors.SemicolonDelimitedStringEditor),
				typeof(UITypeEditor))]
		public string OnChoosePlayer
		{
			get => _OnChoosePlayer;
			set => UpdateSetting(ref _OnChoosePlayer, value);
		}

		private string _OnNewMap = "";
		[DefaultValue(""),
			SortedCategoryAttribute("Events", 2),
			DisplayName("On New Map"),
			Description("List of commands to run when the server sends a new map. Use ; to delimit commands."),
			Editor(typeof(Common.WinForms.Editors.SemicolonDelimitedStringEditor),
				typeof(UITypeEditor))]
		public string OnNewMap
		{
			get => _OnNewMap;
			set => UpdateSetting(ref _OnNewMap, value);
		}
	}
}
