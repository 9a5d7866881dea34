using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.GamePanels.InventoryPanel;
using RenmeFen.DockClient.GamePanels.MessagePanel;
using RenmeFen.DockClient.GamePanels.QuestPanel;
using RenmeFen.DockClient.GamePanels.ResistancePanel;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers.ItemManagement;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    /// <summary>
    /// Single-panel tests. The panels are not docked unless the test needs a layout.
    /// </summary>
    public class PanelTests
    {
        [Fact]
        public void MessagesPanel_HidesAMessageTypeItsFilterTurnsOff()
        {
            var gameInstance = new GameInstance();
            var settings = new SettingsManager(Path.GetTempFileName(), "Settings");
            using (var panel = new GamePanelMessages() { gameInstance = gameInstance, settingsManager = settings })
            {
                // The same page object the panel reads, so changing a filter takes effect on the
                // next message.
                var filter = settings.RequestSettingsPage<GameSettingsMessageFilter>("messagefilter");
                var messages = panel.Controls.Find("rtbMessages", true).Single();

                // The filter is switched between the two messages. This checks that it applies
                // when a message arrives, not when the panel redraws.
                filter.MessageTypeClient = GameSettingsMessageFilterBase.FilterType.Hide;
                gameInstance.MessageManager.AddClientMessage("hidden line", MsgSubTypeClient.Notice);
                filter.MessageTypeClient = GameSettingsMessageFilterBase.FilterType.Show;
                gameInstance.MessageManager.AddClientMessage("shown line", MsgSubTypeClient.Notice);

                Assert.DoesNotContain("hidden line", messages.Text);
                Assert.Contains("shown line", messages.Text);
            }
        }

        [Fact]
        public void InventoryPanel_ApplyFromTheItemsMenuSendsApplyWithItsTag()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var gameInstance = new GameInstance();
            using (var panel = new GamePanelInventory() { gameInstance = gameInstance })
            {
                var items = (ListBox)panel.Controls.Find("lbItems", true).Single();
                gameInstance.Connection.Connect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
                using (var server = listener.AcceptTcpClient())
                {
                    var stream = server.GetStream();
                    // The player (tag 100) carries a sword (tag 4242) and a shield (tag 4243).
                    Send(stream, "player ", 100u, 0u, 0u, Name8("Tester"));
                    Send(stream, "item2 ", 100u, 4242u, 0u, 1000u, 0u, Name8("sword\0swords"), (ushort)0, (byte)0, 1u, (ushort)100);
                    Send(stream, "item2 ", 100u, 4243u, 0u, 1000u, 0u, Name8("shield\0shields"), (ushort)0, (byte)0, 1u, (ushort)100);

                    // Waits for both items, at most 100 × 50 ms = 5 s.
                    for (int i = 0; i < 100 && items.Items.Count < 2; i++)
                        Thread.Sleep(50);
                    items.SelectedItem = items.Items.Cast<Item>().Single(x => x.Tag == 4242);
                    items.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(x => x.Text == "Apply").PerformClick();
                    Assert.Contains("apply 4242", ReadPackets(stream, "apply "));

                    // Find filters by its text only while it is open.
                    var strips = GameplayTweakTests.All(panel).OfType<ToolStrip>().SelectMany(x => x.Items.Cast<ToolStripItem>()).ToList();
                    var find = (ToolStripButton)strips.Single(x => x.Text == "Find");
                    // Find toggles. When open it filters by the box's text, when closed it shows
                    // all items, and opening it again applies the kept text again.
                    find.PerformClick();
                    strips.OfType<ToolStripComboBox>().Single().Text = "sw";
                    Assert.Single(items.Items);
                    find.PerformClick();
                    Assert.Equal(2, items.Items.Count);
                    find.PerformClick();
                    Assert.Single(items.Items);
                }
                gameInstance.Connection.Disconnect();
            }
            listener.Stop();
        }

        [Fact]
        public void ResistancesPanel_ViewChosenByTheUserIsKeptInASavedLayout()
        {
            var file = Path.GetTempFileName();
            using (var dock = new DockPanel() { Theme = new VS2015LightTheme() })
            using (var panel = new GamePanelResistances())
            {
                panel.Show(dock, DockState.DockLeft);
                var views = (ToolStripDropDownItem)((ToolStrip)panel.Controls.Find("tsView", true).Single()).Items["tssbView"];
                views.DropDownItems.OfType<ToolStripItem>().Single(x => x.Text == "List").PerformClick();
                // Saved by the first dock and loaded by a second one, so the view can only come
                // from the saved XML.
                dock.SaveAsXml(file);
            }
            using (var dock = new DockPanel() { Theme = new VS2015LightTheme() })
            using (var panel = new GamePanelResistances())
            {
                // as FormMain's DeserializeContent: the panel named before ':' gets the rest
                dock.LoadFromXml(file, persist => { panel.SetPersistString(persist.Substring(persist.IndexOf(':') + 1)); return panel; });
                Assert.Equal(View.List, ((ListView)panel.Controls.Find("lvResistances", true).Single()).View);
            }
        }

        [Fact]
        public void ResistancesPanel_ListsNegativeResistancesAndNotZeroOnes()
        {
            var gameInstance = new GameInstance();
            using (var panel = new GamePanelResistances() { gameInstance = gameInstance, settingsManager = new SettingsManager(Path.GetTempFileName(), "Settings") })
            {
                var list = (ListView)panel.Controls.Find("lvResistances", true).Single();
                Talk(gameInstance, stream =>
                {
                    // resistance 100 at -30, 101 at 0
                    Send(stream, "stats ", (byte)100, unchecked((ushort)-30), (byte)101, (ushort)0);
                    for (int i = 0; i < 100 && list.Items.Count == 0; i++)
                        Thread.Sleep(50);
                    // Only the non-zero resistance may be listed.
                    Assert.Single(list.Items);
                });
            }
        }

        [Fact]
        public void QuestsPanel_AChildSentBeforeItsParentIsListedOnceForTheNextCharacter()
        {
            var gameInstance = new GameInstance();
            using (var panel = new GamePanelQuests() { gameInstance = gameInstance, settingsManager = new SettingsManager(Path.GetTempFileName(), "Settings") })
            {
                var tree = (TreeView)panel.Controls.Find("tvQuests", true).Single();
                Talk(gameInstance, stream =>
                {
                    // quest 2 waits for its parent 1, which the first character never gets
                    Send(stream, "player ", 100u, 0u, 0u, Name8("Tester"));
                    // Sent while the first character plays. The second character's addquest then
                    // carries parent 1 together with child 2.
                    Send(stream, "addquest ", 2u, Name16("child"), 0u, (byte)0, 1u, (byte)0, Name16("step"));
                    Send(stream, "player ", 200u, 0u, 0u, Name8("Other"));
                    Send(stream, "addquest ", 1u, Name16("parent"), 0u, (byte)0, 0u, (byte)0, Name16("step"),
                        2u, Name16("child"), 0u, (byte)0, 1u, (byte)0, Name16("step"));
                    // Quest 3 comes last, so once it is listed the packets before it have been
                    // handled.
                    Send(stream, "addquest ", 3u, Name16("last"), 0u, (byte)0, 0u, (byte)0, Name16("step"));
                    for (int i = 0; i < 100 && tree.Nodes.Find("3", false).Length == 0; i++)
                        Thread.Sleep(50);
                    // The parent must hold child 2 only once. The earlier, waiting copy must not
                    // add a duplicate.
                    Assert.Single(tree.Nodes.Find("1", false).Single().Nodes);
                });
            }
        }

        /// <summary>
        /// Connects the game to a loopback listener and hands the server's side of it to talk.
        /// </summary>
        private static void Talk(GameInstance gameInstance, Action<NetworkStream> talk)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Connect comes before AcceptTcpClient. The finally disconnects and stops the listener
            // even when an assert in talk throws.
            gameInstance.Connection.Connect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
            try
            {
                using (var server = listener.AcceptTcpClient())
                    talk(server.GetStream());
            }
            finally
            {
                gameInstance.Connection.Disconnect();
                listener.Stop();
            }
        }

        /// <summary>
        /// A two-byte big-endian length counted in UTF-8 bytes, not characters. For example,
        /// "child" becomes 00 05 followed by its 5 bytes. Lengths above 65535 lose their high bits.
        /// </summary>
        private static byte[] Name16(string name)
        {
            var bytes = Encoding.UTF8.GetBytes(name);
            return new[] { (byte)(bytes.Length >> 8), (byte)bytes.Length }.Concat(bytes).ToArray();
        }

        /// <summary>
        /// A one-byte length in UTF-8 bytes, so names over 255 bytes wrap. For example,
        /// "sack\0sacks" is 10 bytes, prefixed 0x0A.
        /// </summary>
        internal static byte[] Name8(string name)
        {
            var bytes = Encoding.UTF8.GetBytes(name);
            return new[] { (byte)bytes.Length }.Concat(bytes).ToArray();
        }

        /// <summary>
        /// Sends one length-prefixed packet: the command, then each value big-endian.
        /// </summary>
        internal static void Send(NetworkStream stream, string command, params object[] values)
        {
            // The command text, including its trailing space, is sent as is.
            var data = new List<byte>(Encoding.ASCII.GetBytes(command));
            foreach (var v in values)
            {
                switch (v)
                {
                    // Only uint, ushort, byte and byte[] are written. Any other value, an int
                    // literal included, adds nothing, so callers cast, as in 100u.
                    case uint u: data.AddRange(BitConverter.GetBytes(u).Reverse()); break;
                    case ushort s: data.AddRange(BitConverter.GetBytes(s).Reverse()); break;
                    case byte b: data.Add(b); break;
                    case byte[] bytes: data.AddRange(bytes); break;
                }
            }
            // The length prefix counts the command and values but not the prefix itself. Over
            // 65535 it wraps.
            stream.Write(new[] { (byte)(data.Count >> 8), (byte)data.Count }, 0, 2);
            stream.Write(data.ToArray(), 0, data.Count);
        }

        /// <summary>
        /// Reads the client's packets until one starts with the prefix (or 5 s pass); returns them
        /// all, a line each.
        /// </summary>
        internal static string ReadPackets(NetworkStream stream, string prefix)
        {
            // A read that waits longer than 5 s throws IOException instead of hanging the test.
            stream.ReadTimeout = 5000;
            var packets = new StringBuilder();
            while (true)
            {
                var length = ReadExactly(stream, 2);
                // The prefix is big-endian. For example, bytes 0x01 0x02 give a length of 258.
                var packet = Encoding.ASCII.GetString(ReadExactly(stream, length[0] << 8 | length[1]));
                packets.AppendLine(packet);
                // The matching packet is included in the returned text. Packets after it stay
                // unread on the stream.
                if (packet.StartsWith(prefix))
                    return packets.ToString();
            }
        }

        /// <summary>
        /// Read may return fewer bytes than asked, so it loops. A return of 0 means the peer closed
        /// the connection.
        /// </summary>
        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }
    }
}
