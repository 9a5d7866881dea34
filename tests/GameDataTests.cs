using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanelDataBuilder;
using RenmeFen.DockClient.Core.QuickKeys;
using RenmeFen.DockClient.Data;
using RenmeFen.DockClient.GamePanels.NotesPanel;
using RenmeFen.ServerInterface.Network;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share windows and the program's static state (game data, quick keys, data folder):
// one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenmeFen.DockClient.Tests
{
	/// <summary>
	/// Game data, default keybinds and user commands. A loopback listener stands in for the server.
	/// </summary>
	public class GameDataTests
	{
		/// <summary>
		/// GameData is expected to be copied next to the test assembly.
		/// </summary>
		private static readonly string GameDataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameData");

		[Fact]
		public void KeyPressSendsDefaultBindingAndRepeatWaitsForComc()
		{
			// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var game = new GameInstance();
			game.KeybindManager.LoadDefaultBindings(Path.Combine(GameDataFolder, "Keybinds.xml"));
			// The listener queues the connection, so it can be accepted after Connect.
			game.Connection.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			using (var server = listener.AcceptTcpClient())
			{
				var stream = server.GetStream();
				// A packet that never arrives makes Read throw after 5 s instead of hanging the
				// test.
				stream.ReadTimeout = 5000;
				Assert.True(WaitFor(() => game.Connection.ConnectionStatus == ConnectionStatuses.Connected));

				Assert.True(game.HandleKeyPress(Keys.K));
				Assert.True(game.HandleKeyPress(Keys.K));	// dropped: the first "north" is not completed
				// Shift+K sends "north f".
				Assert.True(game.HandleKeyPress(Keys.K | Keys.Shift));
				// Releasing Ctrl sends run_stop.
				Assert.True(game.HandleModifierUp(Keys.ControlKey));
				// A key with no binding returns false.
				Assert.False(game.HandleKeyPress(Keys.F24));

				// The id of the first command is what the comc below must carry to complete it.
				Assert.Equal("north", ReadNcom(stream, out var id));
				Assert.Equal("north f", ReadNcom(stream, out _));
				Assert.Equal("run_stop", ReadNcom(stream, out _));

				Assert.True(game.UserCommandManager.WaitingForCommand(id));
				// The packet is 11 bytes. Bytes 5 and 6 carry the id, high byte first, in the same
				// layout that ReadNcom parses.
				var comc = Encoding.ASCII.GetBytes("comc __....");
				comc[5] = (byte)(id >> 8);
				comc[6] = (byte)id;
				// The two-byte length prefix has a high byte of 0, which holds while the packet is
				// under 256 bytes.
				stream.Write(new byte[] { 0, (byte)comc.Length }, 0, 2);
				stream.Write(comc, 0, comc.Length);
				Assert.True(WaitFor(() => !game.UserCommandManager.WaitingForCommand(id)));
			}
			game.Connection.Disconnect();
			listener.Stop();
		}

		[Fact]
		public void NoteCommandsAddToTheNotesPanelWithoutBeingSent()
		{
			var game = new GameInstance();
			var sent = new List<string>();
			game.UserCommandManager.OnUserCommand += (s, e) => sent.Add(e.Command);
			var settings = new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".settings"), "Settings");
			using (var panel = new GamePanelNotes() { gameInstance = game, settingsManager = settings })
			{
				// The return value 0 means nothing went to the server. Both notes arrive, in
				// order, one per line.
				Assert.Equal(0, game.UserCommandManager.SendUserCommand("note hello world; note again"));
				// Any "\r" is removed so that the check does not depend on the box's line endings.
				Assert.Equal("hello world\nagain", panel.Controls.Find("rtbNotes", true).Single().Text.Replace("\r", ""));
				Assert.Empty(sent);
			}
		}

		[Fact]
		public void QuickKeyClickSendsItsCommand()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var game = new GameInstance();
			// as FormMain: a quick key button on a tool strip, then the game and the player's settings
			using (var strip = new ToolStrip())
			{
				// A unique name keeps this key's settings apart from any other quick key.
				var button = QuickKey.CreateQuickKey("t" + Guid.NewGuid().ToString("N"));
				strip.Items.Add(button);
				// These fields are static and must be set before GetSettings and the click.
				QuickKey.gameInstance = game;
				QuickKey.playerSettingsManager = new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".settings"), "Player Settings");
				QuickKey.GetSettings(QuickKey.GetQuickKeyID(button)).QuickKeyCommand = "west";
				game.Connection.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
				using (var server = listener.AcceptTcpClient())
				{
					var stream = server.GetStream();
					stream.ReadTimeout = 5000;
					Assert.True(WaitFor(() => game.Connection.ConnectionStatus == ConnectionStatuses.Connected));

					button.PerformClick();
					Assert.Equal("west", ReadNcom(stream, out _));
				}
			}
			game.Connection.Disconnect();
			listener.Stop();
		}

		[Fact]
		public void ShippedGameDataBuildsMenus()
		{
			Assert.True(GameDataLoader.LoadGameDataFile(Path.Combine(GameDataFolder, "GameData.xml")));
			GameDataLoader.LoadGameDataFolder(Path.Combine(GameDataFolder, "Commands"), "*.*");
			GameDataLoader.LoadGameDataFolder(Path.Combine(GameDataFolder, "GamePanels"), "*.*");

			using (var menu = new GamePanelDataMenuStripMenuBuilder().BuildData("MainWindowMenu"))
			{
				var items = ((ToolStripMenuItem)menu.Items["Game"]).DropDownItems.OfType<ToolStripMenuItem>().ToList();
				// A GroupRef and a CommandRef, both resolved against the loaded data
				Assert.Contains(items, x => x.Name == "Information" && x.DropDownItems.OfType<ToolStripItem>().Any(y => (y.Tag as GameCommand)?.CommandString == "who"));
				Assert.Contains(items, x => (x.Tag as GameCommand)?.CommandString == "peaceful");
			}
			using (var menu = new GamePanelDataMenuBuilder().BuildData("GamePanelGround_Commands"))
				Assert.Equal(new[] { "take", "apply", "search" }, menu.Items.OfType<ToolStripItem>().Select(x => ((GameCommand)x.Tag).CommandString));
			// An unknown menu name gives null.
			Assert.Null(new GamePanelDataMenuBuilder().BuildData("NoSuchMenu"));
		}

		/// <summary>
		/// The condition is polled up to 100 times, 50 ms apart, which is about 5 s. The result of
		/// a final check is returned.
		/// </summary>
		private static bool WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++)
				Thread.Sleep(50);
			return condition();
		}

		/// <summary>
		/// Reads one packet, which must be "ncom &lt;id&gt;&lt;repeat&gt;&lt;command&gt;".
		/// </summary>
		private static string ReadNcom(NetworkStream stream, out ushort id)
		{
			var packet = Read(stream, 2);
			// The length is big-endian: the bytes 0x00 0x0F mean 15.
			packet = Read(stream, (packet[0] << 8) | packet[1]);
			Assert.Equal("ncom ", Encoding.ASCII.GetString(packet, 0, 5));
			id = (ushort)((packet[5] << 8) | packet[6]);
			// The command starts at byte 11: 5 for "ncom ", 2 for the id and 4 for the repeat.
			return Encoding.UTF8.GetString(packet, 11, packet.Length - 11);
		}

		private static byte[] Read(NetworkStream stream, int count)
		{
			var data = new byte[count];
			// Read may return fewer bytes than asked for, so the loop continues until count bytes
			// are in.
			for (int read = 0; read < count; )
				read += stream.Read(data, read, count - read);
			return data;
		}
	}
}
