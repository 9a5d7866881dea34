/*
 * Defines the ground panel, an inventory panel with no filter/sort toolbar. Manual layout docks it
 * under the main inventory panel. It also hooks the user commands of each game instance it is
 * attached to. A take command gets its repeat count from the panel's count field, and that field
 * can be reset once a command goes through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.DockClient.Properties;
using TheBlackRoom.WinForms.Extensions;
using WeifenLuo.WinFormsUI.Docking;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelGround : GamePanelInventoryBase
    {
        public GamePanelGround()
        {
            Name = nameof(GamePanelGround);
            InventoryType = InventoryTypes.Ground;
            ShowToolbarFilterSort = false;
            // The subscription is made in the constructor, so each instance that is added
            // afterwards has its command manager hooked.
            GameInstanceChanged += GamePanel_GameInstanceChanged;
        }

        public override Image ToolMenuImage => Resources.Flower_16x;

        protected override ToolbarSettingsPage CustomToolbarSettingsPage => new InventoryToolbarSettingsFindPage();

        #region Manual layout
        public override int ManualLayoutPriority => 1;

        public override bool HandleManualLayout(List<GamePanelBase> gamePanels)
        {
            var inventoryPanel = gamePanels.FirstOrDefault(x => x.Name == nameof(GamePanelInventory));

            if (inventoryPanel == null || inventoryPanel.Pane == null)
            {
                return false;
            }

            if (InitialState != InitialStates.Visible)
            {
                return false;
            }

            // Takes the bottom 0.32 of the inventory panel's pane. The inventory panel is shown
            // again afterwards, only if its dock state is visible, so that it stays in front.
            Show(inventoryPanel.Pane, DockAlignment.Bottom, 0.32);
            if (inventoryPanel.DockStateVisible)
            {
                inventoryPanel.Show();
            }

            return true;
        }
        #endregion

        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
                    break;

                // Unhooking on removal stops a detached instance from still calling this panel.
                // Other change types are ignored.
                case ChangeTypes.Removing:
                    e.Instance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
                    break;
            }
        }

        /// <summary>
        /// A take command repeats as many times as the count field shows. After any command that
        /// goes on, the count is cleared while Clear Repeat After User Command is on.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            switch (e.Command)
            {
                case "take":
                    // NumericUpDown.Value is a decimal, and the cast drops any fraction. With the
                    // field at 3, one take is sent with Repeat set to 3.
                    e.Repeat = (int)udNrof.Value;
                    if (RemindCloseGroundContainer())
                        e.Cancel = true;
                    break;
            }
            // This clears the field for every command that is not cancelled, not only take. For
            // example, with the field at 3 and a take that goes through, the field becomes 0. If
            // the reminder cancels the take, the 3 stays for the next try.
            if (!e.Cancel && gsGeneral.ClearRepeatAfterUserCommand)
                this.UIThread(() => udNrof.Value = 0);
        }
    }
}
