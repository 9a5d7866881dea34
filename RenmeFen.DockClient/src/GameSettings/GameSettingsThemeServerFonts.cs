/*
 * Maps four message styles (fixed, arcane, handwriting and strange) to font family names held as
 * strings, each with a private backing field and a setter that goes through the base page's
 * UpdateSetting.
 */
using RenmeFen.DockClient.Core;
using System.ComponentModel;
using System.Drawing;

namespace RenmeFen.DockClient.GameSettings
{
	[DefaultProperty(nameof(FixedFont))]
	public class GameSettingsThemeServerFonts : Common.Settings.SettingsPage
	{
		public const string ID = "themeserverfonts";

		public override string SettingsDefaultGroupName => "Client Theme";

		public override string SettingsDefaultDisplayName => "Server Fonts";

		private string _FixedFont = "Courier New";
		/// <summary>
		/// InstalledFontNameConverter is the type converter the property grid uses for this string;
		/// the class itself does not check that the named font exists, so any text, including an
		/// empty string, is stored as given.
		/// </summary>
		[DefaultValue("Courier New"),
			SortedCategoryAttribute("Font Mapping", 3),
			DisplayName("Fixed Font"),
			Description("Font to use for fixed width messages"),
			TypeConverter(typeof(Common.WinForms.InstalledFontNameConverter))]
		public string FixedFont
		{
			get => _FixedFont;
			set => UpdateSetting(ref _FixedFont, value);
		}

		private string _ArcaneFont = "Gabriola";
		[DefaultValue("Gabriola"),
			SortedCategoryAttribute("Font Mapping", 3),
			DisplayName("Arcane Font"),
			Description("Font to use for arcane messages"),
			TypeConverter(typeof(Common.WinForms.InstalledFontNameConverter))]
		public string ArcaneFont
		{
			get => _ArcaneFont;
			set => UpdateSetting(ref _ArcaneFont, value);
		}

		private string _HandwritingFont = "Segoe Script";
		[DefaultValue("Segoe Script"),
			SortedCategoryAttribute("Font Mapping", 3),
			DisplayName("Handwriting Font"),
			Description("Font to use for handwriting messages"),
			TypeConverter(typeof(Common.WinForms.InstalledFontNameConverter))]
		public string HandwritingFont
		{
			get => _HandwritingFont;
			set => UpdateSetting(ref _HandwritingFont, value);
		}

		/// <summary>
		/// As with the other three fonts, keep the initializer and the DefaultValue text identical
		/// so that an untouched page stays at its default.
		/// </summary>
		private string _StrangeFont = "Microsoft PhagsPa";
		[DefaultValue("Microsoft PhagsPa"),
			SortedCategoryAttribute("Font Mapping", 3),
			DisplayName("Strange Font"),
			Description("Font to use for strange messages"),
			TypeConverter(typeof(Common.WinForms.InstalledFontNameConverter))]
		public string StrangeFont
		{
			get => _StrangeFont;
			set => UpdateSetting(ref _StrangeFont, value);
		}
	}
}
