using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;

namespace RenmeFen.ServerInterface.Managers.MessageManagement
{
	/// <summary>
	/// Passes every server text message and every client message on as one Message event.
	/// </summary>
	public class MessageManager : DataManager
	{
		public MessageManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			// Only the low four bits become Colour and the flag bits above are dropped, so 0x213
			// gives 3. This runs on the connection's reader thread.
			Handler.DrawExtInfo += (s, e) => OnMessage(new MessageInfo()
			{
				Colour = (NewDrawInfo)(e.Color & 0x0F),
				MessageType = e.MessageType,
				SubType = e.SubType,
				Message = e.Message,
			});
		}

		public event EventHandler<MessageInfo> Message;

		protected override bool ClearDataOnConnectionDisconnect => false;
		protected override bool ClearDataOnNewPlayer => false;

		/// <summary>
		/// Nothing is kept here, so there is nothing to clear.
		/// </summary>
		protected override void ClearData(bool disconnected)
		{
		}

		/// <summary>
		/// The event is raised on the caller's thread, not on the reader thread.
		/// </summary>
		public void AddClientMessage(string message, MsgSubTypeClient subType)
		{
			OnMessage(new MessageInfo()
			{
				Colour = NewDrawInfo.Black,
				MessageType = MsgTypes.Client,
				SubType = (int)subType,
				Message = message,
			});
		}

		private void OnMessage(MessageInfo info)
		{
			Message?.Invoke(this, info);
		}
	}
}
