using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using RenmeFen.Utility.Logging;
using System;
using System.Collections.Generic;
using System.Text;
using ProtocolPlayerEventArgs = RenmeFen.ServerInterface.Protocol.MessageHandler.PlayerEventArgs;

namespace RenmeFen.ServerInterface.Network
{
	/// <summary>
	/// Parses each server to client packet and raises one event for it (on the connection's reader thread).
	/// Events (server command: event, args):
	///   version: Version (VersionEventArgs)             setup: Setup, once per option/value pair (SetupEventArgs)
	///   goodbye: Goodbye
	///   failure: Failure (FailureEventArgs)             query: Query (QueryEventArgs)
	///   player: Player (PlayerEventArgs)                stats: BeginStats, Stats per stat (StatEventArgs), EndStats
	///   drawextinfo, drawinfo: DrawExtInfo (DrawExtInfoEventArgs)
	///   accountplayers: AccountPlayer per character (AccountPlayerEventArgs)
	///   replyinfo: ReplyInfo (ReplyInfoEventArgs)       tick, smooth, anim: read, no event
	///   comc: ComC (ComCEventArgs)                      pickup: Pickup (PickupEventArgs)
	///   magicmap: MagicMap (MagicMapEventArgs)          image2: Image2 (Image2EventArgs)
	///   face2: Face2 (Face2EventArgs)                   sound2: Sound (SoundEventArgs)
	///   music: Music (MusicEventArgs)                   newmap: NewMap
	///   map2: Map2 (Map2EventArgs)                      item2: Item2 (Item2EventArgs)
	///   upditem: UpdItem (UpdItemEventArgs)             delitem: DelItem per tag (DelItemEventArgs)
	///   delinv: DelInv (DelInvEventArgs)
	///   addspell: AddSpell per spell (AddSpellEventArgs)     updspell: UpdSpell (UpdSpellEventArgs)
	///   delspell: DelSpell (DelSpellEventArgs)
	///   addquest: AddQuest per quest (AddQuestEventArgs)     updquest: UpdQuest (UpdQuestEventArgs)
	///   addknowledge: AddKnowledge per item (AddKnowledgeEventArgs)
	/// </summary>
	public class MessageHandler
	{
		private static readonly Logger Logger = new Logger("MessageHandler", Logger.Levels.Info);

		/// <summary>
		/// Float stats arrive as integers times this value: raw 125000 is 1.25.
		/// </summary>
		const float FloatMulti = 100000.0F;
		/// <summary>
		/// The map2 coordinates are 6-bit values from 0 to 63, so subtracting 15 gives -15 to 48; a
		/// raw 15 gives 0.
		/// </summary>
		const int Map2CoordOffset = 15;

		public class PlayerEventArgs : EventArgs
		{
			public uint tag { get; set; }
			public uint Weight { get; set; }
			public uint Face { get; set; }
			public string PlayerName { get; set; } = string.Empty;
		}

		public class VersionEventArgs : EventArgs
		{
			public int ClientToServerProtocolVersion { get; set; }
			public int ServerToClientProtocolVersion { get; set; }
			public string ClientVersionString { get; set; } = string.Empty;
		}

		public class SetupEventArgs : EventArgs
		{
			public string SetupCommand { get; set; }
			public string SetupValue { get; set; }
		}

		public class DrawExtInfoEventArgs : EventArgs
		{
			/// <summary>NDI colour and flags; the low byte is a NewDrawInfo.</summary>
			public int Color { get; set; }
			public MsgTypes MessageType { get; set; }
			public int SubType { get; set; }
			public string Message { get; set; }
		}

