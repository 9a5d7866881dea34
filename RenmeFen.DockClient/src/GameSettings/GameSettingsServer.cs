/*
 * Collects the options the client uses as defaults when connecting to a server: face set,
 * darkness, audio, look-window page size, map size, and how the map size is negotiated. Each
 * property is backed by a private field, and its setter runs through the base page's
 * UpdateSetting. MapSize is hidden from XML serialization and is stored instead through the string
 * property XML_MapSize, which converts to and from text with the Size type converter.
 */
using RenmeFen.DockClient.Core;
using static RenmeFen.DockClient.Core.GameInstance;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.GameSettings
{
	public class GameSettingsServer : Common.Settings.SettingsPage
	{
		public const string ID = "server";

		public override string SettingsDefaultGroupName => "Server Setup";

		public override string SettingsDefaultDisplayName => "Default Options";

		private int _FaceSet;
		[DefaultValue(0),
			SortedCategoryAttribute("Default Server Options", 2),
			DisplayName("Face Set"),
			Description("Changes the tileset. 0 = Default. Other tilesets are server dependent. Changing this setting requires a reconnect to take effect.")]
		public int FaceSet
		{
			get => _FaceSet;
			set => UpdateSetting(ref _FaceSet, value);
		}

		private bool _Darkness = true;
		[DefaultValue(true),
			SortedCategoryAttribute("Default Server Options", 2),
			Description("Use Darkness information. Changing this setting requires a reconnect to take effect.")]
		public bool Darkness
		{
			get => _Darkness;
			set => UpdateSetting(ref _Darkness, value);
		}

		private AudioSetttings _Audio;
		[DefaultValue(AudioSetttings.None),
			SortedCategoryAttribute("Default Server Options", 2),
			DisplayName("Audio Settings"),
			Description("Note: Audio is not currently supported. Changing this setting requires a reconnect to take effect."),
			TypeConverter(typeof(Common.WinForms.EnumDescriptionConverter))]
		public AudioSetttings Audio
		{
			get => _Audio;
			set => UpdateSetting(ref _Audio, value);
		}

		/// <summary>
		/// Per its description, 0 means unlimited and 4 or more shows paged items; no range is
		/// enforced here, so any int, negatives included, is stored.
		/// </summary>
		private int _NumLookObjects;
		[DefaultValue(0),
			SortedCategoryAttribute("Default Server Options", 2),
			DisplayName("Number of Look Objects"),
			Description("Number of objects per inventory look window (container) page, 0 = unlimited, 1-3=unexpected behaviour, 4+ = show paged item")]
		public int NumLookObjects
		{
			get => _NumLookObjects;
			set => UpdateSetting(ref _NumLookObjects, value);
		}

		private Size _MapSize = new Size(11, 11);
		[DefaultValue(typeof(Size), "11, 11"),
			SortedCategoryAttribute("Default Server Options", 2),
			DisplayName("Map Size"),
			Description("Size of map viewport in tiles. Sent to the server on connect, unless RequestMaximumMapSize is false."),
			XmlIgnore]
		public Size MapSize
		{
			get => _MapSize;
			set => UpdateSetting(ref _MapSize, value);
		}

		/// <summary>
		/// Browsable(false) hides this proxy from the property grid, and its setter assigns through
		/// MapSize so UpdateSetting still runs. With the invariant culture, a Size of 20 by 15
		/// becomes "20, 15" and parses back the same way. The default "11, 11" is the converter's
		/// text for the 11 by 11 initializer, so XmlSerializer can omit it when it is at its
		/// default.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlElement("MapSize"), DefaultValue("11, 11")]
		public string XML_MapSize
		{
			get => TypeDescriptor.GetConverter(typeof(Size)).ConvertToInvariantString(MapSize);
			set => MapSize = (Size)TypeDescriptor.GetConverter(typeof(Size)).ConvertFromInvariantString(value);
		}

		private MapSizeModes _MapSizeMode;
		[DefaultValue(MapSizeModes.Maximum),
			SortedCategoryAttribute("Default Server Options", 2),
			DisplayName("Map Size Mode"),
			Description("During server connect, either request the maximum map size and set the mapsize to the returned maximum, set an explicit map size value, or don't set any mapsize. Note that very old servers do not support requesting the map size.")]
		public MapSizeModes MapSizeMode
		{
			get => _MapSizeMode;
			set => UpdateSetting(ref _MapSizeMode, value);
		}
	}
}
