/*
 * Holds the theme settings for the client window and game panels: a window theme, panel colours
 * and fonts, list selection and highlight colours, a selection style and a button colour. Each
 * visible property stores into a private field through UpdateSetting from the SettingsPage base.
 * The field initialisers match the DefaultValue attributes, so a fresh page already holds its
 * defaults. Colour and Font properties are marked XmlIgnore, and each is mirrored by a hidden
 * string property whose XmlElement takes the original name, so the XML carries text while the
 * property grid edits the real types. The list colours and SelectionStyle are read by
 * GameSettingsThemeWindowHelper when owner-drawn lists paint their items.
 */
using Common;
using Common.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Core.GameSettings
{
    [DefaultProperty("Theme")]
    public class GameSettingsThemeWindow : Common.Settings.SettingsPage
    {
        /// <summary>
        /// Key of this settings page; as a const it is compiled into any caller that reads it.
        /// </summary>
        public const string ID = "themewindow";

        #region Prototype
        /// <summary>
        /// Window theme choices; Light is value 0, which is both the starting value of the backing
        /// field and the DefaultValue on Theme.
        /// </summary>
        public enum Themes
        {
            Light,
            Dark,
            Blue
        }

        /// <summary>
        /// Selection look for list items. The helper casts the outline members to float and uses
        /// them as pen widths in pixels, so ThinOutline draws a 1-pixel frame and ThickOutline a
        /// 3-pixel one. Fill is 0 and Hidden is -1, and neither is used as a width, so renumbering
        /// these members changes the outline thickness.
        /// </summary>
        public enum SelectionStyles
        {
            [Description("Fill Background")]
            Fill = 0,
            [Description("Thin Outline")]
            ThinOutline = 1,
            [Description("Outline")]
            Outline = 2,
            [Description("Thick Outline")]
            ThickOutline = 3,
            /// <summary>
            /// Hidden carries no Description, and the helper's drawing methods reach an empty
            /// branch for it, so they paint nothing for the selected item.
            /// </summary>
            Hidden = -1,
        }
        #endregion

        private Themes _WindowTheme;

        //Defaults For Serialization 
        private const string DefaultFont = "Microsoft Sans Serif, 8.25pt";
        /// <summary>
        /// These strings are parsed into the starting Font fields and also serve as the
        /// DefaultValue of both the Font and the string properties, so a changed default needs
        /// changing only here.
        /// </summary>
        private const string DefaultSecondaryFont = "Microsoft Sans Serif, 7pt";

        /// <summary>
        /// Starts at Fill (0), matching the DefaultValue on SelectionStyle.
        /// </summary>
        private SelectionStyles _SelectionStyle;

        public override string SettingsDefaultGroupName => "Client Theme";
        public override string SettingsDefaultDisplayName => "Client & Game Panels";

        [DefaultValue(Themes.Light)]
        [SortedCategory("Display", 1)]
        [DisplayName("Menu && Toolbar Theme")]
        [Description("Main Window, Menu, Toolbar and Statusbar Theme")]
        public Themes Theme
        {
            get { return _WindowTheme; }
            // Theme and SelectionStyle pass their property name to UpdateSetting explicitly, while
            // the colour and font setters pass only the field and the value.
            set { UpdateSetting(ref _WindowTheme, value, nameof(Theme)); }
        }

        private Color _BackgroundColour = Color.White;

        [DefaultValue(typeof(Color), "White")]
        [SortedCategory("Game Panel Display", 2)]
        [DisplayName("Background Colour")]
        [Description("Background Colour of Game Panels")]
        [XmlIgnore]
        public Color BackgroundColour
        {
            get { return _BackgroundColour; }
            set { UpdateSetting(ref _BackgroundColour, value); }
        }

        /// <summary>
        /// Hidden from the property grid and editors. XmlElement gives the saved element the name
        /// BackgroundColour, the same as the visible property, which is itself XmlIgnore. Every
        /// colour and font below repeats this pattern.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(BackgroundColour))]
        [DefaultValue("White")]
        public string XML_BackgroundColour
        {
            // Reading converts through SerializableColourConverter. Writing assigns
            // BackgroundColour, so a loaded value takes the same UpdateSetting path as a grid
            // edit.
            get { return SerializableColourConverter.ToString(BackgroundColour); }
            set { BackgroundColour = SerializableColourConverter.FromString(value); }
        }

        private Color _ForegroundColour = Color.Black;

        [DefaultValue(typeof(Color), "Black")]
        [SortedCategory("Game Panel Display", 2)]
        [DisplayName("Text Colour")]
        [Description("Text Colour of Game Panels (Foreground Colour)")]
        [XmlIgnore]
        public Color ForegroundColour
        {
            get { return _ForegroundColour; }
            set { UpdateSetting(ref _ForegroundColour, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(ForegroundColour))]
        [DefaultValue("Black")]
        public string XML_ForegroundColour
        {
            get { return SerializableColourConverter.ToString(ForegroundColour); }
            set { ForegroundColour = SerializableColourConverter.FromString(value); }
        }

        /// <summary>
        /// Built when the object is created by parsing DefaultFont with the invariant Font
        /// converter, so the decimal point in 8.25pt does not depend on the current culture.
        /// </summary>
        private Font _Font = TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(DefaultFont) as Font;

        [DefaultValue(typeof(Font), DefaultFont)]
        [SortedCategory("Game Panel Display", 2)]
        [DisplayName("Font")]
        [Description("Font of Game Panel Text")]
        [XmlIgnore]
        public Font Font
        {
            get { return _Font; }
            set { UpdateSetting(ref _Font, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(Font))]
        [DefaultValue(DefaultFont)]
        public string XML_Font
        {
            // A null Font is written as an empty string, and the setter turns an empty string back
            // into null, so the lack of a font survives a save and reload.
            get
            {
                if (Font != null)
                {
                    return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(Font);
                }
                else
                {
                    return string.Empty;
                }
            }
            // Any other text is parsed with the invariant converter, matching the getter, so a
            // value saved as "Microsoft Sans Serif, 8.25pt" reads back the same under any culture.
            set { Font = value == string.Empty ? null : TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value) as Font; }
        }

        private Color _SecondaryForegroundColour = Color.DimGray;

        [DefaultValue(typeof(Color), "DimGray")]
        [SortedCategory("List Display", 5)]
        [DisplayName("Secondary Text Colour")]
        [Description("Secondary Text Colour of Game Panels (Foreground Colour). Secondary text is usually the second line of text")]
        [XmlIgnore]
        public Color SecondaryForegroundColour
        {
            get { return _SecondaryForegroundColour; }
            set { UpdateSetting(ref _SecondaryForegroundColour, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(SecondaryForegroundColour))]
        [DefaultValue("DimGray")]
        public string XML_SecondaryForegroundColour
        {
            get { return SerializableColourConverter.ToString(SecondaryForegroundColour); }
            set { SecondaryForegroundColour = SerializableColourConverter.FromString(value); }
        }

        /// <summary>
        /// Parsed from DefaultSecondaryFont in the same way as _Font.
        /// </summary>
        private Font _SecondaryFont = TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(DefaultSecondaryFont) as Font;

        [DefaultValue(typeof(Font), DefaultSecondaryFont)]
        [SortedCategory("List Display", 5)]
        [DisplayName("Secondary Font")]
        [Description("Secondary Font of Game Panel Text. Secondary text is usually the second line of text")]
        [XmlIgnore]
        public Font SecondaryFont
        {
            get { return _SecondaryFont; }
            set { UpdateSetting(ref _SecondaryFont, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(SecondaryFont))]
        [DefaultValue(DefaultSecondaryFont)]
        public string XML_SecondaryFont
        {
            // Uses the same null-to-empty-string round trip as XML_Font.
            get
            {
                if (SecondaryFont != null)
                {
                    return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(SecondaryFont);
                }
                else
                {
                    return string.Empty;
                }
            }
            set { SecondaryFont = value == string.Empty ? null : TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value) as Font; }
        }

        /// <summary>
        /// Transparent acts as a sentinel here: the helper's GetThemedForegroundColour methods
        /// treat it as no override and keep the control's or the item's own text colour.
        /// </summary>
        private Color _SelectionForegroundColour = Color.Transparent;

        [DefaultValue(typeof(Color), "Transparent")]
        [SortedCategory("List Display", 5)]
        [DisplayName("Selected Text Colour")]
        [Description("Text Colour of Selected List Items. Transparent=Don't Override. Note that not all list controls support changing the selection colour")]
        [XmlIgnore]
        public Color SelectionForegroundColour
        {
            get { return _SelectionForegroundColour; }
            set { UpdateSetting(ref _SelectionForegroundColour, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(SelectionForegroundColour))]
        [DefaultValue("Transparent")]
        public string XML_SelectionForegroundColour
        {
            get { return SerializableColourConverter.ToString(SelectionForegroundColour); }
            set { SelectionForegroundColour = SerializableColourConverter.FromString(value); }
        }

        /// <summary>
        /// In the helper this colour fills the selected item for Fill and is also the pen colour of
        /// the outline styles.
        /// </summary>
        private Color _SelectionBackgroundColour = Color.Gainsboro;

        [DefaultValue(typeof(Color), "Gainsboro")]
        [SortedCategory("List Display", 5)]
        [DisplayName("Selection Colour")]
        [Description("Background Colour of Selected List Items. Transparent=Don't Override. Note that not all list controls support changing the selection colour")]
        [XmlIgnore]
        public Color SelectionBackgroundColour
        {
            get { return _SelectionBackgroundColour; }
            set { UpdateSetting(ref _SelectionBackgroundColour, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(SelectionBackgroundColour))]
        [DefaultValue("Gainsboro")]
        public string XML_SelectionBackgroundColour
        {
            get { return SerializableColourConverter.ToString(SelectionBackgroundColour); }
            set { SelectionBackgroundColour = SerializableColourConverter.FromString(value); }
        }

        /// <summary>
        /// The TypeConverter attribute routes the grid's handling of this enum through
        /// EnumDescriptionConverter. No string mirror exists, because XmlSerializer writes an enum
        /// as its member name.
        /// </summary>
        [DefaultValue(SelectionStyles.Fill)]
        [TypeConverter(typeof(Common.WinForms.EnumDescriptionConverter))]
        [SortedCategory("List Display", 5)]
        [DisplayName("Selection Style")]
        [Description("Selection Style of Selected List Items. Note that not all list controls support changing the selection style")]
        public SelectionStyles SelectionStyle
        {
            get { return _SelectionStyle; }
            set { UpdateSetting(ref _SelectionStyle, value, nameof(SelectionStyle)); }
        }

        /// <summary>
        /// SystemColors.Highlight is a known system colour, and the ColorConverter parses the
        /// DefaultValue text "Highlight" to that same known colour, so the two compare equal.
        /// </summary>
        private Color _HighlightBackgroundColour = SystemColors.Highlight;

        [DefaultValue(typeof(Color), "Highlight")]
        [SortedCategory("List Display", 5)]
        [DisplayName("Highlighted Background Colour")]
        [Description("Background Colour of Highlighted List Items. Note that not all list controls support changing the highlight colour")]
        [XmlIgnore]
        public Color HighlightBackgroundColour
        {
            get { return _HighlightBackgroundColour; }
            set { UpdateSetting(ref _HighlightBackgroundColour, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(HighlightBackgroundColour))]
        [DefaultValue("Highlight")]
        public string XML_HighlightBackgroundColour
        {
            get { return SerializableColourConverter.ToString(HighlightBackgroundColour); }
            set { HighlightBackgroundColour = SerializableColourConverter.FromString(value); }
        }

        /// <summary>
        /// Follows the same system-colour default pattern as the highlight colour, using Control.
        /// </summary>
        private Color _ButtonBackgroundColour = SystemColors.Control;

        [DefaultValue(typeof(Color), "Control")]
        [SortedCategory("Button Display", 6)]
        [DisplayName("Background Colour")]
        [Description("Background Colour of Buttons. Note that not all buttons support changing the background colour")]
        [XmlIgnore]
        public Color ButtonBackgroundColour
        {
            get { return _ButtonBackgroundColour; }
            set { UpdateSetting(ref _ButtonBackgroundColour, value); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement(nameof(ButtonBackgroundColour))]
        [DefaultValue("Control")]
        public string XML_ButtonBackgroundColour
        {
            get { return SerializableColourConverter.ToString(ButtonBackgroundColour); }
            set { ButtonBackgroundColour = SerializableColourConverter.FromString(value); }
        }
    }
}