		public event EventHandler<VersionEventArgs> Version;
		public event EventHandler<SetupEventArgs> Setup;
		public event EventHandler Goodbye;
		public event EventHandler<FailureEventArgs> Failure;
		public event EventHandler<QueryEventArgs> Query;
		public event EventHandler<ProtocolPlayerEventArgs> Player;
		public event EventHandler BeginStats;
		public event EventHandler<StatEventArgs> Stats;
		public event EventHandler EndStats;
		public event EventHandler<DrawExtInfoEventArgs> DrawExtInfo;
		public event EventHandler<AccountPlayerEventArgs> AccountPlayer;
		public event EventHandler<ReplyInfoEventArgs> ReplyInfo;
		public event EventHandler<ComCEventArgs> ComC;
		public event EventHandler<PickupEventArgs> Pickup;
		public event EventHandler<MagicMapEventArgs> MagicMap;
		public event EventHandler<Image2EventArgs> Image2;
		public event EventHandler<Face2EventArgs> Face2;
		public event EventHandler<SoundEventArgs> Sound;
		public event EventHandler<MusicEventArgs> Music;
		public event EventHandler NewMap;
		public event EventHandler<Map2EventArgs> Map2;
		public event EventHandler<Item2EventArgs> Item2;
		public event EventHandler<UpdItemEventArgs> UpdItem;
		public event EventHandler<DelItemEventArgs> DelItem;
		public event EventHandler<DelInvEventArgs> DelInv;
		public event EventHandler<AddSpellEventArgs> AddSpell;
		public event EventHandler<UpdSpellEventArgs> UpdSpell;
		public event EventHandler<DelSpellEventArgs> DelSpell;
		public event EventHandler<AddQuestEventArgs> AddQuest;
		public event EventHandler<UpdQuestEventArgs> UpdQuest;
		public event EventHandler<AddKnowledgeEventArgs> AddKnowledge;

		private readonly Dictionary<string, Action<Reader>> _commands;

		/// <summary>
		/// spellmon level the server accepted; from 2 on addspell carries usage and requirements.
		/// </summary>
		private int _spellMon = 0;

		public MessageHandler(SocketConnection connection)
		{
			// Object initializers run in written order. The order of the reads in each parser is
			// therefore the order of the fields on the wire.
			_commands = new Dictionary<string, Action<Reader>>
			{
				{ "version", ParseVersion },
				{ "setup", ParseSetup },
				{ "goodbye", r => Goodbye?.Invoke(this, EventArgs.Empty) },
				{ "failure", ParseFailure },
				{ "query", ParseQuery },
				{ "player", ParsePlayer },
				{ "stats", ParseStats },
				{ "drawinfo", ParseDrawInfo },
				{ "drawextinfo", ParseDrawExtInfo },
				{ "accountplayers", ParseAccountPlayers },
				{ "replyinfo", ParseReplyInfo },
				{ "tick", r => { } },
				{ "comc", r => ComC?.Invoke(this, new ComCEventArgs { Packet = r.UInt16(), Time = r.UInt32() }) },
				{ "pickup", r => Pickup?.Invoke(this, new PickupEventArgs { Flags = r.UInt32() }) },
				{ "magicmap", ParseMagicMap },
				{ "image2", ParseImage2 },
				{ "face2", ParseFace2 },
				{ "smooth", r => { } },
				{ "anim", r => { } },
				{ "sound2", ParseSound },
				{ "music", r => Music?.Invoke(this, new MusicEventArgs { Song = r.Text() }) },
				{ "newmap", r => NewMap?.Invoke(this, EventArgs.Empty) },
				{ "map2", ParseMap2 },
				{ "item2", ParseItem2 },
				{ "upditem", ParseUpdItem },
				{ "delitem", ParseDelItem },
				{ "delinv", r => DelInv?.Invoke(this, new DelInvEventArgs { Tag = uint.Parse(r.Text()) }) },
				{ "addspell", ParseAddSpell },
				{ "updspell", ParseUpdSpell },
				{ "delspell", r => DelSpell?.Invoke(this, new DelSpellEventArgs { Tag = r.UInt32() }) },
				{ "addquest", ParseAddQuest },
				{ "updquest", r => UpdQuest?.Invoke(this, new UpdQuestEventArgs { Code = r.UInt32(), End = r.Byte(), Step = r.String16() }) },
				{ "addknowledge", ParseAddKnowledge },
			};
			connection.OnPacket += HandlePacket;
			connection.OnStatusChanged += (s, e) =>
			{
				// setup is sent again on each connection, so a level from an earlier connection
				// must not carry over to how addspell is read.
				if (e.Status == ConnectionStatuses.Disconnected)
					_spellMon = 0;
			};
		}

