using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers.QuestManagement
{
	/// <summary>
	/// QuestID is a plain property, the key under which the quest is stored. No update changes it.
	/// </summary>
	public class Quest : DataObject
	{
		private string _Title = string.Empty;
		private string _Step = string.Empty;
		private uint _Face, _ParentID;
		private byte _End, _Replay;

		public uint QuestID { get; set; }
		public string Title { get => _Title; set => SetProperty(ref _Title, value, nameof(Title)); }
		/// <summary>Description of the current step.</summary>
		public string Step { get => _Step; set => SetProperty(ref _Step, value, nameof(Step)); }
		public uint Face { get => _Face; set => SetProperty(ref _Face, value, nameof(Face)); }
		/// <summary>QuestID of the parent quest, 0 for a top-level quest.</summary>
		public uint ParentID { get => _ParentID; set => SetProperty(ref _ParentID, value, nameof(ParentID)); }
		/// <summary>1 when completed.</summary>
		public byte End { get => _End; set => SetProperty(ref _End, value, nameof(End)); }
		/// <summary>1 when the quest can be done again.</summary>
		public byte Replay { get => _Replay; set => SetProperty(ref _Replay, value, nameof(Replay)); }
	}

	/// <summary>
	/// The player's quests (addquest, updquest), keyed by quest code.
	/// </summary>
	public class QuestManager : DataListManager<uint, Quest, List<Quest>>
	{
		public QuestManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			// Each addquest entry is stored under its code, which is also its QuestID.
			Handler.AddQuest += (s, e) => AddDataObject(e.Code, new Quest()
			{
				QuestID = e.Code,
				Title = e.Title,
				Step = e.Step,
				Face = e.Face,
				ParentID = e.Parent,
				End = e.End,
				Replay = e.Replay,
			});
			Handler.UpdQuest += Handler_UpdQuest;
		}

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => true;
		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes |
			DataModificationTypes.Added | DataModificationTypes.Updated;

		private void Handler_UpdQuest(object sender, UpdQuestEventArgs e)
		{
			// An updquest for a code never added is dropped. It carries only End and Step, so it
			// cannot build a quest.
			if (!GetDataObject(e.Code, out Quest quest, out int index))
				return;

			// Only End and Step change; the other fields keep their addquest values.
			quest.BeginPropertiesChanged();
			quest.End = e.End;
			quest.Step = e.Step;
			UpdateDataObject(quest, quest.EndPropertiesChanged());
		}
	}
}
