/*
 * Adds a display-style choice for the MiniMap toolbar buttons to the shared toolbar settings page,
 * using EnumDescriptionConverter for the enum.
 */
using System.ComponentModel;
using Common.WinForms;
using RenmeFen.DockClient.Core.GamePanels;

namespace RenmeFen.DockClient.GamePanels.MiniMapPanel
{
	public class MiniMapToolbarSettingsPage : ToolbarSettingsPage
	{
		#region MiniMapToolbar
		[TypeConverter(typeof(EnumDescriptionConverter))]
		[DefaultValue(ToolbarDisplayStyles.IconAndText)]
		[SortedCategory("Game Panel Toolbars", 7)]
		[DisplayName("MiniMap Toolbar")]
		[Description("Display style of MiniMap toolbar buttons")]
		public ToolbarSettingsPage.ToolbarDisplayStyles MiniMapToolbar
		{
			get { return _MiniMapToolbar; }
			set { UpdateSetting<ToolbarSettingsPage.ToolbarDisplayStyles>(ref _MiniMapToolbar, value, nameof(MiniMapToolbar)); }
		}
		/// <summary>
		/// Starts at IconAndText, which matches the DefaultValue attribute, so a fresh page begins
		/// at its declared default.
		/// </summary>
		private ToolbarSettingsPage.ToolbarDisplayStyles _MiniMapToolbar = ToolbarSettingsPage.ToolbarDisplayStyles.IconAndText;
		#endregion
	}
}
