using System;

namespace RenmeFen.ServerInterface.Managers
{
	/// <summary>
	/// What a DataChanged event reports. The second and third names of a value are the spellings
	/// other callers use.
	/// </summary>
	[Flags]
	public enum DataModificationTypes
	{
		None = 0,
		Added = 1,
		Add = Added,
		Updated = 2,
		Update = Updated,
		Modified = Updated,
		Removed = 4,
		Remove = Removed,
		Cleared = 8,
		Clear = Cleared,
		DataBegin = Cleared,
		MultiCommandStart = 16,
		Start = MultiCommandStart,
		BeginModifications = MultiCommandStart,
		MultiCommandEnd = 32,
		End = MultiCommandEnd,
		EndModifications = MultiCommandEnd,
	}
}
