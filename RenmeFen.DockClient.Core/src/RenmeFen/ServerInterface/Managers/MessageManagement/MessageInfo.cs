using RenmeFen.ServerInterface.Definitions.NewClient;
using System;

namespace RenmeFen.ServerInterface.Managers.MessageManagement
{
	/// <summary>
	/// One message to show: from the server (drawextinfo/drawinfo) or the client's own (MsgTypes.Client).
	/// </summary>
	public class MessageInfo : EventArgs
	{
		public NewDrawInfo Colour { get; set; }
		public MsgTypes MessageType { get; set; }
		public int SubType { get; set; }
		public string Message { get; set; }
	}
}
