/*
 * Declares the main message panel, exported through MEF as a GamePanelBase. It keeps the base
 * message handling but turns on the command area and reports itself as the primary panel for both
 * messages and commands.
 */
using System.ComponentModel.Composition;

namespace RenmeFen.DockClient.GamePanels.MessagePanel
{
    [Export(typeof(Core.GamePanels.GamePanelBase))]

    public class GamePanelMessages : GamePanelMessageBase
    {
        public GamePanelMessages() : base()
        {
            Name = "GamePanelMessages";
            ShowCommandArea = true;
        }

        protected override bool PrimaryMessagePanel
        {
            get => true;
        }
        protected override bool PrimaryCommandPanel
        {
            get => true;
        }

        public override System.Drawing.Image ToolMenuImage
        {
            get => Properties.Resources.MessageQueue;
        }
    }
}
