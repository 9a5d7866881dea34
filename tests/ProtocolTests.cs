/*
 * Checks packet parsing by running a SocketConnection and MessageHandler against a loopback
 * TcpListener that writes hand-built byte packets. Each test subscribes to handler events,
 * captures their arguments and sets a ManualResetEventSlim once the last expected event fires. The
 * assertions then run on the captured values after Serve returns.
 */
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
	/// <summary>
	/// Parser rules checked against a local fake server that writes raw bytes.
	/// </summary>
	public class ProtocolTests
	{
		private static byte[] Packet(string command, params byte[] data)
		{
			var body = Encoding.ASCII.GetBytes(command).Concat(data).ToArray();
			// Two-byte big-endian length prefix counting the command and data bytes; "setup
			// mapsize 25x25 loginmethod 2" is 33 bytes, giving prefix 0, 33.
			return new[] { (byte)(body.Length >> 8), (byte)body.Length }.Concat(body).ToArray();
		}

		/// <summary>
		/// Connects a SocketConnection/MessageHandler to a listener, lets the test subscribe,
		/// then writes each chunk separately (flushed) so packets arrive split or merged.
		/// </summary>
		private static void Serve(Action<MessageHandler> subscribe, ManualResetEventSlim done, params byte[][] chunks)
		{
			// Port 0 lets the system pick a free port, read back from LocalEndpoint when
			// connecting.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var connection = new SocketConnection();
			// Handlers are attached before Connect so no packet arriving right after the
			// connection opens goes unobserved.
			subscribe(new MessageHandler(connection));
			connection.Connect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
			using (var server = listener.AcceptTcpClient())
			{
				var stream = server.GetStream();
				foreach (var chunk in chunks)
				{
					stream.Write(chunk, 0, chunk.Length);
					stream.Flush();
					Thread.Sleep(20);
				}
				// Waiting while the accepted client is still open keeps the socket alive until the
				// events have fired; the five-second limit turns a lost packet into a failure
				// rather than a hang.
				Assert.True(done.Wait(5000));
			}
			connection.Disconnect();
			listener.Stop();
		}

		[Fact]
		public void PacketsSplitAcrossReadsOrMergedInOneReadArriveWhole()
		{
			var version = Packet("version 1023 1029 Crossfire Server\n");
			var setup = Packet("setup mapsize 25x25 loginmethod 2");
			// version is cut inside its length prefix and inside its body; setup follows in the same write.
			var chunks = new[] { version.Take(1).ToArray(), version.Skip(1).Take(10).ToArray(), version.Skip(11).Concat(setup).ToArray() };

			MessageHandler.VersionEventArgs got = null;
			var setups = new List<string>();
			var done = new ManualResetEventSlim();
			Serve(h =>
			{
				h.Version += (s, e) => got = e;
				// One setup packet is expected to raise one event per key/value pair, so done
				// waits for the second.
				h.Setup += (s, e) => { setups.Add($"{e.SetupCommand}={e.SetupValue}"); if (setups.Count == 2) done.Set(); };
			}, done, chunks);

			Assert.Equal(1023, got.ClientToServerProtocolVersion);
			Assert.Equal(1029, got.ServerToClientProtocolVersion);
			// The packet's trailing newline is expected to be absent from the parsed string.
			Assert.Equal("Crossfire Server", got.ClientVersionString);
			Assert.Equal(new[] { "mapsize=25x25", "loginmethod=2" }, setups);
		}

		[Fact]
		public void Map2AndItem2Decode()
		{
			// map2: scroll (14,16 => -1,+1), then cell (15+2, 15+3): darkness 200, layer 0 face 300 smooth 5,
			// layer 1 synchronized animation 7 speed 4; end marker 255.
			var map2 = Packet("map2 ",
				(14 << 10 | 16 << 4 | 1) >> 8, (14 << 10 | 16 << 4 | 1) & 0xff,
				(17 << 10 | 18 << 4) >> 8, (17 << 10 | 18 << 4) & 0xff,
				1 << 5 | 1, 200,
				3 << 5 | 0x10, 300 >> 8, 300 & 0xff, 5,
				3 << 5 | 0x11, 0x80 | 0x40, 7, 4,
				255);
			// item2 in location 10: tag 11, flags applied|cursed, weight 500, face 9, "arrow\0arrows", nrof 3, type 13.
			var name = Encoding.ASCII.GetBytes("arrow\0arrows");
			// Weight bytes 0,0,1,0xf4 read as 256 + 244 = 500; the name is preceded by its
			// one-byte length 12, and its NUL separates singular from plural.
			var item2 = Packet("item2 ", new byte[] { 0, 0, 0, 10, 0, 0, 0, 11, 0, 0, 0x08, 0x01, 0, 0, 1, 0xf4, 0, 0, 0, 9, (byte)name.Length }
				.Concat(name).Concat(new byte[] { 0, 0, 0, 0, 0, 0, 3, 0, 13 }).ToArray());

			Map2EventArgs map = null;
			Item2EventArgs items = null;
			var done = new ManualResetEventSlim();
			Serve(h =>
			{
				h.Map2 += (s, e) => map = e;
				// Only item2 sets done; map2 is written first, so its event is expected to have
				// been raised by then.
				h.Item2 += (s, e) => { items = e; done.Set(); };
			}, done, map2, item2);

			Assert.Equal(-1, map.ScrollX);
			Assert.Equal(1, map.ScrollY);
			var cell = Assert.Single(map.Cells);
			Assert.Equal(2, cell.X);
			Assert.Equal(3, cell.Y);
			Assert.Equal((byte)200, cell.Darkness);
			Assert.Equal(300u, cell.Layers[0].Face);
			Assert.Equal(5, cell.Layers[0].SmoothLevel);
			Assert.True(cell.Layers[1].IsAnimation);
			Assert.Equal(7u, cell.Layers[1].Face);
			Assert.Equal(2, cell.Layers[1].AnimationType);
			Assert.Equal(4, cell.Layers[1].AnimationSpeed);

			var item = Assert.Single(items.Items);
			Assert.Equal(10u, items.Location);
			Assert.Equal(11u, item.Tag);
			// Only the low four bits of the flags, 0x0801 in the packet, are compared.
			Assert.Equal(1u, (uint)item.Flags & 0xf);
			Assert.Equal("arrow", item.Name);
			Assert.Equal("arrows", item.NamePlural);
			Assert.Equal(500, item.Weight);
			Assert.Equal(3u, item.NumberOf);
			Assert.Equal((ushort)13, item.ClientType);
		}
	}
}
