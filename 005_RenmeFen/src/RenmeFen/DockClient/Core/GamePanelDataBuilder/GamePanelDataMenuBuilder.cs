using RenmeFen.DockClient.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.GamePanelDataBuilder
{
	/// <summary>
	/// Builds context menus from the game data menus; every item is a menu item, and group items
	/// are named by their group ID.
	/// </summary>
	public class GamePanelDataMenuBuilder : GamePanelDataBuilder<ContextMenuStrip>
	{
		protected override IEnumerable<GameCommandGroupBase> GameDataStore => GameDataLoader.GameData.Menus;

		protected override ToolStripDropDownItem CreateGroupControl(GameCommandGroup commandGroup, Component parent) => new ToolStripMenuItem() { Name = commandGroup.ID };

		protected override ToolStripItem CreateCommandControl(GameCommand command, Component parent) => new ToolStripMenuItem();

		protected override ToolStripItem CreateCustomControl(GameCommandCustom commandCustom, Component parent) => new ToolStripMenuItem();
	}
}
