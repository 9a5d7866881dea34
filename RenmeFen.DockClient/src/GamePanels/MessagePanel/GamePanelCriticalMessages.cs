/*
 * Declares a critical-message game panel, exported through MEF as a GamePanelBase so a composition
 * container can find it. It keeps GamePanelMessageBase behavior and overrides only its name,
 * caption, starting visibility, toolbar style, icon and filter settings page.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Common.Settings;
using RenmeFen.DockClient.Core.GamePanels;

namespace RenmeFen.DockClient.GamePanels.MessagePanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelCriticalMessages : GamePanelMessageBase
    {
        public GamePanelCriticalMessages() : base()
        {
            Name = "GamePanelCriticalMessages";
            Text = "Critical Messages";
            this.InitialState = InitialStates.Visible;
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            // The toolbar button shows only the icon, without its caption text.
            get => ToolStripItemDisplayStyle.Image;
        }

        public override System.Drawing.Image ToolMenuImage
        {
            get => Properties.Resources.MessageQueueWarning;
        }


        protected override GameSettingsMessageFilterBase RequestMessageFilterSettingsPage(SettingsManager sm)
        {
            // Uses the critical-message filter page type, registered with the SettingsManager
            // under the key "messagefiltercritical".
            return sm.RequestSettingsPage<GameSettingsMessageFilterCritical>("messagefiltercritical");
        }
    }
}
