/*
 * Hosts a themed, double-buffered details list with Name, Count, Elapsed and Average columns,
 * keeping its last column fitted to the panel width. Theme changes reach the list in two ways:
 * through the base class's background, foreground and font control sets, and through a list view
 * theme helper built in the constructor.
 */
using Common.WinForms;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.ServerInterface;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.FaceManagement;
using RenmeFen.ServerInterface.Managers.InfoManagement;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.WinForms.Extensions;
using Extensions = TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GamePanels.DebugPanels
{
	public partial class DebugPanelPerformanceMonitor : GamePanelBase
	{
		/// <summary>
		/// Built in the constructor once lvPerfMon exists, then given each new theme by
		/// ThemeChanged.
		/// </summary>
		GameSettingsThemeListViewThemeHelper listViewThemeHelper;

		#region [Protected Methods]
		protected override void ThemeChanged(GameSettingsThemeWindow theme, Common.Settings.SettingChangedEventArgs e)
		{
			base.ThemeChanged(theme, e);
			listViewThemeHelper.Theme = theme;
		}
		#endregion

		#region [CTor]
		public DebugPanelPerformanceMonitor()
		{
			InitializeComponent();
			// Double buffering limits flicker when the list repaints.
			Extensions.Control_SetDoubleBuffered.SetDoubleBuffered(lvPerfMon, true);

			lvPerfMon.ShowItemToolTips = false;

			listViewThemeHelper = new GameSettingsThemeListViewThemeHelper(lvPerfMon);
		}
		#endregion

		#region [Base Class Overrides]
		public override GamePanelTypeFlags GamePanelType => GamePanelTypeFlags.Utility;

		public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.None;

		/// <summary>
		/// These three add lvPerfMon to the controls the base class recolours and refonts.
		/// </summary>
		protected override IEnumerable<Control> ApplyThemeBackgroundColour => base.ApplyThemeBackgroundColour.Concat(lvPerfMon);

		protected override IEnumerable<Control> ApplyThemeForegroundColour => base.ApplyThemeForegroundColour.Concat(lvPerfMon);

		protected override IEnumerable<Control> ApplyThemeFont => base.ApplyThemeFont.Concat(lvPerfMon);
		#endregion

		#region [Control Overrides]
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Resizing runs only in Details view, where columns are shown; doing it once shown
			// fits the last column to the final docked size.
			if (lvPerfMon.View == View.Details)
				lvPerfMon.AutoResizeLastColumn();
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// A resize can be raised while the base class is still being constructed, before
			// InitializeComponent has created lvPerfMon.
			if (lvPerfMon == null)
				return;
			if (lvPerfMon.View == View.Details)
				lvPerfMon.AutoResizeLastColumn();
		}
		#endregion

		#region [lvPerfMon]
		private void lvPerfMon_SizeChanged(object sender, EventArgs e)
		{
			lvPerfMon.AutoResizeLastColumn();
		}
		#endregion

		#region [timerInverval]
		private void timerInverval_Tick(object sender, EventArgs e)
		{
		}
		#endregion

		private void lvPerfMon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		}
	}
}
