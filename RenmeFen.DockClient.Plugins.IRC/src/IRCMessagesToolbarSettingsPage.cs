/*
 * Extends the shared toolbar settings with a display style for the IRC messages toolbar, and sets
 * the toolbar's location to the top by default.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Common.WinForms;
using RenmeFen.DockClient.Core.GamePanels;

namespace RenmeFen.DockClient.Plugins.IRC
{
	public class IRCMessagesToolbarSettingsPage : ToolbarSettingsPage
	{
		public IRCMessagesToolbarSettingsPage()
		{
			// The virtual setter called here is the override below, which just stores into the
			// base property.
			ToolbarLocation = TabAlignment.Top;
		}

		private ToolbarDisplayStyles _IRCMessagesToolbar = ToolbarDisplayStyles.Icon;
		/// <summary>
		/// This attribute must match the constructor's Top, or a property grid would show Top as
		/// changed and reset to something else.
		/// </summary>
		[DefaultValue(TabAlignment.Top)]
		public override TabAlignment ToolbarLocation { get => base.ToolbarLocation; set => base.ToolbarLocation = value; }

		[SortedCategory("Game Panel Toolbars", 7)]
		[DefaultValue(ToolbarDisplayStyles.Icon)]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		[DisplayName("IRC Messages Toolbar")]
		[Description("Display style of IRC messages toolbar buttons")]
		public ToolbarDisplayStyles IRCMessagesToolbar
		{
			get { return _IRCMessagesToolbar; }
			set { UpdateSetting(ref _IRCMessagesToolbar, value, nameof(IRCMessagesToolbar)); }
		}
	}
}
