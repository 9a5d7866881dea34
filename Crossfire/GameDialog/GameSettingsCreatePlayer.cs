/*
 * Exposes three character-creation presets as settings on a page in the advanced client options
 * group. Each preset is one comma-delimited string of fourteen fields, edited through a
 * comma-delimited string editor. Each setter passes its backing field, the new value and the
 * property name to the inherited UpdateSetting.
 */
using Common;
using Common.WinForms.Editors;
using System.ComponentModel;

namespace Crossfire.GameDialog
{
	[DefaultProperty("CharacterPreset1")]
	public class GameSettingsCreatePlayer: Common.Settings.SettingsPage
	{
#region SettingsID
		public const string ID = "createplayer";
		public override string SettingsDefaultGroupName { get { return "Advanced Client Options"; } }
		public override string SettingsDefaultDisplayName { get { return "Character Creation Presets"; } }
#endregion

#pragma warning disable IDE1006 // Naming Styles
		#region Player Presets
		/// <summary>
		/// This DefaultValue string matches the field initializer below, so a property grid treats
		/// an unedited preset as default; changing only one of them makes the preset look modified.
		/// </summary>
		[DefaultValue("Melee,,Human,,Warrior,,,18,17,15,11,8,9,6")]
		[SortedCategory("Character Presets", 3)]
		[DisplayName("Preset 1")]
		[Description("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
		[Editor(typeof(CommaDelimitedStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CharacterPreset1 { get { return _CharacterPreset1; } set { UpdateSetting(ref _CharacterPreset1, value, "CharacterPreset1"); } }
		/// <summary>
		/// Split on commas, this gives fourteen fields: title Melee, empty name, race Human, empty
		/// racechoice, class Warrior, empty classchoice and start, then str 18 through pow 6.
		/// </summary>
		private string _CharacterPreset1 = "Melee,,Human,,Warrior,,,18,17,15,11,8,9,6";

		[DefaultValue("Ranged,,Fenx,,Ranger,,,15,18,15,11,8,9,8")]
		[SortedCategory("Character Presets", 3)]
		[DisplayName("Preset 2")]
		[Description("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
		[Editor(typeof(CommaDelimitedStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CharacterPreset2 { get { return _CharacterPreset2; } set { UpdateSetting(ref _CharacterPreset2, value, "CharacterPreset2"); } }
		/// <summary>
		/// Same fourteen-field layout, with race Fenx, class Ranger and dex 18 as the highest stat.
		/// </summary>
		private string _CharacterPreset2 = "Ranged,,Fenx,,Ranger,,,15,18,15,11,8,9,8";

		[DefaultValue("Spell Caster,,Elf,,Evoker,,,12,12,13,7,7,18,15")]
		[SortedCategory("Character Presets", 3)]
		[DisplayName("Preset 3")]
		[Description("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
		[Editor(typeof(CommaDelimitedStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string CharacterPreset3 { get { return _CharacterPreset3; } set { UpdateSetting(ref _CharacterPreset3, value, "CharacterPreset3"); } }
		/// <summary>
		/// Same layout again, with race Elf, class Evoker and int 18 as the highest stat.
		/// </summary>
		private string _CharacterPreset3 = "Spell Caster,,Elf,,Evoker,,,12,12,13,7,7,18,15";
		#endregion
#pragma warning restore IDE1006 // Naming Styles
	}
}
