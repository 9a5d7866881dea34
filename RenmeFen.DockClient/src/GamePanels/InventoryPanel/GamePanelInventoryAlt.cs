/*
 * Defines a second player inventory panel. It is hidden at start, shows the player weight, has its
 * take/drop toolbar off and uses no toolbar display style. In manual layout it stays hidden and is
 * docked to the right half of the main inventory panel's pane.
 */
using RenmeFen.DockClient.Core;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using Common.Docking;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Managers;
using WeifenLuo.WinFormsUI.Docking;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelInventoryAlt : GamePanelInventoryBase
    {
        public GamePanelInventoryAlt()
        {
            Name = nameof(GamePanelInventoryAlt);
            InventoryType = InventoryTypes.Player;

            InitialState = InitialStates.Hidden;
            Text = "Inventory (Alt)";
            ShowPlayerWeight = true;
            ShowToolbarTakeDrop = false;
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.None;

        public override GamePanelTypeFlags GamePanelType => GamePanelTypeFlags.Inventory;

        #region Manual layout
        public override int ManualLayoutPriority => 2;

        public override bool HandleManualLayout(List<GamePanelBase> gamePanels)
        {
            var standardPanel = gamePanels.FirstOrDefault(x => x.Name == nameof(GamePanelInventory));

            // Both checks must pass: there must be a docked main inventory pane, and the initial
            // state must still be Hidden. Otherwise false is returned and nothing is changed.
            if (standardPanel == null || standardPanel.Pane == null)
            {
                return false;
            }

            if (InitialState != InitialStates.Hidden)
            {
                return false;
            }

            // Hidden before DockTo, so the panel is placed without being shown. The 0.5 gives it
            // half of the inventory pane.
            Hide();
            this.DockTo(DockPanel, standardPanel.Pane, DockAlignment.Right, 0.5);

            return true;
        }
        #endregion
    }
}
