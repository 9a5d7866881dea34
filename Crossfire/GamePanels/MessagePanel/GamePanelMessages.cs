/*
 * Provides a message panel that shows its command area and reports itself as the primary panel for
 * both messages and commands.
 */
using System.ComponentModel.Composition;
using System.Drawing;

namespace Crossfire.GamePanels.MessagePanel
{
	/// <summary>
	/// Exporting under the base type lets MEF composition find this panel among the other panels.
	/// </summary>
	[Export(typeof(GamePanelBase))]
	public class GamePanelMessages : GamePanelMessageBase
	{
		public GamePanelMessages()
		{
			Name = "GamePanelMessages";
			ShowCommandArea = true;
		}

		protected override bool PrimaryMessagePanel { get { return true; } }
		protected override bool PrimaryCommandPanel { get { return true; } }
		public override Image ToolMenuImage { get { return Properties.Resources.MessageQueue; } }
	}
}
