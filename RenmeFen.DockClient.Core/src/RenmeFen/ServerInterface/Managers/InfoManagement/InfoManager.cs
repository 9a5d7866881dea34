using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RenmeFen.ServerInterface.Managers.InfoManagement
{
	/// <summary>
	/// Sends requestinfo and keeps what each replyinfo brings; InfoAvailable names the info that
	/// just arrived. All of it belongs to the server, so it is dropped on disconnect.
	/// </summary>
	public class InfoManager : DataManager
	{
		public InfoManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.ReplyInfo += Handler_ReplyInfo;
		}

		public event EventHandler<InfoAvailableEventArgs> InfoAvailable;

		/// <summary>Skill names and faces by stats id (140 and up).</summary>
		public Dictionary<int, SkillInfo> Skills { get; private set; }
		/// <summary>Experience needed for each level; index 0 is level 0.</summary>
		public ulong[] ExperienceTable { get; private set; }
		public Dictionary<uint, string> SpellPaths { get; private set; }
		public List<KnowledgeInfo> KnowledgeInfos { get; private set; } = new List<KnowledgeInfo>();
		/// <summary>Race archetype names for createplayer.</summary>
		public List<string> Races { get; private set; }
		/// <summary>Class archetype names for createplayer.</summary>
		public List<string> Classes { get; private set; }
		/// <summary>Starting maps (archetype name for createplayer, and name) in the server's order.</summary>
		public List<StartingMapInfo> StartingMaps { get; private set; }
		/// <summary>Lines of newcharinfo, e.g. "V points 84".</summary>
		public List<string> NewCharInfo { get; private set; }
		public ImageInformation ImageInfo { get; private set; }
		/// <summary>Checksum of each face from image_sums.</summary>
		public Dictionary<int, uint> ImageSums { get; } = new Dictionary<int, uint>();
		public string MOTD { get; private set; }
		public string News { get; private set; }
		public string Rules { get; private set; }

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => false;

		protected override void ClearData(bool disconnected)
		{
			Skills = null;
			ExperienceTable = null;
			SpellPaths = null;
			KnowledgeInfos = new List<KnowledgeInfo>();
			Races = Classes = NewCharInfo = null;
			StartingMaps = null;
			ImageInfo = null;
			lock (ImageSums)
				ImageSums.Clear();
			MOTD = News = Rules = null;
		}

		public void RequestSkillInfo() => Builder.SendProtocolRequestInfo("skill_info 1");
		public void RequestExperienceTable() => Builder.SendProtocolRequestInfo("exp_table");
		public void RequestSpellPaths() => Builder.SendProtocolRequestInfo("spell_paths");
		public void RequestKnowledgeInfo() => Builder.SendProtocolRequestInfo("knowledge_info");
		public void RequestRaces() => Builder.SendProtocolRequestInfo("race_list");
		public void RequestClasses() => Builder.SendProtocolRequestInfo("class_list");
		public void RequestStartingMap() => Builder.SendProtocolRequestInfo("startingmap");
		public void RequestNewCharInfo() => Builder.SendProtocolRequestInfo("newcharinfo");
		public void RequestImageInfo() => Builder.SendProtocolRequestInfo("image_info");
		public void RequestImageSums(int start, int stop) => Builder.SendProtocolRequestInfo($"image_sums {start} {stop}");
		public void RequestMOTD() => Builder.SendProtocolRequestInfo("motd");
		public void RequestNews() => Builder.SendProtocolRequestInfo("news");
		public void RequestRules() => Builder.SendProtocolRequestInfo("rules");

		/// <summary>
		/// Names of the paths in the bit mask, joined with ", ".
		/// </summary>
		public string GetSpellPath(uint path)
		{
			return string.Join(", ", GetSpellPaths(path));
		}

		public List<string> GetSpellPaths(uint path)
		{
			return SpellPaths?.Where(x => (x.Key & path) != 0).Select(x => x.Value).ToList() ?? new List<string>();
		}

		private void Handler_ReplyInfo(object sender, ReplyInfoEventArgs e)
		{
			var text = e.DataString.TrimEnd('\0');
			var lines = text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			switch (e.InfoType)
			{
			case "skill_info":
				Skills = lines.Select(x => x.Split(':')).ToDictionary(x => int.Parse(x[0]), x => new SkillInfo()
				{
					Name = x[1],
					Face = x.Length > 2 ? uint.Parse(x[2]) : 0,
				});
				break;
			case "exp_table":
				// A level count (the server's counts level 0 too), then the 8 byte value of levels 1, 2, ...
				var table = new ulong[(e.Data.Length - 2) / 8 + 1];
				for (int i = 1; i < table.Length; i++)
					table[i] = ((ulong)ReadUInt32(e.Data, 2 + (i - 1) * 8) << 32) | ReadUInt32(e.Data, 6 + (i - 1) * 8);
				ExperienceTable = table;
				break;
			case "spell_paths":
				SpellPaths = lines.Select(x => x.Split(new[] { ':' }, 2)).ToDictionary(x => uint.Parse(x[0]), x => x[1]);
				break;
			case "knowledge_info":
				KnowledgeInfos = lines.Select(x => x.Split(':')).Select(x => new KnowledgeInfo()
				{
					Type = x[0],
					Name = x[1],
					Face = uint.Parse(x[2]),
					CanAttempt = int.Parse(x[3]),
				}).ToList();
				break;
			case "race_list":
				Races = text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
				break;
			case "class_list":
				Classes = text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
				break;
			case "startingmap":
				// Records of <type><2 byte length><data>; type 1 starts a map with its archetype name,
				// type 2 is its name.
				var maps = new List<StartingMapInfo>();
				for (int pos = 0; pos + 3 <= e.Data.Length; pos += 3 + ReadUInt16(e.Data, pos + 1))
				{
					var value = Encoding.UTF8.GetString(e.Data, pos + 3, ReadUInt16(e.Data, pos + 1));
					if (e.Data[pos] == 1)
						maps.Add(new StartingMapInfo() { Arch = value, Name = value });
					else if (e.Data[pos] == 2 && maps.Count > 0)
						maps[maps.Count - 1].Name = value;
				}
				StartingMaps = maps;
				break;
			case "newcharinfo":
				// Length prefixed, null terminated lines.
				var info = new List<string>();
				for (int pos = 0; pos < e.Data.Length; pos += 1 + e.Data[pos])
					info.Add(Encoding.UTF8.GetString(e.Data, pos + 1, e.Data[pos]).TrimEnd('\0'));
				NewCharInfo = info;
				break;
			case "image_info":
				ImageInfo = new ImageInformation() { LastFace = int.Parse(lines[0]), Checksum = lines[1] };
				break;
			case "image_sums":
				// "<start> <stop> " then <2 byte face><4 byte checksum><1 byte set><1 byte length><name>.
				int p = Array.IndexOf(e.Data, (byte)' ', Array.IndexOf(e.Data, (byte)' ') + 1) + 1;
				lock (ImageSums)
					for (; p > 0 && p + 8 <= e.Data.Length; p += 8 + e.Data[p + 7])
						ImageSums[ReadUInt16(e.Data, p)] = ReadUInt32(e.Data, p + 2);
				break;
			case "motd":
				MOTD = text;
				break;
			case "news":
				News = text;
				break;
			case "rules":
				Rules = text;
				break;
			}

			InfoAvailable?.Invoke(this, new InfoAvailableEventArgs() { InfoType = e.InfoType });
		}

		private static ushort ReadUInt16(byte[] data, int pos) => (ushort)((data[pos] << 8) | data[pos + 1]);
		private static uint ReadUInt32(byte[] data, int pos) => ((uint)ReadUInt16(data, pos) << 16) | ReadUInt16(data, pos + 2);

		public class InfoAvailableEventArgs : EventArgs
		{
			/// <summary>The replyinfo type, e.g. "skill_info".</summary>
			public string InfoType { get; set; }
		}

		public class SkillInfo
		{
			public string Name { get; set; }
			public uint Face { get; set; }
			/// <summary>Empty: the server's skill_info carries no description.</summary>
			public string Description { get; set; } = string.Empty;
		}

		public class KnowledgeInfo
		{
			public string Type { get; set; }
			public string Name { get; set; }
			public uint Face { get; set; }
			/// <summary>1 when items of the type can be attempted (alchemy-like), else 0.</summary>
			public int CanAttempt { get; set; }
		}

		public class StartingMapInfo
		{
			public string Arch { get; set; }
			public string Name { get; set; }
		}

		public class ImageInformation
		{
			/// <summary>Highest face number; faces run from 1.</summary>
			public int LastFace { get; set; }
			public string Checksum { get; set; }
		}
	}
}
