using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Common.Docking
{
	public static class DockPanelExtensions
	{
		/// <summary>
		/// Applies the theme to the strip and to the drop-downs of its items, which ApplyTo leaves
		/// out.
		/// </summary>
		public static void ApplyToEx(this ThemeBase theme, ToolStrip toolStrip)
		{
			if (toolStrip == null)
				return;

			theme.ApplyTo(toolStrip);
			foreach (var item in toolStrip.Items.OfType<ToolStripDropDownItem>().Where(x => x.DropDownItems.Count > 0))
				theme.ApplyToEx(item.DropDown);
		}

		/// <summary>
		/// Suspends the layout of the dock panel and, with allWindows, of its floating windows too.
		/// </summary>
		public static void SuspendDockLayout(this DockPanel dockPanel, bool allWindows)
		{
			dockPanel.SuspendLayout(allWindows);
			if (allWindows)
				foreach (var floatWindow in dockPanel.FloatWindows)
					floatWindow.SuspendLayout();
		}

		public static void ResumeDockLayout(this DockPanel dockPanel, bool performLayout, bool allWindows)
		{
			if (allWindows)
				foreach (var floatWindow in dockPanel.FloatWindows)
					floatWindow.ResumeLayout(performLayout);
			dockPanel.ResumeLayout(performLayout, allWindows);
		}

		/// <summary>
		/// Docks the content in the panel at dockState; without show it is placed there hidden.
		/// </summary>
		public static void DockTo(this DockContent content, DockPanel dockPanel, DockState dockState, bool show)
		{
			if (show)
			{
				content.Show(dockPanel, dockState);
				return;
			}

			content.DockPanel = dockPanel;
			content.IsHidden = true;
			content.VisibleState = dockState;
		}

		/// <summary>
		/// Floats the content in a window at bounds; without show it is placed there hidden.
		/// </summary>
		public static void FloatAt(this DockContent content, DockPanel dockPanel, Rectangle bounds, bool show)
		{
			if (show)
			{
				content.Show(dockPanel, bounds);
				return;
			}

			content.DockTo(dockPanel, DockState.Float, false);
			var floatWindow = content.FloatPane.FloatWindow;
			floatWindow.StartPosition = FormStartPosition.Manual;
			floatWindow.Bounds = bounds;
		}

		/// <summary>
		/// Docks the content beside pane (as a new pane taking proportion of its space).
		/// </summary>
		public static void DockTo(this DockContent content, DockPanel dockPanel, DockPane pane, DockAlignment alignment, double proportion)
		{
			content.DockPanel = dockPanel;
			content.Show(pane, alignment, proportion);
		}
	}
}
