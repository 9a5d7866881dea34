/*
 * Holds the minimap panel's general settings as a settings page: two highlight toggles, a minimum
 * tile size, and saved-map options. Each of the five visible settings keeps its value in a private
 * field and passes changes to the inherited UpdateSetting along with the property's name. Every
 * field initializer matches its DefaultValue attribute. The Size setting is hidden from XML
 * serialization and is persisted through a string property converted with the invariant culture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.GamePanels.MiniMapPanel
{
	/// <summary>
	/// Makes SavedMapCount the property a property grid selects first, even though it sits in the
	/// third category.
	/// </summary>
	[DefaultPropertyAttribute("SavedMapCount")]
	public class GameSettingsMiniMapDisplay : Common.Settings.SettingsPage
	{
		#region SettingsPage Implementation
		/// <summary>
		/// These two names place the page under the MiniMap Panel group as its General entry.
		/// </summary>
		public override string SettingsDefaultGroupName { get { return "MiniMap Panel"; } }

		public override string SettingsDefaultDisplayName { get { return "General"; } }
		#endregion

		#region HighlightPlayer
		[DefaultValue(true)]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Highlight Player")]
		[Description("Draw an animated box around the player")]
		public bool HighlightPlayer
		{
			get { return _HighlightPlayer; }
			set { UpdateSetting<bool>(ref _HighlightPlayer, value, nameof(HighlightPlayer)); }
		}
		private bool _HighlightPlayer = true;
		#endregion

		#region HighlightViewport
		[DefaultValue(false)]
		[SortedCategory("Map Display", 1)]
		[DisplayName("Highlight Viewport")]
		[Description("Draw an animated box around the player's viewport")]
		public bool HighlightViewport
		{
			get { return _HighlightViewport; }
			set { UpdateSetting<bool>(ref _HighlightViewport, value, nameof(HighlightViewport)); }
		}
		private bool _HighlightViewport;
		#endregion

		#region MinimumTileSize
		[DefaultValue(typeof(Size), "4, 4")]
		[SortedCategory("Map Sizing", 2)]
		[DisplayName("Minimum Tile Size")]
		[Description("Minimum size (in pixels) of map tiles when scaling minimap. When the minimap is at the minimum tile size, the minimap is centered on the player.")]
		[XmlIgnore]
		public Size MinimumTileSize
		{
			get { return _MinimumTileSize; }
			// Clamps each dimension to at least 1 before storing, so a requested 0 by -3 is stored
			// as 1 by 1 and a tile can never be zero pixels.
			set { UpdateSetting<Size>(ref _MinimumTileSize, new Size(Math.Max(1, value.Width), Math.Max(1, value.Height)), nameof(MinimumTileSize)); }
		}
		private Size _MinimumTileSize = new Size(4, 4);
		/// <summary>
		/// The XML element named MinimumTileSize is read and written here instead; the default 4 by
		/// 4 round-trips as the text "4, 4".
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("MinimumTileSize")]
		[DefaultValue("4, 4")]
		public string XML_MinimumTileSize
		{
			get { return TypeDescriptor.GetConverter(typeof(Size)).ConvertToInvariantString(MinimumTileSize); }
			// Assigns through MinimumTileSize rather than the field, so a saved "0, 5" loads as 1
			// by 5 and still goes through UpdateSetting.
			set { MinimumTileSize = (Size)TypeDescriptor.GetConverter(typeof(Size)).ConvertFromInvariantString(value); }
		}
		#endregion

		#region SavedMapCount
		[DefaultValue(25)]
		[SortedCategory("Game Panel Display", 3)]
		[DisplayName("Saved Map Count")]
		[Description("Number of maps to save")]
		public int SavedMapCount
		{
			get { return _SavedMapCount; }
			set { UpdateSetting<int>(ref _SavedMapCount, value, nameof(SavedMapCount)); }
		}
		private int _SavedMapCount = 25;
		#endregion

		#region ShowSavedMaps
		[DefaultValue(false)]
		[SortedCategory("Game Panel Display", 3)]
		[DisplayName("Show Saved Maps")]
		[Description("Display list of saved maps")]
		public bool ShowSavedMaps
		{
			get { return _ShowSavedMaps; }
			set { UpdateSetting<bool>(ref _ShowSavedMaps, value, nameof(ShowSavedMaps)); }
		}
		private bool _ShowSavedMaps;
		#endregion
	}
}
