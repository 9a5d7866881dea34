/*
 * Defines a settings page of display options for each kind of inventory item: a foreground colour,
 * a font style, a text format and, for some kinds, an icon position. Each option has a private
 * backing field, and its public setter passes that field by reference to the base SettingsPage's
 * UpdateSetting rather than assigning it. Colour options are marked XmlIgnore and are saved
 * instead through hidden string companions that convert with SerializableColourConverter. The enum
 * and string options are serialized as they are. The component-model attributes control how a
 * property grid groups, labels, describes and resets each option, and DefaultValue also decides
 * which values XmlSerializer leaves out of the file.
 */
using Common.Drawing;
using Common.Settings;
using Common.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
	/// <summary>
	/// A property grid showing this page selects UnpaidItemForeColor first. nameof keeps this link
	/// valid if the property is renamed.
	/// </summary>
	[DefaultPropertyAttribute(nameof(UnpaidItemForeColor))]
	public class GameSettingsInventoryThemeItems : SettingsPage
	{
		/// <summary>
		/// This is a compile-time constant, so other assemblies copy its text into their own code
		/// when they are built. If the text changes, those callers must be rebuilt to see the new
		/// value.
		/// </summary>
		public const string ID = "inventoryitemtheme";

		/// <summary>
		/// The group heading under which this page is listed. It is a fixed literal, so every
		/// instance reports the same group.
		/// </summary>
		public override string SettingsDefaultGroupName
		{
			get
			{
				return "Inventory Panel Theme";
			}
		}

		/// <summary>
		/// The name shown for this page inside its group.
		/// </summary>
		public override string SettingsDefaultDisplayName
		{
			get
			{
				return "Item Styling";
			}
		}

		#region Inventory - Item Properties - Colours

		/// <summary>
		/// The field initializer and the DefaultValue attribute below must name the same colour.
		/// The grid uses the attribute for Reset and for deciding whether to show a value as
		/// changed. The instance itself starts from the initializer. If the two differ, a reset
		/// would not restore the colour the page starts with.
		/// </summary>
		private Color _UnpaidItemForeColor = Color.Goldenrod;
		/// <summary>
		/// The Color property is excluded from XML because XmlSerializer cannot round-trip
		/// System.Drawing.Color. The XML_ companion below carries the value to and from the file
		/// instead.
		/// </summary>
		[DefaultValue(typeof(Color), "Goldenrod")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Unpaid Items")]
		[Description("Foreground Colour of Unpaid Items, use Transparent to ignore Unpaid Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color UnpaidItemForeColor
		{
			get
			{
				return _UnpaidItemForeColor;
			}
			// Assigning the same colour again still goes through UpdateSetting. Any check for an
			// unchanged value is left to the base class.
			set
			{
				UpdateSetting(ref this._UnpaidItemForeColor, value);
			}
		}

		/// <summary>
		/// This is a hidden string twin of UnpaidItemForeColor. It has no storage of its own: the
		/// getter reads the Color property and the setter writes it back. Loading a file therefore
		/// goes through the same UpdateSetting path as a change made in the grid. The string
		/// DefaultValue lets XmlSerializer skip writing the element when the converted text equals
		/// "Goldenrod". In that case, loading relies on the field initializer to bring the colour
		/// back.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("UnpaidItemForeColor")]
		[DefaultValue("Goldenrod")]
		[Browsable(false)]
		public string XML_UnpaidItemForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(UnpaidItemForeColor);
			}
			// The result of FromString is assigned through the Color property, not to the field.
			// This keeps the load path and the edit path the same.
			set
			{
				UnpaidItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Transparent is the default here. By the description text, Transparent means this item
		/// kind gets no colour of its own.
		/// </summary>
		private Color _OpenItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Open Items")]
		[Description("Foreground Colour of Open Items, use Transparent to ignore Open Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color OpenItemForeColor
		{
			get
			{
				return _OpenItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._OpenItemForeColor, value);
			}
		}

		/// <summary>
		/// The property name has an extra underscore compared with its siblings. Only the
		/// XmlElement name matters to saved files, so that element name must stay as it is.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("OpenItemForeColor")]
		[DefaultValue("Transparent")]
		[Browsable(false)]
		public string XML_OpenItem_ForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(OpenItemForeColor);
			}
			set
			{
				OpenItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Applied items follow the same Transparent-by-default pattern as Open items.
		/// </summary>
		private Color _AppliedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Applied Items")]
		[Description("Foreground Colour of Applied Items, use Transparent to ignore Applied Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color AppliedItemForeColor
		{
			get
			{
				return _AppliedItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._AppliedItemForeColor, value);
			}
		}

		/// <summary>
		/// The property name contains an underscore, but the element is written as
		/// AppliedItemForeColor. Saved files depend only on that element string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("AppliedItemForeColor")]
		[DefaultValue("Transparent")]
		[Browsable(false)]
		public string XML_AppliedItem_ForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(AppliedItemForeColor);
			}
			set
			{
				AppliedItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Blessed items have no colour unless a user sets one.
		/// </summary>
		private Color _BlessedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Blessed Items")]
		[Description("Foreground Colour of Blessed Items, use Transparent to ignore Blessed Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color BlessedItemForeColor
		{
			get
			{
				return _BlessedItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._BlessedItemForeColor, value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("BlessedItemForeColor")]
		[DefaultValue("Transparent")]
		[Browsable(false)]
		public string XML_BlessedItemForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(BlessedItemForeColor);
			}
			set
			{
				BlessedItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Cursed and Damned items both default to DarkRed. Their defaults are stored in separate
		/// fields, so changing one colour leaves the other as it is.
		/// </summary>
		private Color _CursedItemForeColor = Color.DarkRed;
		[DefaultValue(typeof(Color), "DarkRed")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Cursed Items")]
		[Description("Foreground Colour of Cursed Items, use Transparent to ignore Cursed Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color CursedItemForeColor
		{
			get
			{
				return _CursedItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._CursedItemForeColor, value);
			}
		}

		/// <summary>
		/// The DefaultValue "DarkRed" must stay in step with the field initializer above. Otherwise
		/// a value equal to the attribute is left out of the file and is restored from the
		/// initializer instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("CursedItemForeColor")]
		[DefaultValue("DarkRed")]
		[Browsable(false)]
		public string XML_CursedItemForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(CursedItemForeColor);
			}
			set
			{
				CursedItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// This default is the same as the Cursed colour, but it is set independently.
		/// </summary>
		private Color _DamnedItemForeColor = Color.DarkRed;
		[DefaultValue(typeof(Color), "DarkRed")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Damned Items")]
		[Description("Foreground Colour of Damned Items, use Transparent to ignore Damned Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color DamnedItemForeColor
		{
			get
			{
				return _DamnedItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._DamnedItemForeColor, value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("DamnedItemForeColor")]
		[DefaultValue("DarkRed")]
		[Browsable(false)]
		public string XML_DamnedItemForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(DamnedItemForeColor);
			}
			set
			{
				DamnedItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// SteelBlue is the starting colour for Magic items. Both the initializer and the attribute
		/// must change together.
		/// </summary>
		private Color _MagicItemForeColor = Color.SteelBlue;
		[DefaultValue(typeof(Color), "SteelBlue")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Magic Items")]
		[Description("Foreground Colour of Magic Items, use Transparent to ignore Magic Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color MagicItemForeColor
		{
			get
			{
				return _MagicItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._MagicItemForeColor, value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("MagicItemForeColor")]
		[DefaultValue("SteelBlue")]
		[Browsable(false)]
		public string XML_MagicItemForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(MagicItemForeColor);
			}
			set
			{
				MagicItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Unidentified items default to Transparent.
		/// </summary>
		private Color _UnidentifiedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Unidentified Items")]
		[Description("Foreground Colour of Unidentified Items, use Transparent to ignore Unidentified Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color UnidentifiedItemForeColor
		{
			get
			{
				return _UnidentifiedItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._UnidentifiedItemForeColor, value);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("UnidentifiedItemForeColor")]
		[DefaultValue("Transparent")]
		[Browsable(false)]
		public string XML_UnidentifiedItemForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(UnidentifiedItemForeColor);
			}
			set
			{
				UnidentifiedItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Locked items default to Transparent.
		/// </summary>
		private Color _LockedItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Locked Items")]
		[Description("Foreground Colour of Locked Items, use Transparent to ignore Locked Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color LockedItemForeColor
		{
			get
			{
				return _LockedItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._LockedItemForeColor, value);
			}
		}

		/// <summary>
		/// The element is written as LockedItemForeColor, without the underscore that appears in
		/// the property name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("LockedItemForeColor")]
		[DefaultValue("Transparent")]
		[Browsable(false)]
		public string XML_LockedItem_ForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(LockedItemForeColor);
			}
			set
			{
				LockedItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Read items default to Transparent.
		/// </summary>
		private Color _ReadItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Read Items")]
		[Description("Foreground Colour of Read Items, use Transparent to ignore Read Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color ReadItemForeColor
		{
			get
			{
				return _ReadItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._ReadItemForeColor, value);
			}
		}

		/// <summary>
		/// The element name ReadItemForeColor, not the property name, is what appears in saved
		/// files.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("ReadItemForeColor")]
		[DefaultValue("Transparent")]
		[Browsable(false)]
		public string XML_ReadItem_ForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(ReadItemForeColor);
			}
			set
			{
				ReadItemForeColor = SerializableColourConverter.FromString(value);
			}
		}

		/// <summary>
		/// Untakeable items default to Transparent. This is the last colour option. Every colour
		/// option shares the "Item Colours" category with the same sort number, 3.
		/// </summary>
		private Color _UntakeableItemForeColor = Color.Transparent;
		[DefaultValue(typeof(Color), "Transparent")]
		[SortedCategory("Item Colours", 3)]
		[DisplayName("Untakeable Items")]
		[Description("Foreground Colour of Untakeable Items, use Transparent to ignore Untakeable Items")]
		[System.Xml.Serialization.XmlIgnore]
		public Color UntakeableItemForeColor
		{
			get
			{
				return _UntakeableItemForeColor;
			}
			set
			{
				UpdateSetting(ref this._UntakeableItemForeColor, value);
			}
		}

		/// <summary>
		/// This element name follows the same form as the sibling colour elements, even though the
		/// property name has an underscore.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[System.Xml.Serialization.XmlElement("UntakeableItemForeColor")]
		[DefaultValue("Transparent")]
		[Browsable(false)]
		public string XML_UntakeableItem_ForeColor
		{
			get
			{
				return SerializableColourConverter.ToString(UntakeableItemForeColor);
			}
			set
			{
				UntakeableItemForeColor = SerializableColourConverter.FromString(value);
			}
		}
		#endregion

		#region Inventory - Item Properties - Font Styles
		/// <summary>
		/// Every member is defined as the matching FontStyle value, so a cast between FontStyleEx
		/// and FontStyle in either direction keeps the bits unchanged. Together, the members name
		/// all sixteen combinations of the four style flags. This means any combination can be
		/// chosen by name in a drop-down list.
		/// </summary>
		[Flags] //same as FontStyle with added Descriptions that look nicer
		public enum FontStyleEx
		{
			/// <summary>
			/// Regular is zero. A combination that includes Regular is therefore the same as that
			/// combination without it.
			/// </summary>
			Regular = FontStyle.Regular,
			Bold = FontStyle.Bold,
			Italic = FontStyle.Italic,
			Underline = FontStyle.Underline,
			Strikeout = FontStyle.Strikeout,
			/// <summary>
			/// The Description text gives EnumDescriptionConverter a spaced label for each combined
			/// member. The single-flag members have no Description.
			/// </summary>
			[Description("Bold Italic")]
			BoldItalic = FontStyle.Bold | FontStyle.Italic,
			[Description("Bold Underline")]
			BoldUnderline = FontStyle.Bold | FontStyle.Underline,
			[Description("Bold Strikeout")]
			BoldStrikeout = FontStyle.Bold | FontStyle.Strikeout,
			[Description("Italic Underline")]
			ItalicUnderline = FontStyle.Italic | FontStyle.Underline,
			[Description("Italic Strikeout")]
			ItalicStrikeout = FontStyle.Italic | FontStyle.Strikeout,
			[Description("Underline Strikeout")]
			UnderlineStrikeout = FontStyle.Underline | FontStyle.Strikeout,
			[Description("Bold Italic Underline")]
			BoldItalicUnderline = FontStyle.Bold | FontStyle.Italic | FontStyle.Underline,
			[Description("Bold Italic Strikeout")]
			BoldItalicStrikeout = FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout,
			[Description("Bold Underline Strikeout")]
			BoldUnderlineStrikeout = FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout,
			[Description("Italic Underline Strikeout")]
			ItalicUnderlineStrikeout = FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout,
			[Description("Bold Italic Underline Strikeout")]
			BoldItalicUnderlineStrikeout = FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout
		}

		/// <summary>
		/// Applied items start as Bold. All other font-style defaults in this section are Regular,
		/// except Locked items, which start as Italic.
		/// </summary>
		private FontStyleEx _AppliedItemFontStyle = FontStyleEx.Bold;
		/// <summary>
		/// These style options are not XmlIgnore, so XmlSerializer writes them by member name.
		/// Renaming a FontStyleEx member would stop older saved names from mapping back to a value.
		/// </summary>
		[DefaultValue(FontStyleEx.Bold)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Applied Items")]
		[Description("Font Style of Applied Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx AppliedItemFontStyle
		{
			get
			{
				return _AppliedItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._AppliedItemFontStyle, value);
			}
		}

		private FontStyleEx _BlessedItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Blessed Items")]
		[Description("Font Style of Blessed Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx BlessedItemFontStyle
		{
			get
			{
				return _BlessedItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._BlessedItemFontStyle, value);
			}
		}

		private FontStyleEx _CursedItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Cursed Items")]
		[Description("Font Style of Cursed Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx CursedItemFontStyle
		{
			get
			{
				return _CursedItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._CursedItemFontStyle, value);
			}
		}

		private FontStyleEx _DamnedItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Damned Items")]
		[Description("Font Style of Damned Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx DamnedItemFontStyle
		{
			get
			{
				return _DamnedItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._DamnedItemFontStyle, value);
			}
		}

		/// <summary>
		/// Locked items default to Italic. The DefaultValue attribute must name the same member as
		/// the initializer.
		/// </summary>
		private FontStyleEx _LockedItemFontStyle = FontStyleEx.Italic;
		[DefaultValue(FontStyleEx.Italic)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Locked Items")]
		[Description("Font Style of Locked Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx LockedItemFontStyle
		{
			get
			{
				return _LockedItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._LockedItemFontStyle, value);
			}
		}

		private FontStyleEx _MagicItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Magic Items")]
		[Description("Font Style of Magic Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx MagicItemFontStyle
		{
			get
			{
				return _MagicItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._MagicItemFontStyle, value);
			}
		}

		/// <summary>
		/// This and the remaining font-style options default to Regular. They differ only in which
		/// item kind they apply to.
		/// </summary>
		private FontStyleEx _OpenItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Open Items")]
		[Description("Font Style of Open Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx OpenItemFontStyle
		{
			get
			{
				return _OpenItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._OpenItemFontStyle, value);
			}
		}

		private FontStyleEx _ReadItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Read Items")]
		[Description("Font Style of Read Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx ReadItemFontStyle
		{
			get
			{
				return _ReadItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._ReadItemFontStyle, value);
			}
		}

		private FontStyleEx _UnidentifiedItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Unidentified Items")]
		[Description("Font Style of Unidentified Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx UnidentifiedItemFontStyle
		{
			get
			{
				return _UnidentifiedItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._UnidentifiedItemFontStyle, value);
			}
		}

		private FontStyleEx _UnpaidItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Unpaid Items")]
		[Description("Font Style of Unpaid Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx UnpaidItemFontStyle
		{
			get
			{
				return _UnpaidItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._UnpaidItemFontStyle, value);
			}
		}

		private FontStyleEx _UntakeableItemFontStyle = FontStyleEx.Regular;
		[DefaultValue(FontStyleEx.Regular)]
		[SortedCategory("Item Font Styles", 4)]
		[DisplayName("Untakeable Items")]
		[Description("Font Style of Untakeable Items, added to overall style for item")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public FontStyleEx UntakeableItemFontStyle
		{
			get
			{
				return _UntakeableItemFontStyle;
			}
			set
			{
				UpdateSetting(ref this._UntakeableItemFontStyle, value);
			}
		}
		#endregion

		#region Inventory - Item Properties - Text Formats
		/// <summary>
		/// By the description, an empty string means the item name is shown unchanged. {0} in the
		/// text marks where the item name is placed. This format, like most others, starts empty.
		/// </summary>
		private string _AppliedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Applied Items")]
		[Description("Text Format of Applied Items. Blank string is default, use {0} to indicate item name")]
		public string AppliedItemTextFormat
		{
			get
			{
				return _AppliedItemTextFormat;
			}
			set
			{
				UpdateSetting(ref this._AppliedItemTextFormat, value);
			}
		}

		private string _BlessedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Blessed Items")]
		[Description("Text Format of Blessed Items. Blank string is default, use {0} to indicate item name")]
		public string BlessedItemTextFormat
		{
			get
			{
				return _BlessedItemTextFormat;
			}
			set
			{
				UpdateSetting(ref this._BlessedItemTextFormat, value);
			}
		}

		/// <summary>
		/// Cursed and Damned text formats are separate settings, even though both start empty.
		/// </summary>
		private string _CursedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Cursed Items")]
		[Description("Text Format of Cursed Items. Blank string is default, use {0} to indicate item name")]
		public string CursedItemTextFormat
		{
			get
			{
				return _CursedItemTextFormat;
			}
			set
			{
				UpdateSetting(ref this._CursedItemTextFormat, value);
			}
		}

		private string _DamnedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Damned Items")]
		[Description("Text Format of Damned Items. Blank string is default, use {0} to indicate item name")]
		public string DamnedItemTextFormat
		{
			get
			{
				return _DamnedItemTextFormat;
			}
			set
			{
				UpdateSetting(ref this._DamnedItemTextFormat, value);
			}
		}

		/// <summary>
		/// By the description, this default shows a Locked item's name followed by " *". For
		/// example, a name "box" would read "box *".
		/// </summary>
		private string _LockedItemTextFormat = "{0} *";
		[DefaultValue("{0} *")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Locked Items")]
		[Description("Text Format of Locked Items. Blank string is default, use {0} to indicate item name")]
		public string LockedItemTextFormat
		{
			get
			{
				return _LockedItemTextFormat;
			}
			set
			{
				UpdateSetting(ref this._LockedItemTextFormat, value);
			}
		}

		private string _MagicItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Magic Items")]
		[Description("Text Format of Magic Items. Blank string is default, use {0} to indicate item name")]
		public string MagicItemTextFormat
		{
			get
			{
				return _MagicItemTextFormat;
			}
			set
			{
				UpdateSetting(ref this._MagicItemTextFormat, value);
			}
		}

		/// <summary>
		/// This default adds " (Open)" after the name. For example, "bag" would read "bag (Open)".
		/// The attribute text must match the initializer exactly, including the space and the
		/// brackets.
		/// </summary>
		private string _OpenItemTextFormat = "{0} (Open)";
		[DefaultValue("{0} (Open)")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Open Items")]
		[Description("Text Format of Open Items. Blank string is default, use {0} to indicate item name")]
		public string OpenItemTextFormat
		{
			get
			{
				return _OpenItemTextFormat;
			}
			set
			{
				// This setter writes "ref _OpenItemTextFormat" without "this.". That is the same
				// field reference as in the sibling setters.
				UpdateSetting(ref _OpenItemTextFormat, value);
			}
		}

		/// <summary>
		/// Read items default to the name followed by " (Read)".
		/// </summary>
		private string _ReadItemTextFormat = "{0} (Read)";
		[DefaultValue("{0} (Read)")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Read Items")]
		[Description("Text Format of Read Items. Blank string is default, use {0} to indicate item name")]
		public string ReadItemTextFormat
		{
			get
			{
				return _ReadItemTextFormat;
			}
			set
			{
				UpdateSetting(ref _ReadItemTextFormat, value);
			}
		}

		/// <summary>
		/// An empty string gives Unidentified items the plain item name.
		/// </summary>
		private string _UnidentifiedItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Unidentified Items")]
		[Description("Text Format of Unidentified Items. Blank string is default, use {0} to indicate item name")]
		public string UnidentifiedItemTextFormat
		{
			get
			{
				return _UnidentifiedItemTextFormat;
			}
			set
			{
				UpdateSetting(ref _UnidentifiedItemTextFormat, value);
			}
		}

		private string _UnpaidItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Unpaid Items")]
		[Description("Text Format of Unpaid Items. Blank string is default, use {0} to indicate item name")]
		public string UnpaidItemTextFormat
		{
			get
			{
				return _UnpaidItemTextFormat;
			}
			set
			{
				UpdateSetting(ref _UnpaidItemTextFormat, value);
			}
		}

		/// <summary>
		/// This is the last text format option. Like every option in this section, it shares
		/// category sort number 5.
		/// </summary>
		private string _UntakeableItemTextFormat = "";
		[DefaultValue("")]
		[SortedCategory("Item Text Formats", 5)]
		[DisplayName("Untakeable Items")]
		[Description("Text Format of Untakeable Items. Blank string is default, use {0} to indicate item name")]
		public string UntakeableItemTextFormat
		{
			get
			{
				return _UntakeableItemTextFormat;
			}
			set
			{
				UpdateSetting(ref _UntakeableItemTextFormat, value);
			}
		}
		#endregion

		#region Inventory - Item Properties - Icons
		/// <summary>
		/// Three choices for where an item's property icon is placed. BesideName is the first
		/// member, so it has the value zero. Hidden has no Description, so it is shown under its
		/// own name.
		/// </summary>
		public enum ItemIconPositions
		{
			[Description("Beside Name")]
			BesideName,
			[Description("Icon Overlay")]
			IconOverlay,
			Hidden
		};

		/// <summary>
		/// Locked items start with their icon as an overlay. Unpaid items use the same default.
		/// </summary>
		private ItemIconPositions _LockedItemIconPosition = ItemIconPositions.IconOverlay;
		[DefaultValue(ItemIconPositions.IconOverlay)]
		[SortedCategory("Item Property Icons", 7)]
		[DisplayName("Locked Items")]
		[Description("Icon Property Position for Locked Items")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public ItemIconPositions LockedItemIconPosition
		{
			get
			{
				return _LockedItemIconPosition;
			}
			set
			{
				UpdateSetting(ref this._LockedItemIconPosition, value);
			}
		}

		/// <summary>
		/// One setting covers both Magic and Blessed items, so they cannot be given different icon
		/// positions. Its default is Hidden.
		/// </summary>
		private ItemIconPositions _MagicBlessedItemIconPosition = ItemIconPositions.Hidden;
		[DefaultValue(ItemIconPositions.Hidden)]
		[SortedCategory("Item Property Icons", 7)]
		[DisplayName("Magic/Blessed Items")]
		[Description("Icon Property Position for Magic or Blessed Items")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public ItemIconPositions MagicBlessedItemIconPosition
		{
			get
			{
				return _MagicBlessedItemIconPosition;
			}
			set
			{
				UpdateSetting(ref this._MagicBlessedItemIconPosition, value);
			}
		}

		/// <summary>
		/// Applied and Open items share this single icon-position setting.
		/// </summary>
		private ItemIconPositions _AppliedOpenItemIconPosition = ItemIconPositions.BesideName;
		[DefaultValue(ItemIconPositions.BesideName)]
		[SortedCategory("Item Property Icons", 7)]
		[DisplayName("Applied/Open Items")]
		[Description("Icon Property Position for Applied or Open Items")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public ItemIconPositions AppliedOpenItemIconPosition
		{
			get
			{
				return _AppliedOpenItemIconPosition;
			}
			set
			{
				UpdateSetting(ref this._AppliedOpenItemIconPosition, value);
			}
		}

		/// <summary>
		/// Cursed and Damned items share one icon-position setting.
		/// </summary>
		private ItemIconPositions _CursedDamnedItemIconPosition = ItemIconPositions.BesideName;
		[DefaultValue(ItemIconPositions.BesideName)]
		[SortedCategory("Item Property Icons", 7)]
		[DisplayName("Cursed/Damned Items")]
		[Description("Icon Property Position for Cursed or Damned Items")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public ItemIconPositions CursedDamnedItemIconPosition
		{
			get
			{
				return _CursedDamnedItemIconPosition;
			}
			set
			{
				UpdateSetting(ref this._CursedDamnedItemIconPosition, value);
			}
		}

		/// <summary>
		/// Read, Unidentified and the shared Applied/Open and Cursed/Damned settings all default to
		/// BesideName.
		/// </summary>
		private ItemIconPositions _ReadItemIconPosition = ItemIconPositions.BesideName;
		[DefaultValue(ItemIconPositions.BesideName)]
		[SortedCategory("Item Property Icons", 7)]
		[DisplayName("Read Items")]
		[Description("Icon Property Position for Read Items")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public ItemIconPositions ReadItemIconPosition
		{
			get
			{
				return _ReadItemIconPosition;
			}
			set
			{
				UpdateSetting(ref this._ReadItemIconPosition, value);
			}
		}

		private ItemIconPositions _UnidentifiedItemIconPosition = ItemIconPositions.BesideName;
		[DefaultValue(ItemIconPositions.BesideName)]
		[SortedCategory("Item Property Icons", 7)]
		[DisplayName("Unidentified Items")]
		[Description("Icon Property Position for Unidentified Items")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public ItemIconPositions UnidentifiedItemIconPosition
		{
			get
			{
				return _UnidentifiedItemIconPosition;
			}
			set
			{
				UpdateSetting(ref this._UnidentifiedItemIconPosition, value);
			}
		}

		/// <summary>
		/// Unpaid items default to IconOverlay. This is the last icon option. Every icon option
		/// uses category sort number 7.
		/// </summary>
		private ItemIconPositions _UnpaidItemIconPosition = ItemIconPositions.IconOverlay;
		[DefaultValue(ItemIconPositions.IconOverlay)]
		[SortedCategory("Item Property Icons", 7)]
		[DisplayName("Unpaid Items")]
		[Description("Icon Property Position for Unpaid Items")]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		public ItemIconPositions UnpaidItemIconPosition
		{
			get
			{
				return _UnpaidItemIconPosition;
			}
			set
			{
				UpdateSetting(ref this._UnpaidItemIconPosition, value);
			}
		}
		#endregion

	}
}