		private void HandlePacket(byte[] packet)
		{
			// The command is the text up to the first space. With no space the whole packet is the
			// command, and the reader starts at the end with nothing left to read.
			var space = Array.IndexOf(packet, (byte)' ');
			var command = Encoding.ASCII.GetString(packet, 0, space < 0 ? packet.Length : space);
			if (!_commands.TryGetValue(command, out var parse))
			{
				Logger.Debug("Unhandled server command {0} ({1} bytes)", command, packet.Length);
				return;
			}

			try
			{
				// An exception midway leaves the events already raised for that packet in place
				// and raises no more. For a short stats packet this means BeginStats without
				// EndStats.
				parse(new Reader(packet, space < 0 ? packet.Length : space + 1));
			}
			catch (Exception ex)
			{
				// A short or garbled packet, or a failing subscriber, must not end the reader thread.
				Logger.Error("Handling {0} ({1} bytes) failed: {2}", command, packet.Length, ex);
			}
		}

		#region Parsers
		private void ParseVersion(Reader r)
		{
			// Limited to 3 parts so that spaces inside the version string are kept. Missing parts
			// stay at their defaults.
			var parts = r.Text().Split(new[] { ' ' }, 3);
			var e = new VersionEventArgs { ClientToServerProtocolVersion = int.Parse(parts[0]) };
			if (parts.Length > 1)
				e.ServerToClientProtocolVersion = int.Parse(parts[1]);
			if (parts.Length > 2)
				e.ClientVersionString = parts[2].TrimEnd('\n', '\0');
			Version?.Invoke(this, e);
		}

		private void ParseSetup(Reader r)
		{
			// Words are taken in option/value pairs; an odd trailing word is dropped.
			var parts = r.Text().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i + 1 < parts.Length; i += 2)
			{
				// The level is recorded before Setup is raised, so addspell packets that follow
				// are already read with it. A value that is not a number leaves the level
				// unchanged.
				if (parts[i] == "spellmon" && int.TryParse(parts[i + 1], out var level))
					_spellMon = level;
				Setup?.Invoke(this, new SetupEventArgs { SetupCommand = parts[i], SetupValue = parts[i + 1] });
			}
		}

		private void ParseFailure(Reader r)
		{
			// Limited to 2 parts so that the failure text keeps its spaces.
			var parts = r.Text().Split(new[] { ' ' }, 2);
			Failure?.Invoke(this, new FailureEventArgs
			{
				ProtocolCommand = parts[0],
				FailureString = parts.Length > 1 ? parts[1] : string.Empty,
			});
		}

		private void ParseQuery(Reader r)
		{
			var parts = r.Text().Split(new[] { ' ' }, 2);
			Query?.Invoke(this, new QueryEventArgs
			{
				Flags = int.Parse(parts[0]),
				QueryText = parts.Length > 1 ? parts[1] : string.Empty,
			});
		}

		private void ParsePlayer(Reader r)
		{
			Player?.Invoke(this, new ProtocolPlayerEventArgs
			{
				tag = r.UInt32(),
				Weight = r.UInt32(),
				Face = r.UInt32(),
				PlayerName = r.String8(),
			});
		}

