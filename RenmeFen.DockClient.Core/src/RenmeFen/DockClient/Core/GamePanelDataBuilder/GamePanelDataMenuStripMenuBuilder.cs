using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.GamePanelDataBuilder
{
	/// <summary>
	/// Builds a main window menu bar from the game data menus.
	/// </summary>
	public class GamePanelDataMenuStripMenuBuilder : GamePanelDataMenuBuilder<MenuStrip>
	{
	}
}
