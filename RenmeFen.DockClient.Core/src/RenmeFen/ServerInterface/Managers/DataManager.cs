using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;

namespace RenmeFen.ServerInterface.Managers
{
	/// <summary>
	/// Base of all managers: keeps the connection objects and clears the data on disconnect and,
	/// if wanted, when the server names a different player object.
	/// </summary>
	public abstract class DataManager
	{
		private uint _PlayerTag;

		protected DataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
		{
			this.Connection = Connection;
			this.Builder = Builder;

			Connection.OnStatusChanged += (s, e) =>
			{
				if (e.Status != ConnectionStatuses.Disconnected)
					return;
				_PlayerTag = 0;
				if (ClearDataOnConnectionDisconnect)
					ClearData(true);
			};
			Handler.Player += (s, e) =>
			{
				if (e.tag == _PlayerTag)
					return;
				_PlayerTag = e.tag;
				if (ClearDataOnNewPlayer)
					ClearData(false);
			};
		}

		protected SocketConnection Connection { get; }
		protected MessageBuilder Builder { get; }

		protected abstract bool ClearDataOnConnectionDisconnect { get; }
		protected abstract bool ClearDataOnNewPlayer { get; }
		protected abstract void ClearData(bool disconnected);

		public virtual DataModificationTypes SupportedModificationTypes => DataModificationTypes.Cleared;
	}
}
