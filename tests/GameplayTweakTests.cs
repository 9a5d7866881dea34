using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.GamePanels.InventoryPanel;
using RenmeFen.DockClient.GameSettings;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers.ItemManagement;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    /// <summary>
    /// The Gameplay Tweaks of Options > Settings > General, through the Inventory and Ground panels
    /// as FormMain joins them to one GameInstance and settings manager; the take and drop rules against
    /// the real game server named by CROSSFIRE_SERVER (default 127.0.0.1:13327), with a new character
    /// and its starting sack.
    /// </summary>
    public class GameplayTweakTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own game, settings and
        /// panels.
        /// </summary>
        readonly GameInstance game = new GameInstance();
        readonly SettingsManager settings = new SettingsManager(Path.GetTempFileName(), "Settings");
        readonly GameSettingsGeneral general;
        readonly GamePanelInventory inventory;
        readonly GamePanelGround ground;
        /// <summary>
        /// These are filled by event handlers while the test thread reads them.
        /// </summary>
        readonly ConcurrentQueue<string> messages = new ConcurrentQueue<string>();
        readonly ConcurrentBag<ushort> completed = new ConcurrentBag<ushort>();
        uint sack;

        public GameplayTweakTests()
        {
            general = settings.RequestSettingsPage<GameSettingsGeneral>(GameSettingsGeneral.ID);
            inventory = new GamePanelInventory() { gameInstance = game, settingsManager = settings };
            ground = new GamePanelGround() { gameInstance = game, settingsManager = settings };
            game.MessageManager.Message += (s, e) => messages.Enqueue(e.Message);
            game.ServerToClient.ComC += (s, e) => completed.Add(e.Packet);
        }

        /// <summary>
        /// Nothing stays on the shared start square: a sack left there is closed and taken back.
        /// </summary>
        public void Dispose()
        {
            // The finally block disconnects and disposes even when taking the sack back times out.
            try
            {
                if (Find(sack)?.IsOnGround == true)
                {
                    // The sack is closed with an apply before the move takes it back.
                    if (Find(sack).IsOpen)
                        game.ClientToServer.SendProtocolApply((int)sack);
                    game.ClientToServer.SendProtocolMove((int)game.PlayerManager.Player.Tag, (int)sack, 0);
                    WaitFor(() => Find(sack)?.Location == ItemLocations.Player, "the sack taken back");
                }
            }
            finally
            {
                game.Connection.Disconnect();
                inventory.Dispose();
                ground.Dispose();
            }
        }

        /// <summary>
        /// After 10 s the test fails. The failure text lists the messages and items to show how far
        /// the server got.
        /// </summary>
        void WaitFor(Func<bool> done, string what)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "timed out waiting for " + what + "; messages: " + string.Join(" | ", messages) + "; items: " + string.Join(", ", game.ItemManager.Select(x => x.Name)));
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// New account and character; returns the tag of the starting sack.
        /// </summary>
        uint PlayWithSack()
        {
            // The value stays -1 until accountplayers arrives, even when the account has no
            // players.
            int players = -1;
            game.ServerToClient.AccountPlayer += (s, e) => players = e.PlayerCount;
            ServerTests.Connect(game);
            // A unique 11-character account name lets the test run again against the same server.
            var account = "g" + Guid.NewGuid().ToString("N").Substring(0, 10);
            game.ClientToServer.SendProtocolAccountNew(account, "secret1");
            WaitFor(() => players >= 0, "accountplayers");

            ServerTests.CreateCharacter(game, account + "c", "secret1");
            WaitFor(() => game.ItemManager.Any(x => x.Name.StartsWith("sack") && x.Location == ItemLocations.Player), "the sack");
            // The tag is kept in the field so that Dispose can find the sack.
            return sack = game.ItemManager.First(x => x.Name.StartsWith("sack") && x.Location == ItemLocations.Player).Tag;
        }

        Item Find(uint tag) => game.ItemManager.GetItemByTag(tag);

        /// <summary>
        /// Once the server has completed a later command, what was sent before it has been done.
        /// </summary>
        void Sync()
        {
            // This relies on the server completing commands in the order they were sent.
            var id = game.UserCommandManager.SendUserCommand("time");
            WaitFor(() => completed.Contains(id), "the time command");
        }

        /// <summary>
        /// This returns every descendant, depth first, not only the direct children.
        /// </summary>
        internal static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Selects the item in the panel's list and clicks the panel's Take or Drop button.
        /// </summary>
        void Click(GamePanelInventoryBase panel, string button, uint tag)
        {
            var list = (ListBox)panel.Controls.Find("lbItems", true).Single();
            // The assignment sits inside the condition, so the select is retried until the item
            // appears in the list.
            WaitFor(() => (list.SelectedItem = list.Items.Cast<Item>().FirstOrDefault(x => x.Tag == tag)) != null, "the item listed");
            // The button is found by its text across all of the panel's tool strips, and Single
            // requires exactly one match.
            All(panel).OfType<ToolStrip>().SelectMany(x => x.Items.Cast<ToolStripItem>()).Single(x => x.Text == button).PerformClick();
        }

        [Fact]
        public void EmptyContainersOnDrop_Off_RemindsToUnapplyTheReadiedSackInsteadOfDroppingIt()
        {
            PlayWithSack();
            // Applying the sack readies it, and the Off setting then applies to it.
            game.ClientToServer.SendProtocolApply((int)sack);
            WaitFor(() => Find(sack)?.IsApplied == true, "the sack readied");

            general.EmptyContainersOnDrop = false;
            Click(inventory, "Drop", sack);
            // The button and the typed command each go through the rule, which is why two
            // reminders are expected.
            game.UserCommandManager.SendUserCommand("drop sack");
            Sync();
            Assert.Equal(2, messages.Count(x => x.Contains("unapply the container before dropping")));
            Assert.Equal(ItemLocations.Player, Find(sack).Location);

            general.EmptyContainersOnDrop = true;
            Click(inventory, "Drop", sack);
            WaitFor(() => Find(sack)?.Location == ItemLocations.Ground, "the sack on the ground");
        }

        /// <summary>
        /// Unlocks the player's coins (the sack only takes money) and returns their name.
        /// </summary>
        string UnlockCoins()
        {
            WaitFor(() => game.ItemManager.Any(x => x.Location == ItemLocations.Player && x.Name.EndsWith(" coin")), "the coins");
            var coins = game.ItemManager.First(x => x.Location == ItemLocations.Player && x.Name.EndsWith(" coin"));
            game.ClientToServer.SendProtocolLock(false, coins.Tag);
            WaitFor(() => (Find(coins.Tag)?.Flags & ItemFlags.Locked) == 0, "the coins unlocked");
            return coins.Name;
        }

        [Fact]
        public void PickupItemsIntoContainer_Off_RemindsToCloseTheOpenGroundSackInsteadOfTaking()
        {
            PlayWithSack();
            var coins = UnlockCoins();
            // A move to 0 puts the item on the floor. The coins go before the sack, so they lie
            // beside it and not inside it.
            game.ClientToServer.SendProtocolMove(0, (int)game.ItemManager.First(x => x.Name == coins && x.Location == ItemLocations.Player).Tag, 0);
            game.ClientToServer.SendProtocolMove(0, (int)sack, 0);
            game.ClientToServer.SendProtocolApply((int)sack);
            WaitFor(() => Find(sack)?.IsOpen == true && Find(sack).IsOnGround, "the sack open on the ground");
            // Only the coins on the floor count here, not any coins already inside the sack.
            Func<Item> onGround = () => game.ItemManager.FirstOrDefault(x => x.Name == coins && x.IsOnGround && !x.IsInContainer);
            WaitFor(() => onGround() != null, "coins on the ground");

            general.PickupItemsIntoContainer = false;
            Click(ground, "Take", onGround().Tag);
            game.UserCommandManager.SendUserCommand("take " + coins);
            Sync();
            Assert.Equal(2, messages.Count(x => x.Contains("close the container before picking up the item")));
            Assert.NotNull(onGround());

            // Taken, the coins go into the open sack, and join the coins it already holds: the floor
            // sent again after a pickup doesn't repeat the sack's contents.
            general.PickupItemsIntoContainer = true;
            var total = onGround().NumberOf;
            // Three coins are moved straight into the sack, so it already holds some before the
            // Take.
            game.ClientToServer.SendProtocolMove((int)sack, (int)onGround().Tag, 3);
            WaitFor(() => game.ItemManager.Any(x => x.Name == coins && x.LocationTag == sack), "the first coins in the sack");
            Click(ground, "Take", onGround().Tag);
            // The count must equal the full total. A duplicated floor listing would leave a second
            // stack or a wrong count.
            WaitFor(() => game.ItemManager.Any(x => x.Name == coins && x.LocationTag == sack && x.NumberOf == total), "all the coins in the sack");
        }

        [Fact]
        public void DropItemsBesideContainer_OffByDefault_RemindsToRefreshInsteadOfDroppingWhileTheSackIsOpen_TheSackItselfIsDropped()
        {
            PlayWithSack();
            var coins = UnlockCoins();
            // Two applies are sent, and the wait below needs the sack to end up open.
            game.ClientToServer.SendProtocolApply((int)sack);
            game.ClientToServer.SendProtocolApply((int)sack);
            WaitFor(() => Find(sack)?.IsOpen == true, "the sack open");

            game.UserCommandManager.SendUserCommand("drop " + coins);
            Sync();
            // Exactly one reminder is expected, because this setting is off by default.
            Assert.Single(messages, x => x.Contains("refresh the container contents"));
            Assert.DoesNotContain(game.ItemManager, x => x.Name == coins && x.LocationTag == sack);
            // The open sack itself is not beside it: its drop is sent.
            Assert.NotEqual(0, game.UserCommandManager.SendUserCommand("drop sack"));

            // Dropped while the sack is open, the coins go into it.
            general.DropItemsBesideOpenContainer = true;
            game.UserCommandManager.SendUserCommand("drop " + coins);
            WaitFor(() => game.ItemManager.Any(x => x.Name == coins && x.LocationTag == sack), "the coins in the sack");
        }

        [Fact]
        public void ClearRepeatAfterUserCommand_ClearsTheCountBoxesAfterACommand_OffKeepsThem()
        {
            // Each panel has a single count box.
            var inventoryCount = All(inventory).OfType<NumericUpDown>().Single();
            var groundCount = All(ground).OfType<NumericUpDown>().Single();
            int repeat = -1;
            game.UserCommandManager.OnUserCommand += (s, e) => repeat = e.Repeat;
            // Typed: the number counts before Enter.
            inventoryCount.Text = "3";
            groundCount.Value = 2;

            general.ClearRepeatAfterUserCommand = false;
            // The repeat for drop comes from the inventory box (3) and the repeat for take comes
            // from the ground box (2).
            game.UserCommandManager.SendUserCommand("drop sword");
            Assert.Equal(3, repeat);
            Assert.Equal(new[] { 3m, 2m }, new[] { inventoryCount.Value, groundCount.Value });

            general.ClearRepeatAfterUserCommand = true;
            game.UserCommandManager.SendUserCommand("take");
            Assert.Equal(2, repeat);
            // Both boxes are cleared after a command, not only the one that was used.
            Assert.Equal(new[] { 0m, 0m }, new[] { inventoryCount.Value, groundCount.Value });
        }
    }
}
