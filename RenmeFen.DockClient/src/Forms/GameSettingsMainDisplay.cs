using Common.Settings;
using Common.WinForms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Forms
{
	/// <summary>
	/// Main window settings: start-up size, tool bars, dock area sizes and docking lock.
	/// </summary>
	public class GameSettingsMainDisplay : SettingsPage
	{
		public const string ID = "maindisplay";

		public override string SettingsDefaultGroupName => "Client Options";

		public override string SettingsDefaultDisplayName => "Main Window";

		/// <summary>
		/// Values follow DockStyle, which FormMain casts them to.
		/// </summary>
		public enum ToolBarLocations
		{
			/// <summary>
			/// Each value equals its DockStyle so FormMain's cast lands on the same side.
			/// Renumbering breaks that.
			/// </summary>
			Top = DockStyle.Top,
			Bottom = DockStyle.Bottom,
			Left = DockStyle.Left,
			Right = DockStyle.Right,
		}

		/// <summary>
		/// Each DefaultValue attribute must match its field initializer, or default and changed
		/// values are told apart wrongly.
		/// </summary>
		private Size _StartupSize = new Size(1024, 768);
		/// <summary>
		/// Not serialised directly. XML_StartupSize carries it as a string.
		/// </summary>
		[DefaultValue(typeof(Size), "1024, 768"), SortedCategory("Startup", 0), DisplayName("Startup Size"),
			Description("Size of the main window when the client starts"), XmlIgnore]
		public Size StartupSize
		{
			get => _StartupSize;
			set => UpdateSetting(ref _StartupSize, value);
		}

		/// <summary>
		/// This default must equal the invariant string form of the Size default above.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlElement("StartupSize"), DefaultValue("1024, 768")]
		public string XML_StartupSize
		{
			// Invariant culture keeps the text the same ("1024, 768") whatever the user's locale,
			// so a settings file reads back on any machine.
			get => TypeDescriptor.GetConverter(typeof(Size)).ConvertToInvariantString(StartupSize);
			set => StartupSize = (Size)TypeDescriptor.GetConverter(typeof(Size)).ConvertFromInvariantString(value);
		}

		private bool _MaximizeOnStartup;
		[DefaultValue(false), SortedCategory("Startup", 0), DisplayName("Maximize On Startup"),
			Description("Maximize the main window when the client starts")]
		public bool MaximizeOnStartup
		{
			get => _MaximizeOnStartup;
			set => UpdateSetting(ref _MaximizeOnStartup, value);
		}

		private bool _ShowWelcomeOnStartup = true;
		[DefaultValue(true), SortedCategory("Startup", 0), DisplayName("Show Welcome On Startup"),
			Description("Show the welcome window when the client starts")]
		public bool ShowWelcomeOnStartup
		{
			get => _ShowWelcomeOnStartup;
			set => UpdateSetting(ref _ShowWelcomeOnStartup, value);
		}

		private bool _ShowStatusToolBar = true;
		[DefaultValue(true), SortedCategory("Tool Bars", 1), DisplayName("Show Status Bar"),
			Description("Show the status bar at the bottom of the main window")]
		public bool ShowStatusToolBar
		{
			get => _ShowStatusToolBar;
			set => UpdateSetting(ref _ShowStatusToolBar, value);
		}

		private bool _ShowPanelToolBar = true;
		[DefaultValue(true), SortedCategory("Tool Bars", 1), DisplayName("Show Panel Tool Bar"),
			Description("Show the tool bar with a button for each game panel")]
		public bool ShowPanelToolBar
		{
			get => _ShowPanelToolBar;
			set => UpdateSetting(ref _ShowPanelToolBar, value);
		}

		private ToolBarLocations _PanelToolBarLocation = ToolBarLocations.Top;
		[DefaultValue(ToolBarLocations.Top), SortedCategory("Tool Bars", 1), DisplayName("Panel Tool Bar Location"),
			Description("Side of the main window the panel tool bar docks to"), TypeConverter(typeof(EnumDescriptionConverter))]
		public ToolBarLocations PanelToolBarLocation
		{
			get => _PanelToolBarLocation;
			set => UpdateSetting(ref _PanelToolBarLocation, value);
		}

		private bool _ShowQuickKeysToolBar = true;
		[DefaultValue(true), SortedCategory("Tool Bars", 1), DisplayName("Show Quick Keys Tool Bar"),
			Description("Show the quick key buttons")]
		public bool ShowQuickKeysToolBar
		{
			get => _ShowQuickKeysToolBar;
			set => UpdateSetting(ref _ShowQuickKeysToolBar, value);
		}

		/// <summary>
		/// A fraction of the window, not pixels: 0.25 of a 1024-pixel-wide window is 256 pixels.
		/// </summary>
		private double _DockLeftPortion = 0.25;
		[DefaultValue(0.25), SortedCategory("Dock Areas", 2), DisplayName("Left Portion"),
			Description("Width of the left dock area as part of the window"), TypeConverter(typeof(PercentConverter))]
		public double DockLeftPortion
		{
			get => _DockLeftPortion;
			set => UpdateSetting(ref _DockLeftPortion, value);
		}

		private double _DockRightPortion = 0.25;
		[DefaultValue(0.25), SortedCategory("Dock Areas", 2), DisplayName("Right Portion"),
			Description("Width of the right dock area as part of the window"), TypeConverter(typeof(PercentConverter))]
		public double DockRightPortion
		{
			get => _DockRightPortion;
			set => UpdateSetting(ref _DockRightPortion, value);
		}

		private double _DockTopPortion = 0.1;
		[DefaultValue(0.1), SortedCategory("Dock Areas", 2), DisplayName("Top Portion"),
			Description("Height of the top dock area as part of the window"), TypeConverter(typeof(PercentConverter))]
		public double DockTopPortion
		{
			get => _DockTopPortion;
			set => UpdateSetting(ref _DockTopPortion, value);
		}

		private double _DockBottomPortion = 0.25;
		[DefaultValue(0.25), SortedCategory("Dock Areas", 2), DisplayName("Bottom Portion"),
			Description("Height of the bottom dock area as part of the window"), TypeConverter(typeof(PercentConverter))]
		public double DockBottomPortion
		{
			get => _DockBottomPortion;
			set => UpdateSetting(ref _DockBottomPortion, value);
		}

		private bool _LockDocking;
		[DefaultValue(false), SortedCategory("Dock Areas", 2), DisplayName("Lock Docking"),
			Description("Stop panels from being moved by dragging")]
		public bool LockDocking
		{
			get => _LockDocking;
			set => UpdateSetting(ref _LockDocking, value);
		}
	}
}