		private void ParseStats(Reader r)
		{
			BeginStats?.Invoke(this, EventArgs.Empty);
			// Each stat is an id byte followed by a value whose width depends on the id, so any
			// misread width shifts every later stat.
			while (!r.End)
			{
				int id = r.Byte();
				var e = new StatEventArgs { Stat = (CharacterStats)id };
				switch (e.Stat)
				{
					case CharacterStats.CS_STAT_RANGE:
					case CharacterStats.CS_STAT_TITLE:
					case CharacterStats.CS_STAT_GOD:
						e.ValueString = e.ValueAsString = r.String8();
						break;
					case CharacterStats.CS_STAT_SPEED:
					case CharacterStats.CS_STAT_WEAP_SP:
					case CharacterStats.CS_STAT_OVERLOAD:
						e.ValueInt32 = r.Int32();
						e.ValueFloat = e.ValueInt32 / FloatMulti;
						// The string shows the scaled value, so raw 125000 shows "1.25".
						e.ValueAsString = e.ValueFloat.ToString();
						break;
					case CharacterStats.CS_STAT_EXP:
					case CharacterStats.CS_STAT_WEIGHT_LIM:
					case CharacterStats.CS_STAT_SPELL_ATTUNE:
					case CharacterStats.CS_STAT_SPELL_REPEL:
					case CharacterStats.CS_STAT_SPELL_DENY:
					case CharacterStats.CS_STAT_CHARFLAGS:
						e.ValueInt32 = r.Int32();
						e.ValueFloat = e.ValueInt32;
						// Shown as unsigned, so raw 0xFFFFFFFF reads "4294967295" rather than
						// "-1".
						e.ValueAsString = ((uint)e.ValueInt32).ToString();
						break;
					case CharacterStats.CS_STAT_EXP64:
						e.ValueInt64 = r.Int64();
						e.ValueFloat = e.ValueInt64;
						e.ValueAsString = e.ValueInt64.ToString();
						break;
					default:
						// The 50 ids from SkillInfo carry a level byte and then a 64-bit value.
						if (id >= (int)CharacterStats.SkillInfo && id < (int)CharacterStats.SkillInfo + 50)
						{
							e.SkillLevel = r.Byte();
							e.ValueInt64 = r.Int64();
							e.ValueFloat = e.ValueInt64;
							e.ValueAsString = e.ValueInt64.ToString();
						}
						else if ((id >= 1 && id <= 58 && id != 27) || (id >= (int)CharacterStats.ResistStart && id <= (int)CharacterStats.ResistEnd))
						{
							e.ValueInt16 = r.Int16();
							e.ValueInt32 = e.ValueInt16;
							e.ValueFloat = e.ValueInt16;
							e.ValueAsString = e.ValueInt16.ToString();
						}
						else
						{
							// The size of an unknown stat is unknown, so the rest cannot be read.
							Logger.Warning("Unknown stat {0}; rest of stats packet dropped", id);
							r.Skip();
							// The loop ends because the reader is at its end. No Stats event is
							// raised for this id, but EndStats still is.
							continue;
						}
						break;
				}
				Stats?.Invoke(this, e);
			}
			EndStats?.Invoke(this, EventArgs.Empty);
		}

		private void ParseDrawInfo(Reader r)
		{
			var parts = r.Text().Split(new[] { ' ' }, 2);
			// drawinfo has no type fields, so SubType stays 0 and the message is treated as Misc.
			DrawExtInfo?.Invoke(this, new DrawExtInfoEventArgs
			{
				Color = int.Parse(parts[0]),
				MessageType = MsgTypes.Misc,
				Message = parts.Length > 1 ? parts[1] : string.Empty,
			});
		}

		private void ParseDrawExtInfo(Reader r)
		{
			// Limited to 4 parts so that the message keeps its spaces. Fewer than three leading
			// fields throws, and HandlePacket catches it.
			var parts = r.Text().Split(new[] { ' ' }, 4);
			DrawExtInfo?.Invoke(this, new DrawExtInfoEventArgs
			{
				Color = int.Parse(parts[0]),
				MessageType = (MsgTypes)int.Parse(parts[1]),
				SubType = int.Parse(parts[2]),
				Message = parts.Length > 3 ? parts[3] : string.Empty,
			});
		}

