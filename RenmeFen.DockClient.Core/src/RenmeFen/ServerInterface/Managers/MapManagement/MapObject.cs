using System.Collections.Generic;
using System.Linq;

namespace RenmeFen.ServerInterface.Managers.MapManagement
{
	/// <summary>
	/// One image layer of a map cell. When IsAnimation is set, Face is the animation number.
	/// </summary>
	public struct MapLayer
	{
		public uint Face { get; set; }
		public bool IsAnimation { get; set; }
		/// <summary>0 normal, 1 randomized, 2 synchronized.</summary>
		public int AnimationType { get; set; }
		public byte AnimationSpeed { get; set; }
		public byte SmoothLevel { get; set; }
	}

	/// <summary>
	/// One map space in world coordinates (view coordinates plus the scrolling since the map was
	/// entered). A space the server cleared keeps its layers as remembered, with Visible false.
	/// </summary>
	public class MapCell
	{
		public const int LayerCount = 10;

		public int WorldX { get; set; }
		public int WorldY { get; set; }
		public MapLayer[] Layers { get; private set; } = new MapLayer[LayerCount];
		/// <summary>Light level 0-255, null when not sent.</summary>
		public byte? Darkness { get; set; }
		public bool Visible { get; set; }

		/// <summary>
		/// A copy of the cell, as remembered (not visible).
		/// </summary>
		public MapCell SaveCell()
		{
			return new MapCell()
			{
				WorldX = WorldX,
				WorldY = WorldY,
				Layers = (MapLayer[])Layers.Clone(),
				Darkness = Darkness,
			};
		}
	}

	/// <summary>
	/// The known cells of one map, by world coordinates.
	/// </summary>
	public class MapObject
	{
		private readonly Dictionary<long, MapCell> _Cells = new Dictionary<long, MapCell>();

		public int MinX { get; private set; }
		public int MaxX { get; private set; }
		public int MinY { get; private set; }
		public int MaxY { get; private set; }
		public int Width => _Cells.Count == 0 ? 0 : MaxX - MinX + 1;
		public int Height => _Cells.Count == 0 ? 0 : MaxY - MinY + 1;

		public IEnumerable<MapCell> Cells
		{
			get
			{
				lock (_Cells)
					return _Cells.Values.ToList();
			}
		}

		public MapCell GetCell(int worldX, int worldY)
		{
			lock (_Cells)
				return _Cells.TryGetValue(Key(worldX, worldY), out MapCell cell) ? cell : null;
		}

		public void SetCell(MapCell cell)
		{
			lock (_Cells)
			{
				if (_Cells.Count == 0)
				{
					MinX = MaxX = cell.WorldX;
					MinY = MaxY = cell.WorldY;
				}
				else
				{
					if (cell.WorldX < MinX) MinX = cell.WorldX;
					if (cell.WorldX > MaxX) MaxX = cell.WorldX;
					if (cell.WorldY < MinY) MinY = cell.WorldY;
					if (cell.WorldY > MaxY) MaxY = cell.WorldY;
				}
				_Cells[Key(cell.WorldX, cell.WorldY)] = cell;
			}
		}

		private static long Key(int x, int y) => ((long)x << 32) | (uint)y;
	}
}
