using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers.KnowledgeManagement
{
	/// <summary>
	/// Fields are plain properties with no change notification; they are set once, when the
	/// addknowledge entry is stored.
	/// </summary>
	public class Knowledge : DataObject
	{
		public uint KnowledgeID { get; set; }
		/// <summary>Type as named in InfoManager.KnowledgeInfos.</summary>
		public string Type { get; set; }
		public string Title { get; set; }
		public uint Face { get; set; }
	}

	/// <summary>
	/// What the player knows (addknowledge), keyed by knowledge code.
	/// </summary>
	public class KnowledgeManager : DataListManager<uint, Knowledge, List<Knowledge>>
	{
		public KnowledgeManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			// Each addknowledge entry is stored under its code, which is also its KnowledgeID.
			Handler.AddKnowledge += (s, e) => AddDataObject(e.Code, new Knowledge()
			{
				KnowledgeID = e.Code,
				Type = e.Type,
				Title = e.Title,
				Face = e.Face,
			});
		}

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => true;
		/// <summary>
		/// Only Added is offered, since no server command updates or removes knowledge.
		/// </summary>
		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes | DataModificationTypes.Added;
	}
}
