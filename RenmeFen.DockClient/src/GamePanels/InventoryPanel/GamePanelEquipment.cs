/*
 * Defines the equipment panel, an inventory panel that is also flagged Equipment. It shows
 * image-only toolbar buttons and turns its filter/sort, find and take/drop toolbars off. Manual
 * layout places it in a new pane under the character panel, but only when this panel starts
 * Visible.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.DockClient.GamePanels.CharacterPanel;
using WeifenLuo.WinFormsUI.Docking;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelEquipment : GamePanelInventoryBase
    {
        public GamePanelEquipment()
        {
            Name = nameof(GamePanelEquipment);
            InventoryType = InventoryTypes.Equipment;
            ShowToolbarFilterSort = false;
            ShowToolbarToggleFind = false;
            ShowToolbarTakeDrop = false;
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.Image;

        public override GamePanelTypeFlags GamePanelType => GamePanelTypeFlags.Inventory | GamePanelTypeFlags.Equipment;

        /// <summary>
        /// A plain toolbar page with no Find or Filter style, which matches the toolbars switched
        /// off in the constructor.
        /// </summary>
        protected override ToolbarSettingsPage CustomToolbarSettingsPage => new ToolbarSettingsPage();

        #region Manual layout
        public override int ManualLayoutPriority => 2;

        /// <summary>
        /// Returns false, leaving placement to the default, when the character panel is absent or
        /// not yet docked, or when this panel does not start Visible.
        /// </summary>
        public override bool HandleManualLayout(List<GamePanelBase> gamePanels)
        {
            var characterPanel = gamePanels.FirstOrDefault(x => x.Name == nameof(GamePanelCharacter));

            if (characterPanel == null || characterPanel.Pane == null)
            {
                return false;
            }

            if (InitialState != InitialStates.Visible)
            {
                return false;
            }

            // DockPanelSuite splits a new pane off the bottom of the character pane and gives this
            // panel 0.2 of it. Showing this panel makes it the active one. The character panel is
            // then shown again, so it stays in front, but only when its dock state is visible, so
            // a hidden character panel is not brought back.
            Show(characterPanel.Pane, DockAlignment.Bottom, 0.2);
            if (characterPanel.DockStateVisible)
            {
                characterPanel.Show();
            }

            return true;
        }
        #endregion
    }
}
