using RenmeFen.DockClient.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.GamePanelDataBuilder
{
	/// <summary>
	/// Builds context menus from the game data menus.
	/// </summary>
	public class GamePanelDataMenuBuilder : GamePanelDataMenuBuilder<ContextMenuStrip>
	{
	}

	/// <summary>
	/// Builds a menu of type T from the game data menus; every item is a menu item, and group
	/// items are named by their group ID, so panels can find their menu group by name.
	/// </summary>
	public class GamePanelDataMenuBuilder<T> : GamePanelDataBuilder<T> where T : ToolStrip, new()
	{
		protected override IEnumerable<GameCommandGroupBase> GameDataStore => GameDataLoader.GameData.Menus;

		protected override ToolStripDropDownItem CreateGroupControl(GameCommandGroup commandGroup, Component parent) => new ToolStripMenuItem() { Name = commandGroup.ID };

		protected override ToolStripItem CreateCommandControl(GameCommand command, Component parent) => new ToolStripMenuItem();

		protected override ToolStripItem CreateCustomControl(GameCommandCustom commandCustom, Component parent) => new ToolStripMenuItem();
	}
}
