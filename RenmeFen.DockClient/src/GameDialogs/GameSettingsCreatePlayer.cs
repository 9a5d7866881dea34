/*
 * Holds three character-creation presets on a settings page shown in a property grid, under a
 * fixed group and display name. Each preset is one comma-delimited line edited with a
 * comma-delimited string editor. Every setter passes its backing field by reference to the base
 * class's UpdateSetting instead of assigning it directly.
 */
using System.ComponentModel;
using System.Drawing.Design;

using Common.Settings;
using Common.WinForms.Editors;

namespace RenmeFen.DockClient.GameDialogs
{
    /// <summary>
    /// Makes CharacterPreset1 the property selected first when the grid opens this page.
    /// </summary>
    [DefaultPropertyAttribute("CharacterPreset1")]
    public class GameSettingsCreatePlayer : SettingsPage
    {
        public const string ID = "createplayer";

        public override string SettingsDefaultGroupName { get { return "Advanced Client Options"; } }
        public override string SettingsDefaultDisplayName { get { return "Character Creation Presets"; } }

        #region Character Presets
        /// <summary>
        /// Keep this initializer identical to the DefaultValueAttribute below: the property grid
        /// compares against the attribute to bold changed values and to reset them, so a mismatch
        /// would show the untouched preset as modified. The 14 fields read as title Melee, empty
        /// name, race Human, empty racechoice, class Warrior, empty classchoice and start, then str
        /// 18, dex 17, con 15, wis 11, cha 8, int 9, pow 6.
        /// </summary>
        private string _CharacterPreset1 = "Melee,,Human,,Warrior,,,18,17,15,11,8,9,6";
        [SortedCategoryAttribute("Character Presets", 3)]
        [DefaultValueAttribute("Melee,,Human,,Warrior,,,18,17,15,11,8,9,6")]
        [DisplayNameAttribute("Preset 1")]
        [DescriptionAttribute("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
        [EditorAttribute(typeof(CommaDelimitedStringEditor), typeof(UITypeEditor))]
        public string CharacterPreset1
        {
            get { return _CharacterPreset1; }
            // Passing the field by ref lets UpdateSetting store the value itself.
            set { UpdateSetting(ref _CharacterPreset1, value); }
        }

        /// <summary>
        /// Same 14-field layout, with dex 18 as the highest stat and pow 8.
        /// </summary>
        private string _CharacterPreset2 = "Ranged,,Fenx,,Ranger,,,15,18,15,11,8,9,8";
        [SortedCategoryAttribute("Character Presets", 3)]
        [DefaultValueAttribute("Ranged,,Fenx,,Ranger,,,15,18,15,11,8,9,8")]
        [DisplayNameAttribute("Preset 2")]
        [DescriptionAttribute("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
        [EditorAttribute(typeof(CommaDelimitedStringEditor), typeof(UITypeEditor))]
        public string CharacterPreset2
        {
            get { return _CharacterPreset2; }
            set { UpdateSetting(ref _CharacterPreset2, value); }
        }

        /// <summary>
        /// Same layout, with int 18 and pow 15 high and wis and cha both at 7.
        /// </summary>
        private string _CharacterPreset3 = "Spell Caster,,Elf,,Evoker,,,12,12,13,7,7,18,15";
        [SortedCategoryAttribute("Character Presets", 3)]
        [DefaultValueAttribute("Spell Caster,,Elf,,Evoker,,,12,12,13,7,7,18,15")]
        [DisplayNameAttribute("Preset 3")]
        [DescriptionAttribute("Preset Character Format: [title],[name],[race],[racechoice],[class],[classchoice],[start],[str],[dex],[con],[wis],[cha],[int],[pow]")]
        [EditorAttribute(typeof(CommaDelimitedStringEditor), typeof(UITypeEditor))]
        public string CharacterPreset3
        {
            get { return _CharacterPreset3; }
            set { UpdateSetting(ref _CharacterPreset3, value); }
        }
        #endregion
    }
}
