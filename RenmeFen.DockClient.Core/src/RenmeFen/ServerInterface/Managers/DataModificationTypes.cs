using System;

namespace RenmeFen.ServerInterface.Managers
{
	/// <summary>
	/// What a DataChanged event reports.
	/// </summary>
	[Flags]
	public enum DataModificationTypes
	{
		None = 0,
		Added = 1,
		Updated = 2,
		Removed = 4,
		Cleared = 8,
		MultiCommandStart = 16,
		MultiCommandEnd = 32,
	}
}
