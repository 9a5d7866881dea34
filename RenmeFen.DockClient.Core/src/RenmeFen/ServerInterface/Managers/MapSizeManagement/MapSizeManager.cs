using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;

namespace RenmeFen.ServerInterface.Managers.MapSizeManagement
{
	public class MapSizeEventArgs : EventArgs
	{
		public int Width { get; set; }
		public int Height { get; set; }
	}

	/// <summary>
	/// Negotiates the map view size with setup mapsize. A reply equal to the request accepts it;
	/// any other reply is the server's maximum (MaximumMapSizeChanged).
	/// </summary>
	public class MapSizeManager : DataManager
	{
		private string _Requested;

		public MapSizeManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.Setup += Handler_Setup;
		}

		public event EventHandler<MapSizeEventArgs> MaximumMapSizeChanged;

		protected override bool ClearDataOnConnectionDisconnect => false;
		protected override bool ClearDataOnNewPlayer => false;

		protected override void ClearData(bool disconnected)
		{
		}

		/// <summary>
		/// Asks for the server's maximum (an invalid 0x0 request is answered with it).
		/// </summary>
		public void SetupMapSize()
		{
			SetMapSize(0, 0);
		}

		public void SetMapSize(int width, int height)
		{
			_Requested = $"{width}x{height}";
			Builder.SendProtocolSetup("mapsize", _Requested);
		}

		private void Handler_Setup(object sender, MessageHandler.SetupEventArgs e)
		{
			if (e.SetupCommand.ToLower() != "mapsize")
				return;

			var size = e.SetupValue.ToLower().Split('x');
			if (size.Length != 2 || !int.TryParse(size[0], out int width) || !int.TryParse(size[1], out int height))
				return;

			if ($"{width}x{height}" != _Requested)
				MaximumMapSizeChanged?.Invoke(this, new MapSizeEventArgs() { Width = width, Height = height });
		}
	}
}
