using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Common;
using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Forms;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.GameSettings;
using RenmeFen.DockClient.GamePanels.InventoryPanel;
using RenmeFen.ServerInterface.Definitions.NewClient;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    /// <summary>
    /// Panel tests that drive real panels and forms, with a loopback TcpListener standing in for
    /// the server where packets are needed.
    /// </summary>
    public class PanelCloseTests
    {
        [Fact]
        public void EveryPanel_ClosedWithTheXOnItsCaption_IsHiddenAndItsMenuItemShowsItAgain()
        {
            var program = typeof(GamePanelGround).Assembly;
            // Registered before the loader runs. The loop then keeps only the loader's panels that
            // come from this assembly.
            GlobalSettings.AddPluginLocation(program);
            var gameInstance = new GameInstance();
            // Settings and theme go to new temporary files, so the user's own files are never read
            // or written.
            var settings = new SettingsManager(Path.GetTempFileName(), "Settings");
            var theme = new SettingsManager(Path.GetTempFileName(), "Theme");
            using (var form = new Form() { Size = new Size(800, 600) })
            {
                var dockPanel = new DockPanel() { Dock = DockStyle.Fill, Theme = new VS2015LightTheme() };
                form.Controls.Add(dockPanel);
                form.Show();

                // Set up as FormMain.InitGamePanel does; the menu item is bound as the View menu's.
                foreach (var panel in new GamePanelLoader().GamePanels.Where(x => x.GetType().Assembly == program))
                {
                    panel.SetupGamePanel();
                    panel.gameInstance = gameInstance;
                    panel.settingsManager = settings;
                    panel.themeManager = theme;
                    var menuItem = new ToolStripMenuItem(panel.Text);
                    panel.AddBoundToolStripItem(menuItem, true);

                    // CloseActiveContent on the pane does what the caption's X does. Shown first,
                    // the panel is the pane's active content.
                    panel.Show(dockPanel, DockState.DockLeft);
                    panel.Pane.CloseActiveContent();
                    // Closing must hide the panel and not dispose it. Otherwise the bound menu
                    // item would have nothing left to show.
                    Assert.False(panel.IsDisposed, panel.Name);
                    Assert.False(panel.DockStateVisible, panel.Name);

                    // The bound item must show the panel again and be checked while it is visible.
                    menuItem.PerformClick();
                    Assert.True(panel.DockStateVisible, panel.Name);
                    Assert.True(menuItem.Checked, panel.Name);
                }
            }
        }

        [Fact]
        public void GlobalDefaultLayout_LeavesTheOpenContainerOpen_AfterThePanelsAreClosedWithTheX_ShowsThemAgain_AThemeChangeKeepsTheInventoryLists()
        {
            GlobalSettings.AddPluginLocation(typeof(FormMain).Assembly);
            // A new, empty data folder for each run, so nothing saved by an earlier run is read.
            UserData.DataFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(UserData.DataFolder);
            // Port 0 lets the system choose a free port. The tests read it back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var form = new FormMain())
            {
                form.Show();
                // A desktop window's size, with room for each toolbar's count box.
                form.Size = new Size(1600, 1000);
                var dockPanel = form.Controls.OfType<DockPanel>().Single();
                // The Inventory panel, first shown from its hidden tab.
                AssertToolbarsInPlace(dockPanel);
                var container = dockPanel.Contents.OfType<GamePanelInventoryBase>().Single(x => x.InventoryType == GamePanelInventoryBase.InventoryTypes.Container);
                var gameInstance = container.gameInstance;
                gameInstance.Connection.Connect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
                // This blocks until the client's Connect reaches the listener, so Connect must
                // come first.
                var stream = listener.AcceptTcpClient().GetStream();
                // An open sack (tag 4242) shows the Container panel.
                PanelTests.Send(stream, "item2 ", 100u, 4242u, (uint)ItemFlags.Open, 100u, 0u, PanelTests.Name8("sack\0sacks"), (ushort)0, (byte)0, 1u, (ushort)87);
                // Pumps the UI thread until the panel shows, for at most 100 × 50 ms = 5 s.
                for (int i = 0; i < 100 && !container.DockStateVisible; i++, Thread.Sleep(50))
                    Application.DoEvents();
                AssertToolbarsInPlace(dockPanel);

                // Panel Layout > Load Existing Layout > From Global Default Layout: the container
                // stays open (no apply before the next command).
                var load = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(x => x.DropDownItems.OfType<ToolStripMenuItem>())
                    .Single(x => x.Text == "Load Existing Layout").DropDownItems[0];
                load.PerformClick();
                // The command works as a marker. Packets are read up to the first one that starts
                // with "ncom ", so an apply sent by the load would come before it.
                gameInstance.UserCommandManager.SendUserCommand("time");
                Assert.DoesNotContain("apply", PanelTests.ReadPackets(stream, "ncom "));
                AssertToolbarsInPlace(dockPanel);

                // Taken before closing, so the same panels can be checked once they are shown
                // again.
                var shown = dockPanel.Contents.OfType<GamePanelBase>().Where(x => x.DockStateVisible).ToList();
                foreach (var panel in shown)
                {
                    // Show makes each panel its pane's active content, so CloseActiveContent
                    // closes that panel and not another tab.
                    panel.Show();
                    panel.Pane.CloseActiveContent();
                }
                Assert.DoesNotContain(shown, x => x.DockStateVisible);
                // Closing the Container panel closes the container.
                Assert.Contains("apply 4242", PanelTests.ReadPackets(stream, "apply "));

                // Loaded again; only the type of a failure is reported, as a stack overflow's
                // trace is too long to pass on.
                Assert.Null(Record.Exception(() => load.PerformClick())?.GetType());
                Assert.All(shown, x => Assert.True(x.DockStateVisible, x.Name));
                AssertThemeChangeKeepsInventoryListsWhole(dockPanel, stream);
                // Disconnected while the form still exists, before the using block disposes it.
                gameInstance.Connection.Disconnect();
            }
            listener.Stop();
        }

        /// <summary>
        /// Options > Theme's toolbar theme lays the panels out anew: the player's inventory lists, with
        /// Huge and then Massive rows and their last item selected, stay at least one row high and
        /// whole from the top, with no exception.
        /// </summary>
        private static void AssertThemeChangeKeepsInventoryListsWhole(DockPanel dockPanel, NetworkStream stream)
        {
            var panels = dockPanel.Contents.OfType<GamePanelInventoryBase>().Where(x => x.InventoryType == GamePanelInventoryBase.InventoryTypes.Player).ToList();
            // One item list per player inventory panel. Any panel without exactly one "lbItems"
            // control fails here.
            var lists = panels.Select(x => (ListBox)x.Controls.Find("lbItems", true).Single()).ToList();
            // The player (tag 100) carries seven items.
            PanelTests.Send(stream, "player ", 100u, 0u, 0u, PanelTests.Name8("Tester"));
            // One packet with the location tag 100, then seven items with tags 1 to 7.
            PanelTests.Send(stream, "item2 ", new object[] { 100u }.Concat(Enumerable.Range(1, 7).SelectMany(i =>
                new object[] { (uint)i, 0u, 100u, 0u, PanelTests.Name8("item" + i + "\0items"), (ushort)0, (byte)0, 1u, (ushort)i })).ToArray());
            // Waits until every list holds all seven items, for at most 5 s.
            for (int i = 0; i < 100 && lists.Any(x => x.Items.Count < 7); i++, Thread.Sleep(50))
                Application.DoEvents();

            Exception thrown = null;
            // The ?? keeps only the first exception, so a later one does not hide the cause.
            ThreadExceptionEventHandler record = (s, e) => thrown = thrown ?? e.Exception;
            Application.ThreadException += record;
            int lowest = int.MaxValue;
            foreach (var list in lists)
                list.Resize += (s, e) => lowest = Math.Min(lowest, ((ListBox)s).ClientSize.Height - ((ListBox)s).ItemHeight);
            var theme = panels[0].themeManager.RequestSettingsPage<GameSettingsThemeWindow>(GameSettingsThemeWindow.ID);
            try
            {
                foreach (var size in new[] { RowDisplayHeights.Huge48, RowDisplayHeights.Massive64 })
                {
                    panels[0].settingsManager.RequestSettingsPage<GameSettingsInventoryItems>("inventoryitems").DisplaySize = size;
                    foreach (var list in lists)
                        list.SelectedIndex = 6;
                    foreach (var next in new[] { GameSettingsThemeWindow.Themes.Dark, GameSettingsThemeWindow.Themes.Light })
                    {
                        theme.Theme = next;
                        // Gives the relayout 20 × 20 ms of message pumping before the checks.
                        for (int i = 0; i < 20; i++, Thread.Sleep(20))
                            Application.DoEvents();
                        Assert.Null(thrown);
                        Assert.True(lowest >= 0, "a list under one row high");
                        // The row size's numeric value is compared with ItemHeight in pixels.
                        Assert.All(lists, x => Assert.Equal((0, 6, (int)size), (x.TopIndex, x.SelectedIndex, x.ItemHeight)));
                    }
                }
            }
            finally
            {
                // Removed in finally, so a failing assert does not leave the handler catching
                // exceptions for later tests.
                Application.ThreadException -= record;
            }
        }

        /// <summary>
        /// Each shown inventory panel's toolbar, the Inventory panel's shown from its tab: its items
        /// where a new layout puts them, the count box shown only with its host and at its place,
        /// and its text beside its arrows.
        /// </summary>
        private static void AssertToolbarsInPlace(DockPanel dockPanel)
        {
            // Brought to the front before each check, so its toolbar is laid out as a shown
            // panel's.
            dockPanel.Contents.OfType<GamePanelInventory>().Single(x => x.Text == "Inventory").Show();
            for (int i = 0; i < 20; i++, Thread.Sleep(20))
                Application.DoEvents();
            foreach (var panel in dockPanel.Contents.OfType<GamePanelInventoryBase>().Where(x => x.DockStateVisible))
            {
                var host = GameplayTweakTests.All(panel).OfType<ToolStrip>().SelectMany(x => x.Items.OfType<ToolStripControlHost>()).Single(x => x.Control is NumericUpDown);
                // A snapshot of every item's text, placement and bounds, prefixed with the panel,
                // so a failure names the panel.
                Func<string[]> placed = () => host.Owner.Items.Cast<ToolStripItem>().Select(x => $"{panel.Text} {x.Text} {x.Placement} {x.Bounds}").ToArray();
                var shown = placed();
                // A forced layout must change nothing. The current arrangement has to equal what a
                // fresh layout gives.
                host.Owner.PerformLayout();
                Assert.Equal(placed(), shown);
                // When overflow hides the host, its control must be hidden as well.
                Assert.Equal(host.Available, host.Control.Visible);
                if (host.Available)
                    Assert.Equal((ToolStripItemPlacement.Main, host.Bounds.Left), (host.Placement, host.Control.Left));
                // The count box's two child controls must not overlap.
                Assert.False(host.Control.Controls[0].Bounds.IntersectsWith(host.Control.Controls[1].Bounds), panel.Text);
            }
        }

        [Fact]
        public void Disconnecting_KeepsTheFaceImagesPanelsShow_TheNextConnectionReleasesThem()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var gameInstance = new GameInstance();
            Image face = null;

            gameInstance.Connection.Connect(IPAddress.Loopback.ToString(), port);
            using (var server = listener.AcceptTcpClient())
            {
                // image2: face 7, face set 0, then the PNG's length and bytes.
                byte[] png;
                using (var bitmap = new Bitmap(4, 4))
                using (var ms = new MemoryStream())
                {
                    bitmap.Save(ms, ImageFormat.Png);
                    png = ms.ToArray();
                }
                // Face 7 as four bytes, one byte for the face set, then the PNG's length as four
                // bytes and its bytes.
                var packet = Encoding.ASCII.GetBytes("image2 ").Concat(BigEndian(7)).Concat(new byte[] { 0 })
                    .Concat(BigEndian((uint)png.Length)).Concat(png).ToArray();
                // A two-byte big-endian length prefix, so the packet must stay under 65536 bytes.
                server.GetStream().Write(new[] { (byte)(packet.Length >> 8), (byte)packet.Length }, 0, 2);
                server.GetStream().Write(packet, 0, packet.Length);

                // As the panels take a face to show it.
                for (int i = 0; i < 100 && face == null; i++, Thread.Sleep(50))
                    face = gameInstance.FaceManager.GetFace(7, null, false);
                Assert.NotNull(face);

                gameInstance.Connection.Disconnect();
            }

            // Painting a destroyed image throws.
            Assert.Equal(4, face.Width);

            // The next connection disposes the kept image. A disposed GDI+ Image throws
            // ArgumentException on Width.
            gameInstance.Connection.Connect(IPAddress.Loopback.ToString(), port);
            Assert.Throws<ArgumentException>(() => face.Width);
            // The face cache is cleared too.
            Assert.Null(gameInstance.FaceManager.GetFace(7, null, false));
            // Accepts the pending connection, so the listener is not stopped with a client still
            // waiting.
            using (listener.AcceptTcpClient())
                gameInstance.Connection.Disconnect();
            listener.Stop();
        }

        /// <summary>
        /// BitConverter uses the machine's byte order. Reversing gives big-endian on little-endian
        /// machines such as x86 and x64.
        /// </summary>
        private static byte[] BigEndian(uint value) => BitConverter.GetBytes(value).Reverse().ToArray();
    }
}
