/*
 * Builds toolbars from GameDataLoader.GameData.Toolbars. Top-level entries become buttons and
 * drop-down buttons on an ExtendedToolStrip, and entries nested in a group become menu items.
 */
using RenmeFen.DockClient.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TheBlackRoom.WinForms.Controls;

namespace RenmeFen.DockClient.Core.GamePanelDataBuilder
{
	public class GamePanelDataToolBarBuilder : GamePanelDataBuilder<ToolStrip>
	{
		protected override IEnumerable<GameCommandGroupBase> GameDataStore
		{
			get
			{
				return GameDataLoader.GameData.Toolbars;
			}
		}

		/// <summary>
		/// The toolbar has its grip hidden and one pixel of padding on every side.
		/// </summary>
		protected override ToolStrip CreateControl(GameCommandGroupBase gameCommandGroupBase)
		{
			var ret = new ExtendedToolStrip();
			ret.GripStyle = ToolStripGripStyle.Hidden;
			ret.Padding = new Padding(1);

			return ret;
		}

		protected override ToolStripItem CreateCommandControl(GameCommand command, Component parent)
		{
			// Only top-level items have the ToolStrip as their parent; inside a group the parent
			// is the group item, so a menu item is made instead.
			if (parent is ToolStrip ts)
				return new ToolStripButton();

			return new ToolStripMenuItem();
		}

		protected override ToolStripDropDownItem CreateGroupControl(GameCommandGroup commandGroup, Component parent)
		{
			if (parent is ToolStrip ts)
				return new ToolStripDropDownButton();

			return new ToolStripMenuItem();
		}

		protected override ToolStripItem CreateCustomControl(GameCommandCustom commandCustom, Component parent)
		{
			if (parent is ToolStrip ts)
				return new ToolStripButton();

			return new ToolStripMenuItem();
		}
	}
}
