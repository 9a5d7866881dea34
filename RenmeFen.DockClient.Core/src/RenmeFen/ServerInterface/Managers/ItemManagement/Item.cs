using RenmeFen.ServerInterface.Definitions.NewClient;

namespace RenmeFen.ServerInterface.Managers.ItemManagement
{
	/// <summary>
	/// Where an item is: carried by the player or on the ground (also when inside an open
	/// container there, see IsInContainer).
	/// </summary>
	public enum ItemLocations
	{
		Ground,
		Player,
	}

	/// <summary>
	/// One object from item2/upditem.
	/// </summary>
	public class Item : DataObject
	{
		private uint _LocationTag;
		private ItemLocations _Location;
		private bool _IsInContainer;
		private ItemFlags _Flags;
		private int _RawWeight;
		private uint _Face;
		private string _Name = string.Empty;
		private string _NamePlural = string.Empty;
		private uint _NumberOf;
		private ushort _ClientType;

		public uint Tag { get; set; }
		/// <summary>Tag of what holds the item: 0 ground, the player tag, or a container.</summary>
		public uint LocationTag { get => _LocationTag; set => SetProperty(ref _LocationTag, value, nameof(LocationTag)); }
		public ItemLocations Location { get => _Location; set => SetProperty(ref _Location, value, nameof(Location)); }
		public bool IsInContainer { get => _IsInContainer; set => SetProperty(ref _IsInContainer, value, nameof(IsInContainer)); }
		public ItemFlags Flags { get => _Flags; set => SetProperty(ref _Flags, value, nameof(Flags)); }
		/// <summary>Grams for one of the items, -1 when it has no weight (can't be picked up).</summary>
		public int RawWeight { get => _RawWeight; set => SetProperty(ref _RawWeight, value, nameof(RawWeight)); }
		public uint Face { get => _Face; set => SetProperty(ref _Face, value, nameof(Face)); }
		public string Name { get => _Name; set => SetProperty(ref _Name, value, nameof(Name)); }
		public string NamePlural { get => _NamePlural; set => SetProperty(ref _NamePlural, value, nameof(NamePlural)); }
		public uint NumberOf { get => _NumberOf; set => SetProperty(ref _NumberOf, value, nameof(NumberOf)); }
		public ushort ClientType { get => _ClientType; set => SetProperty(ref _ClientType, value, nameof(ClientType)); }

		public bool IsOnGround => Location == ItemLocations.Ground;
		public bool IsApplied => (Flags & ItemFlags.AppliedMask) != 0;
		public bool IsNoPick => (Flags & ItemFlags.NoPick) != 0;
		public bool IsOpen => (Flags & ItemFlags.Open) != 0;
		/// <summary>The name for the count: plural when more than one.</summary>
		public string NameCase => NumberOf > 1 ? NamePlural : Name;
		public bool HasWeight => RawWeight != -1;
		/// <summary>Kilograms for one of the items.</summary>
		public float Weight => RawWeight / 1000.0F;
	}
}
