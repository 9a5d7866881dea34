using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Data;
using RenmeFen.DockClient.GamePanels.MessagePanel;
using RenmeFen.DockClient.GamePanels.NotesPanel;
using RenmeFen.ServerInterface.Definitions.NewClient;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    /// <summary>
    /// Message panels in a window's dock panel, set up and laid out as FormMain does.
    /// </summary>
    public class MessagePanelTests
    {
        private static T ShowPanel<T>(DockPanel dock, GameInstance gameInstance, bool hidden) where T : GamePanelBase, new()
        {
            var panel = new T();
            // The order follows FormMain: set up, then the game, the settings and the dock panel.
            // Each panel gets its own temporary settings files.
            panel.SetupGamePanel();
            panel.gameInstance = gameInstance;
            panel.settingsManager = new SettingsManager(Path.GetTempFileName(), "Settings");
            panel.themeManager = new SettingsManager(Path.GetTempFileName(), "Theme");
            panel.DockPanel = dock;
            if (hidden)
            {
                panel.Hide();
                // A hidden panel is docked without being shown, so its boxes have no window yet.
                panel.DockTo(dock, DockStyle.Right);
            }
            else
                panel.Show(dock, DockState.DockRight);
            // Pending window messages are handled so that the layout is done before the caller
            // looks at the panel.
            Application.DoEvents();
            return panel;
        }

        [Fact]
        public void MessagesKeepTheirLineColourAndMarkupAfterShowAndLayoutReload()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var gameInstance = new GameInstance();
            using (var form = new Form() { Size = new System.Drawing.Size(700, 500) })
            using (var dock = new DockPanel() { Dock = DockStyle.Fill, Theme = new VS2015LightTheme(), DocumentStyle = DocumentStyle.DockingSdi })
            {
                form.Controls.Add(dock);
                form.Show();
                // Messages (Alt) starts hidden: the messages arrive before it is first shown.
                var panel = ShowPanel<GamePanelMessagesAlt>(dock, gameInstance, true);
                var messages = (RichTextBox)panel.Controls.Find("rtbMessages", true).Single();

                gameInstance.Connection.Connect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
                using (var server = listener.AcceptTcpClient())
                {
                    SendText(server.GetStream(), "drawextinfo 4 8 1 [b]Alice[/b] has entered the game.");
                    // The hidden box has no window, yet the message waits for the window's thread.
                    System.Threading.Thread.Sleep(500);
                    Assert.Equal(0, messages.TextLength);
                    // WaitFor handles window messages, which lets the queued message reach the
                    // box.
                    WaitFor(() => messages.TextLength > 0);
                    // A client message between the two server messages must keep its place in the
                    // order.
                    gameInstance.MessageManager.AddClientMessage("hi (you).", MsgSubTypeClient.Notice);
                    SendText(server.GetStream(), "drawextinfo 3 15 1 Bob says: [i]hello[/i].");
                    WaitFor(() => messages.Text.EndsWith("hello."));
                }
                gameInstance.Connection.Disconnect();

                // The first Show creates the box's window, and the text must come through that
                // intact.
                panel.Show();
                Application.DoEvents();
                AssertMessages(messages);

                // A layout reload takes every panel off the dock panel and lays it out again.
                panel.DockHandler.DockPanel = null;
                panel.Show(dock, DockState.DockLeft);
                Application.DoEvents();
                AssertMessages(messages);
            }
            listener.Stop();
        }

        [Fact]
        public void NotesKeepTheirTextWhenTheBoxGetsANewWindowAtEachLayoutReload()
        {
            using (var form = new Form() { Size = new System.Drawing.Size(700, 500) })
            using (var dock = new DockPanel() { Dock = DockStyle.Fill, Theme = new VS2015LightTheme(), DocumentStyle = DocumentStyle.DockingSdi })
            {
                form.Controls.Add(dock);
                form.Show();
                var panel = ShowPanel<GamePanelNotes>(dock, new GameInstance(), false);
                var notes = (RichTextBox)panel.Controls.Find("rtbNotes", true).Single();
                notes.Text = "one\ntwo";
                // Two reloads check that the text survives more than one new window.
                for (int i = 0; i < 2; i++)
                {
                    panel.DockHandler.DockPanel = null;
                    panel.Show(dock, DockState.DockLeft);
                    Application.DoEvents();
                }
                Assert.Equal("one\ntwo", notes.Text);
            }
        }

        private static void AssertMessages(RichTextBox messages)
        {
            Assert.Equal("Alice has entered the game.\nhi (you).\nBob says: hello.", messages.Text);
            // Orange and red in the colour table, bold and italic kept.
            Assert.Contains(@"\red255\green165\blue0;", messages.Rtf);
            Assert.Contains(@"\red255\green0\blue0;", messages.Rtf);
            // "\b0" ends the bold run, so only the name is bold.
            Assert.Contains(@"\b Alice\b0", messages.Rtf);
            Assert.Contains(@"\i hello\i0", messages.Rtf);
        }

        [Fact]
        public void TabCompletesTheTypedCommandInTheDefaultMode()
        {
            // The commands are loaded into the static GameData before RebuildAutoCompleteCommands
            // reads them.
            GameDataLoader.LoadGameDataFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameData", "Commands"), "*.*");
            var gameInstance = new GameInstance();
            gameInstance.AutoCompleteManager.RebuildAutoCompleteCommands();
            using (var form = new Form() { Size = new System.Drawing.Size(700, 500) })
            using (var dock = new DockPanel() { Dock = DockStyle.Fill, Theme = new VS2015LightTheme(), DocumentStyle = DocumentStyle.DockingSdi })
            {
                form.Controls.Add(dock);
                form.Show();
                var panel = ShowPanel<GamePanelMessages>(dock, gameInstance, false);
                var command = (TextBox)panel.Controls.Find("tbCommand", true).Single();
                // The focus is set here so that the Focused check shows Tab did not move on to the
                // next control.
                command.Focus();

                // "wh" matches whereabouts and who: Tab goes through them in turn.
                command.Text = "wh";
                // After the last match, Tab wraps round to the first one again.
                foreach (var expected in new[] { "whereabouts", "who", "whereabouts" })
                {
                    PressKey(command, Keys.Tab);
                    Assert.Equal(expected, command.Text);
                    Assert.True(command.Focused);
                }
            }
        }

        /// <summary>
        /// A key press as the message loop passes it on: first the pre-processing (command keys,
        /// dialog keys such as Tab), then, when that leaves it, the control's window procedure.
        /// </summary>
        private static void PressKey(Control control, Keys key)
        {
            var msg = Message.Create(control.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)key, IntPtr.Zero);
            // WndProc is protected and is reached through reflection. It is called only when
            // pre-processing did not handle the key.
            if (control.PreProcessControlMessage(ref msg) != PreProcessControlState.MessageProcessed)
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { msg });
        }

        /// <summary>
        /// Window messages are handled between the polls so that updates waiting for the window's
        /// thread can run. The wait gives up after about 5 s.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// One length-prefixed packet of text, as the server sends it.
        /// </summary>
        private static void SendText(NetworkStream stream, string packet)
        {
            var data = Encoding.UTF8.GetBytes(packet);
            // The prefix is a two-byte big-endian length followed by the UTF-8 bytes. For example,
            // 300 bytes give the prefix 0x01 0x2C.
            stream.Write(new[] { (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToArray(), 0, data.Length + 2);
        }
    }
}
