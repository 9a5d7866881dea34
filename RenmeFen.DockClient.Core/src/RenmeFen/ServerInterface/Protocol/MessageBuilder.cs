using RenmeFen.ServerInterface.Network;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RenmeFen.ServerInterface.Protocol
{
	/// <summary>
	/// Builds client to server commands and sends them; each Send returns false when not connected.
	/// </summary>
	public class MessageBuilder
	{
		private readonly SocketConnection _connection;
		private readonly object _lock = new object();
		private ushort _commandID = 0;

		public MessageBuilder(SocketConnection connection)
		{
			_connection = connection;
		}

		public bool SendProtocolVersion(int clientToServer, int serverToClient, string clientName) =>
			SendText($"version {clientToServer} {serverToClient} {clientName}");

		public bool SendProtocolSetup(string name, string value) => SendText($"setup {name} {value}");
		public bool SendProtocolSetup(string name, int value) => SendProtocolSetup(name, value.ToString());
		public bool SendProtocolSetup(string name, bool value) => SendProtocolSetup(name, value ? "1" : "0");

		public bool SendProtocolRequestInfo(string infoType) => SendText($"requestinfo {infoType}");
		public bool SendProtocolAddMe() => SendText("addme");
		public bool SendProtocolAskFace(int face) => SendText($"askface {face}");
		public bool SendProtocolReply(string reply) => SendText($"reply {reply}");
		public bool SendProtocolExamine(int tag) => SendText($"examine {tag}");
		public bool SendProtocolApply(int tag) => SendText($"apply {tag}");

		/// <summary>
		/// Moves nrof (0 = all) of item tag into container/player "to"; 0 as to or tag is the ground.
		/// </summary>
		public bool SendProtocolMove(int to, int tag, int nrof) => SendText($"move {to} {tag} {nrof}");

		public bool SendProtocolLock(bool locked, uint tag)
		{
			return Send("lock", w =>
			{
				w.Write((byte)(locked ? 1 : 0));
				WriteUInt32(w, tag);
			});
		}

		public bool SendProtocolMark(uint tag) => Send("mark", w => WriteUInt32(w, tag));

		/// <summary>
		/// Sends ncom and returns its command id (never 0), which the server echoes in comc.
		/// </summary>
		public ushort SendProtocolNewCommand(string command, int repeat)
		{
			ushort id;
			lock (_lock)
			{
				// Pre-increment wraps from 65535 to 0, and 0 is skipped, so ids run 1 to 65535 and
				// then start again at 1. The lock keeps ids unique when several threads send.
				if (++_commandID == 0)
					_commandID = 1;
				id = _commandID;
			}
			// The result of Send is not checked, so the id is returned even when nothing went out.
			Send("ncom", w =>
			{
				// The id is written high byte first: 0x1234 is sent as 0x12 then 0x34.
				w.Write((byte)(id >> 8));
				w.Write((byte)id);
				WriteUInt32(w, (uint)repeat);
				// The command text has no length or terminator and runs to the end of the packet,
				// so it must stay the last field.
				w.Write(Encoding.UTF8.GetBytes(command));
			});
			return id;
		}

		public bool SendProtocolAccountLogin(string account, string password) =>
			Send("accountlogin", w => { WriteString8(w, account); WriteString8(w, password); });

		public bool SendProtocolAccountNew(string account, string password) =>
			Send("accountnew", w => { WriteString8(w, account); WriteString8(w, password); });

		public bool SendProtocolAccountPlay(string character) => SendText($"accountplay {character}");

		/// <summary>
		/// createplayer; loginmethod 2 adds options such as "race dwarf_player", "class barbarian_class",
		/// "Str 18", "starting_map ...", "choice ..." (each sent length prefixed and null terminated).
		/// </summary>
		public bool SendProtocolCreatePlayer(string name, string password, IEnumerable<string> options = null)
		{
			return Send("createplayer", w =>
			{
				WriteString8(w, name);
				WriteString8(w, password);
				// With null options only the name and password are sent.
				foreach (var option in options ?? new string[0])
				{
					var bytes = Encoding.UTF8.GetBytes(option);
					// The length byte counts the trailing zero: "Str 18" is 6 bytes and is sent as
					// 7, then the 6 bytes, then 0.
					w.Write((byte)(bytes.Length + 1));
					w.Write(bytes);
					w.Write((byte)0);
				}
			});
		}

		private bool SendText(string text) => _connection.Send(Encoding.UTF8.GetBytes(text));

		private bool Send(string command, Action<BinaryWriter> writeData)
		{
			using (var ms = new MemoryStream())
			using (var w = new BinaryWriter(ms))
			{
				// A single space separates the command name from the binary data that follows.
				w.Write(Encoding.ASCII.GetBytes(command + " "));
				writeData(w);
				w.Flush();
				return _connection.Send(ms.ToArray());
			}
		}

		/// <summary>
		/// Always big-endian whatever the platform, unlike BinaryWriter.Write(uint). For example, 1
		/// is sent as 00 00 00 01.
		/// </summary>
		private static void WriteUInt32(BinaryWriter w, uint value)
		{
			w.Write((byte)(value >> 24));
			w.Write((byte)(value >> 16));
			w.Write((byte)(value >> 8));
			w.Write((byte)value);
		}

		/// <summary>
		/// One length byte and no terminator, unlike the createplayer options.
		/// </summary>
		private static void WriteString8(BinaryWriter w, string value)
		{
			var bytes = Encoding.UTF8.GetBytes(value);
			w.Write((byte)bytes.Length);
			w.Write(bytes);
		}
	}
}