		private void ParseAccountPlayers(Reader r)
		{
			int count = r.Byte();
			// An empty account still raises one event with defaults, so subscribers learn that the
			// list is empty.
			if (count == 0)
				AccountPlayer?.Invoke(this, new AccountPlayerEventArgs());

			for (int i = 0; i < count; i++)
			{
				var e = new AccountPlayerEventArgs { PlayerNumber = i, PlayerCount = count };
				// Each field is a length byte and a type byte, and the length counts the type byte
				// too; a zero length ends the character.
				for (int len = r.Byte(); len != 0; len = r.Byte())
				{
					int type = r.Byte();
					switch (type)
					{
						case 1: e.PlayerName = r.String(len - 1); break;
						case 2: e.PlayerClass = r.String(len - 1); break;
						case 3: e.PlayerRace = r.String(len - 1); break;
						// The level is always read as 2 bytes, whatever the length byte says.
						case 4: e.PlayerLevel = r.UInt16(); break;
						default: r.Bytes(len - 1); break;
					}
				}
				AccountPlayer?.Invoke(this, e);
			}
		}

		private void ParseReplyInfo(Reader r)
		{
			// The info type is the first word; everything after it is passed on raw.
			var type = r.Word();
			ReplyInfo?.Invoke(this, new ReplyInfoEventArgs { InfoType = type, Data = r.Bytes(r.Remaining) });
		}

		private void ParseMagicMap(Reader r)
		{
			MagicMap?.Invoke(this, new MagicMapEventArgs
			{
				Width = int.Parse(r.Word()),
				Height = int.Parse(r.Word()),
				PlayerX = int.Parse(r.Word()),
				PlayerY = int.Parse(r.Word()),
				MapData = r.Bytes(r.Remaining),
			});
		}

		private void ParseImage2(Reader r)
		{
			var e = new Image2EventArgs { ImageFace = r.UInt32(), ImageFaceSet = r.Byte() };
			// The image data is preceded by its length as a 32-bit value.
			e.ImageData = r.Bytes((int)r.UInt32());
			Image2?.Invoke(this, e);
		}

		private void ParseFace2(Reader r)
		{
			Face2?.Invoke(this, new Face2EventArgs
			{
				Face = r.UInt16(),
				FaceSet = r.Byte(),
				Checksum = r.UInt32(),
				Name = r.Text().TrimEnd('\0'),
			});
		}

		private void ParseSound(Reader r)
		{
			Sound?.Invoke(this, new SoundEventArgs
			{
				X = (sbyte)r.Byte(),
				Y = (sbyte)r.Byte(),
				Direction = r.Byte(),
				Volume = r.Byte(),
				SoundType = r.Byte(),
				Action = r.String8(),
				Name = r.String8(),
			});
		}

		/// <summary>
		/// map2: per coordinate (x 6 bits, y 6 bits, 4 flag bits; flag 1 = scroll) a list of
		/// len/type bytes (3 bits length, 5 bits type) ended by 255.
		/// </summary>
		private void ParseMap2(Reader r)
		{
			var e = new Map2EventArgs();
			while (!r.End)
			{
				// Example: 0x3CF0 has x bits 15 and y bits 15, so it gives cell (0, 0) with flag
				// 0.
				int coord = r.UInt16();
				int x = ((coord >> 10) & 0x3f) - Map2CoordOffset;
				int y = ((coord >> 4) & 0x3f) - Map2CoordOffset;
				if ((coord & 0xf) == 1)
				{
					e.ScrollX = x;
					e.ScrollY = y;
					// A scroll entry has no list of len/type bytes after it.
					continue;
				}

				var cell = new Map2Cell { X = x, Y = y };
				e.Cells.Add(cell);
				for (int lenType = r.Byte(); lenType != 255; lenType = r.Byte())
				{
					int len = lenType >> 5, type = lenType & 0x1f;
					// A length of 7 is extended by the next byte, so 7 followed by 5 gives 12.
					if (len == 7)
						len += r.Byte();

					if (type == 0)
					{
						// A clear resets the whole cell, so layers sent after it in the same list
						// start fresh.
						cell.Clear = true;
						cell.Darkness = null;
						cell.Layers.Clear();
					}
					else if (type == 1 && len == 1)
						cell.Darkness = r.Byte();
					else if (type >= 0x10 && type <= 0x19 && len >= 2 && len <= 4)
					{
						int face = r.UInt16();
						// Bit 15 marks an animation, bits 13 and 14 give its type, and the low 13
						// bits give the face. For example, 0xA005 is animation type 1 with face 5.
						var layer = new Map2Layer { Layer = type - 0x10, IsAnimation = (face & 0x8000) != 0 };
						layer.Face = (uint)(layer.IsAnimation ? face & 0x1fff : face);
						layer.AnimationType = layer.IsAnimation ? (face >> 13) & 3 : 0;
						// With length 3 the one extra byte is the speed for an animation and the
						// smooth level otherwise.
						if (len == 4 || (len == 3 && layer.IsAnimation))
							layer.AnimationSpeed = r.Byte();
						if (len == 4 || (len == 3 && !layer.IsAnimation))
							layer.SmoothLevel = r.Byte();
						cell.Layers.Add(layer);
					}
					else
						r.Bytes(len);
				}
			}
			Map2?.Invoke(this, e);
		}

