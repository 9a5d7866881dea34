/*
 * Holds the three colours used to highlight a character's stat values: one for a bonus, one for a
 * penalty, and one for both at once. Each colour is a System.Drawing.Color property shown in the
 * property grid but skipped by XmlSerializer, paired with a hidden string property that the
 * serializer writes under the same element name. The string twins convert through
 * SerializableColourConverter and assign back through the Color property, so loaded values pass
 * through UpdateSetting like edits made in the grid.
 */
using Common.Drawing;
using Common.Settings;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.GamePanels.CharacterPanel
{ 
    ///<summary>
    /// GameSettingsCharacterPanelTheme - Settings for character panel theme
    /// </summary>
    [DefaultPropertyAttribute("StatBonus")]
    public class GameSettingsCharacterPanelTheme : SettingsPage
    {
        public const string ID = "charactertheme";

        public override string SettingsDefaultGroupName => "Character Panel Theme";
        public override string SettingsDefaultDisplayName => "Stat Highlighting";

        #region GameSettingsCharacterPanelTheme members

        /// <summary>
        /// Colour of stat is bonus.
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "SteelBlue")]
        [SortedCategoryAttribute("Stat Highlight", 2)]
        [DisplayName("Bonus Colour")]
        [Description("Colour of stat value when it has a bonus. Transparent=Don't Highlight")]
        [XmlIgnore]
        public System.Drawing.Color StatBonus
        {
            get
            {
                return this._StatBonus;
            } // get

            set
            {
                UpdateSetting(ref this._StatBonus, value);
            } // set
        } // StatBonus

        /// <summary>
        /// XmlSerializer cannot store a Color directly, so this string stands in for StatBonus in
        /// the XML; Browsable(false) and EditorBrowsable.Never keep it out of the property grid and
        /// IntelliSense.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        XmlElement("StatBonus"),
        DefaultValueAttribute("SteelBlue")]
        public string XML_StatBonus
        {
            get
            {
                return SerializableColourConverter.ToString(StatBonus);
            }
            set
            {
                // Assigns through StatBonus rather than the field, so a value read from XML goes
                // through UpdateSetting.
                StatBonus = SerializableColourConverter.FromString(value);
            }
        }

        /// <summary>
        /// The default is written in three places: this initializer and the two DefaultValue
        /// attributes; change all of them together or the default and the stored value can
        /// disagree.
        /// </summary>
        private System.Drawing.Color _StatBonus = System.Drawing.Color.SteelBlue;

        /// <summary>
        /// Colour of stat if penality
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "DarkRed")]
        [SortedCategoryAttribute("Stat Highlight", 2)]
        [DisplayName("Penalty Colour")]
        [Description("Colour of stat value when it has a penalty. Transparent=Don't Highlight")]
        [XmlIgnore]
        public System.Drawing.Color StatPenalty
        {
            get
            {
                return this._StatPenalty;
            } // get

            set
            {
                UpdateSetting(ref this._StatPenalty, value);
            } // set
        } // StatPenalty

        /// <summary>
        /// Serialized twin of StatPenalty, stored under the StatPenalty element; it follows the
        /// same pattern as XML_StatBonus.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        XmlElement("StatPenalty"),
        DefaultValueAttribute("DarkRed")]
        public string XML_StatPenalty
        {
            get
            {
                return SerializableColourConverter.ToString(StatPenalty);
            }
            set
            {
                StatPenalty = SerializableColourConverter.FromString(value);
            }
        }

        /// <summary>
        /// Keep this default in step with the DarkRed DefaultValue attributes on StatPenalty and
        /// XML_StatPenalty.
        /// </summary>
        private System.Drawing.Color _StatPenalty = System.Drawing.Color.DarkRed;

        /// <summary>
        /// Colour of stat if both bonus and penality.
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "Orange")]
        [SortedCategoryAttribute("Stat Highlight", 2)]
        [DisplayName("Bonus && Penalty Colour")]
        [Description("Colour of stat value when it has both a bonus and penalty that cancel each other out. Transparent=Don't Highlight")]
        [XmlIgnore]
        public System.Drawing.Color StatBoth
        {
            get
            {
                return this._StatBoth;
            } // get

            set
            {
                UpdateSetting(ref this._StatBoth, value);
            } // set
        } // StatBoth

        /// <summary>
        /// Serialized twin of StatBoth; its setter goes through StatBoth, so loading runs
        /// UpdateSetting.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        XmlElement("StatBoth"),
        DefaultValueAttribute("Orange")]
        public string XML_StatBoth
        {
            get
            {
                return SerializableColourConverter.ToString(StatBoth);
            }
            set
            {
                StatBoth = SerializableColourConverter.FromString(value);
            }
        }

        /// <summary>
        /// Keep this default in step with the Orange DefaultValue attributes on StatBoth and
        /// XML_StatBoth.
        /// </summary>
        private System.Drawing.Color _StatBoth = System.Drawing.Color.Orange;
        #endregion GameSettingsCharacterPanelTheme members
    } // GameSettingsCharacterPanelTheme

} // RenmeFen.DockClient.GamePanels.CharacterPanel
