/*
 * Defines the container panel, an inventory panel exported to MEF under the GamePanelBase
 * contract. It starts hidden and has no filter/sort toolbar. During manual layout it stays hidden
 * and is docked beside the messages panel's pane, taking its right half.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Docking;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.DockClient.GamePanels.MessagePanel;
using RenmeFen.DockClient.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelContainer : GamePanelInventoryBase
    {
        public GamePanelContainer()
        {
            Name = nameof(GamePanelContainer);
            InventoryType = InventoryTypes.Container;
            InitialState = InitialStates.Hidden;
            // With filter/sort off, the custom settings page below offers only the Find style and
            // not the Filter one.
            ShowToolbarFilterSort = false;
        }

        public override Image ToolMenuImage => Resources.StorageContainer_16x;

        protected override ToolbarSettingsPage CustomToolbarSettingsPage => new InventoryToolbarSettingsFindPage();

        #region Manual layout
        public override int ManualLayoutPriority => 1;

        /// <summary>
        /// Docks next to the messages panel, not an inventory panel, and only while still in its
        /// initial Hidden state.
        /// </summary>
        public override bool HandleManualLayout(List<GamePanelBase> gamePanels)
        {
            var standardPanel = gamePanels.FirstOrDefault(x => x.Name == nameof(GamePanelMessages));

            // Without a docked messages pane there is nothing to dock against, so false is
            // returned and nothing is changed.
            if (standardPanel == null || standardPanel.Pane == null)
            {
                return false;
            }

            if (InitialState != InitialStates.Hidden)
            {
                return false;
            }

            // Hiding first keeps the panel out of view while DockTo places it. The 0.5 splits the
            // messages pane evenly and gives the right side to this panel.
            Hide();
            this.DockTo(DockPanel, standardPanel.Pane, DockAlignment.Right, 0.5);
            
            return true;
        }
        #endregion
    }
}