		private void ParseItem2(Reader r)
		{
			// One location leads the packet and is shared by every item in it.
			var e = new Item2EventArgs { Location = r.UInt32() };
			while (!r.End)
			{
				var item = new ItemData
				{
					Location = e.Location,
					Tag = r.UInt32(),
					Flags = (ItemFlags)r.UInt32(),
					Weight = r.Int32(),
					Face = r.UInt32(),
				};
				SetNames(item, r.String8());
				item.Animation = r.UInt16();
				item.AnimationSpeed = r.Byte();
				item.NumberOf = r.UInt32();
				item.ClientType = r.UInt16();
				e.Items.Add(item);
			}
			Item2?.Invoke(this, e);
		}

		private void ParseUpdItem(Reader r)
		{
			// Fields follow in a fixed order, each present only when its flag is set. Unset fields
			// stay at their defaults, so subscribers must check UpdateFlags.
			var flags = (UpdateItemTypes)r.Byte();
			var item = new ItemData { Tag = r.UInt32() };
			if (flags.HasFlag(UpdateItemTypes.Location))
				item.Location = r.UInt32();
			if (flags.HasFlag(UpdateItemTypes.Flags))
				item.Flags = (ItemFlags)r.UInt32();
			if (flags.HasFlag(UpdateItemTypes.Weight))
				item.Weight = r.Int32();
			if (flags.HasFlag(UpdateItemTypes.Face))
				item.Face = r.UInt32();
			if (flags.HasFlag(UpdateItemTypes.Name))
				SetNames(item, r.String8());
			if (flags.HasFlag(UpdateItemTypes.Animation))
				item.Animation = r.UInt16();
			if (flags.HasFlag(UpdateItemTypes.AnimationSpeed))
				item.AnimationSpeed = r.Byte();
			if (flags.HasFlag(UpdateItemTypes.NumberOf))
				item.NumberOf = r.UInt32();
			UpdItem?.Invoke(this, new UpdItemEventArgs { UpdateFlags = flags, Item = item });
		}

		/// <summary>
		/// Item names are "singular\0plural" under one length byte.
		/// </summary>
		private static void SetNames(ItemData item, string names)
		{
			// "sword\0swords" gives sword and swords; both "sword" and "sword\0" give sword for
			// each.
			var parts = names.Split('\0');
			item.Name = parts[0];
			item.NamePlural = parts.Length > 1 && parts[1] != string.Empty ? parts[1] : parts[0];
		}

		private void ParseDelItem(Reader r)
		{
			// One event is raised per 4-byte tag until the packet ends.
			while (!r.End)
				DelItem?.Invoke(this, new DelItemEventArgs { Tag = r.UInt32() });
		}

