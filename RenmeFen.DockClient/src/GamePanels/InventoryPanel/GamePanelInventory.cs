/*
 * Registers a player inventory panel that takes over the drop and dropall user commands of each
 * attached game instance. When an instance is added, the handler is subscribed to its command
 * manager, and when it is removed, the handler is unsubscribed. For each drop, the repeat count is
 * copied from udNrof, and the command is cancelled when either of two container reminder checks
 * returns true. The handler reads gsGeneral settings and the gameInstance item manager, and it
 * clears the count only after a command that goes on.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.ServerInterface.Managers.ItemManagement;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelInventory : GamePanelInventoryBase
    {
        public GamePanelInventory()
        {
            Name = nameof(GamePanelInventory);
            InventoryType = InventoryTypes.Player;
            ShowPlayerWeight = true;
            // Hooked like the ground panel, but this panel handles drop commands, not take.
            GameInstanceChanged += GamePanel_GameInstanceChanged;
        }

        /// <summary>
        /// Only the Adding and Removing change types act here, and any other type passes through
        /// untouched.
        /// </summary>
        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
                    break;

                case ChangeTypes.Removing:
                    e.Instance.UserCommandManager.OnUserCommand -= UserCommandManager_OnUserCommand;
                    break;
            }
        }

        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            switch (e.Command)
            {
                // Both drop and dropall repeat by the count field, so dropall also follows this
                // count.
                case "drop":
                case "dropall":
                    e.Repeat = (int)udNrof.Value;
                    // A named readied or open container, or a drop of anything else while a container is open.
                    Func<Item, bool> named = x => x.Location == ItemLocations.Player && !x.IsInContainer && e.Parameters.Length > 0 && x.Name.StartsWith(e.Parameters, StringComparison.OrdinalIgnoreCase);
                    // The && binds tighter than ||, so Remind runs only when
                    // RemindUnapplyContainer returned false, the beside-open setting is off, and
                    // some open item is not named. For example, "drop sack" skips an open player
                    // item named "Sack..." that is not inside a container. Empty parameters make
                    // named false for every item, so any open item counts.
                    if (RemindUnapplyContainer(named)
                        || !gsGeneral.DropItemsBesideOpenContainer && gameInstance.ItemManager.Any(x => x.IsOpen && !named(x)) && Remind("Cannot drop beside open container: refresh the container contents"))
                        e.Cancel = true;
                    break;
            }
            // A cancelled command leaves udNrof unchanged, so the same count is still set for the
            // next attempt.
            if (!e.Cancel && gsGeneral.ClearRepeatAfterUserCommand)
                this.UIThread(() => udNrof.Value = 0);
        }
    }
}
