/*
 * Extends the shared toolbar settings with a display style for the IRC connection toolbar, and
 * sets that toolbar's location to the top by default.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Common.WinForms;
using RenmeFen.DockClient.Core.GamePanels;

namespace RenmeFen.DockClient.Plugins.IRC
{
	public class IRCConnectionToolbarSettingsPage : ToolbarSettingsPage
	{
		public IRCConnectionToolbarSettingsPage()
		{
			// This goes through the override below, which only forwards to the base property.
			ToolbarLocation = TabAlignment.Top;
		}

		private ToolbarDisplayStyles _IRCConnectionToolbar = ToolbarDisplayStyles.Icon;
		/// <summary>
		/// The override exists only to attach DefaultValue(Top), so a property grid treats the
		/// constructor's value as this page's default.
		/// </summary>
		[DefaultValue(TabAlignment.Top)]
		public override TabAlignment ToolbarLocation { get => base.ToolbarLocation; set => base.ToolbarLocation = value; }

		[SortedCategory("Game Panel Toolbars", 7)]
		[DefaultValue(ToolbarDisplayStyles.Icon)]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		[DisplayName("IRC Connection Toolbar")]
		[Description("Display style of IRC connection toolbar buttons")]
		public ToolbarDisplayStyles IRCConnectionToolbar
		{
			get { return _IRCConnectionToolbar; }
			set { UpdateSetting(ref _IRCConnectionToolbar, value, nameof(IRCConnectionToolbar)); }
		}
	}
}