		private void ParseAddSpell(Reader r)
		{
			while (!r.End)
			{
				var e = new AddSpellEventArgs
				{
					Tag = r.UInt32(),
					Level = r.Int16(),
					CastingTime = r.Int16(),
					Mana = r.Int16(),
					Grace = r.Int16(),
					Damage = r.Int16(),
					Skill = r.Byte(),
					Path = r.UInt32(),
					Face = r.UInt32(),
					Name = r.String8(),
					Description = r.String16(),
				};
				// These two fields exist only from spellmon 2 on.
				if (_spellMon >= 2)
				{
					e.Usage = r.Byte();
					e.Requirements = r.String8();
				}
				AddSpell?.Invoke(this, e);
			}
		}

		private void ParseUpdSpell(Reader r)
		{
			// The optional fields follow in flag order: mana, then grace, then damage.
			var e = new UpdSpellEventArgs { UpdateFlags = (UpdateSpellTypes)r.Byte(), Tag = r.UInt32() };
			if (e.UpdateFlags.HasFlag(UpdateSpellTypes.Mana))
				e.Mana = r.Int16();
			if (e.UpdateFlags.HasFlag(UpdateSpellTypes.Grace))
				e.Grace = r.Int16();
			if (e.UpdateFlags.HasFlag(UpdateSpellTypes.Damage))
				e.Damage = r.Int16();
			UpdSpell?.Invoke(this, e);
		}

		private void ParseAddQuest(Reader r)
		{
			while (!r.End)
			{
				AddQuest?.Invoke(this, new AddQuestEventArgs
				{
					Code = r.UInt32(),
					Title = r.String16(),
					Face = r.UInt32(),
					Replay = r.Byte(),
					Parent = r.UInt32(),
					End = r.Byte(),
					Step = r.String16(),
				});
			}
		}

		private void ParseAddKnowledge(Reader r)
		{
			while (!r.End)
			{
				AddKnowledge?.Invoke(this, new AddKnowledgeEventArgs
				{
					Code = r.UInt32(),
					Type = r.String16(),
					Title = r.String16(),
					Face = r.UInt32(),
				});
			}
		}
		#endregion

		/// <summary>
		/// Reads big-endian binary values and strings from a packet; reading past the end throws.
		/// </summary>
		private class Reader
		{
			private readonly byte[] _data;
			private int _pos;

			public Reader(byte[] data, int pos)
			{
				_data = data;
				_pos = pos;
			}

			public bool End => _pos >= _data.Length;
			public int Remaining => _data.Length - _pos;

			/// <summary>
			/// Reading past the end throws IndexOutOfRangeException, which HandlePacket catches.
			/// </summary>
			public byte Byte() => _data[_pos++];
			/// <summary>
			/// Operands are evaluated left to right, so the first byte is the high one: 0x01 0x02
			/// gives 258.
			/// </summary>
			public ushort UInt16() => (ushort)((Byte() << 8) | Byte());
			public short Int16() => (short)UInt16();
			public uint UInt32() => ((uint)UInt16() << 16) | UInt16();
			public int Int32() => (int)UInt32();
			/// <summary>
			/// The sign comes from bit 63, so eight 0xFF bytes give -1.
			/// </summary>
			public long Int64() => (long)(((ulong)UInt32() << 32) | UInt32());

			public byte[] Bytes(int count)
			{
				var bytes = new byte[count];
				// If fewer than count bytes remain, the copy throws and the position does not
				// move.
				Buffer.BlockCopy(_data, _pos, bytes, 0, count);
				_pos += count;
				return bytes;
			}

			public string String(int count) => Encoding.UTF8.GetString(Bytes(count));
			public string String8() => String(Byte());
			public string String16() => String(UInt16());
			public string Text() => String(Remaining);
			public void Skip() => _pos = _data.Length;

			/// <summary>
			/// Text up to the next space or newline (or the end); that separator is skipped.
			/// </summary>
			public string Word()
			{
				int space = Array.FindIndex(_data, _pos, b => b == ' ' || b == '\n');
				// The word runs from the position to the separator, and String moves the position
				// onto the separator, which is then skipped.
				var word = String((space < 0 ? _data.Length : space) - _pos);
				if (space >= 0)
					_pos++;
				return word;
			}
		}
	}
}
