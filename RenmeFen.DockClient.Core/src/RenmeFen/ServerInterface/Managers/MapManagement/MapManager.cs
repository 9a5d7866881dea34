using RenmeFen.ServerInterface.Managers.AnimationManagement;
using RenmeFen.ServerInterface.Managers.MapSizeManagement;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;

namespace RenmeFen.ServerInterface.Managers.MapManagement
{
	/// <summary>
	/// Builds the current map from map2 updates; newmap starts a new one. Scrolling moves the
	/// view over the world coordinates, so cells that scroll out of view are remembered.
	/// </summary>
	public class MapManager : DataManager
	{
		private int _OffsetX, _OffsetY;

		public MapManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler, MapSizeManager mapSizeManager, AnimationDataManager animationManager)
			: base(Connection, Builder, Handler)
		{
			Handler.NewMap += (s, e) => ClearData(false);
			Handler.Map2 += Handler_Map2;
		}

		public MapObject CurrentMap { get; private set; } = new MapObject();

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => true;

		protected override void ClearData(bool disconnected)
		{
			CurrentMap = new MapObject();
			_OffsetX = _OffsetY = 0;
		}

		private void Handler_Map2(object sender, Map2EventArgs e)
		{
			_OffsetX += e.ScrollX;
			_OffsetY += e.ScrollY;
			var map = CurrentMap;
			foreach (var update in e.Cells)
			{
				int x = update.X + _OffsetX, y = update.Y + _OffsetY;
				var cell = map.GetCell(x, y);
				if (cell == null)
					map.SetCell(cell = new MapCell() { WorldX = x, WorldY = y });

				// A clear alone leaves the space remembered; a clear with new data replaces it.
				if (update.Clear && update.Layers.Count == 0 && update.Darkness == null)
				{
					cell.Visible = false;
					continue;
				}
				if (update.Clear)
					for (int i = 0; i < MapCell.LayerCount; i++)
						cell.Layers[i] = new MapLayer();

				cell.Visible = true;
				if (update.Darkness != null)
					cell.Darkness = update.Darkness;
				foreach (var layer in update.Layers)
					cell.Layers[layer.Layer] = layer.Face == 0 ? new MapLayer() : new MapLayer()
					{
						Face = layer.Face,
						IsAnimation = layer.IsAnimation,
						AnimationType = layer.AnimationType,
						AnimationSpeed = layer.AnimationSpeed,
						SmoothLevel = layer.SmoothLevel,
					};
			}
		}
	}
}
