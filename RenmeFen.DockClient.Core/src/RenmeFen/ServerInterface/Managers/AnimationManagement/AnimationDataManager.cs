using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;

namespace RenmeFen.ServerInterface.Managers.AnimationManagement
{
	/// <summary>
	/// The animation manager GameInstance creates and hands to the map manager; it keeps no data.
	/// </summary>
	public class AnimationDataManager : DataManager
	{
		public AnimationDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
		}

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => false;

		protected override void ClearData(bool disconnected)
		{
		}
	}
}
