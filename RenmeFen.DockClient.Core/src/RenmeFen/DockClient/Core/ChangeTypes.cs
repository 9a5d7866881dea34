namespace RenmeFen.DockClient.Core
{
	/// <summary>
	/// Tells whether an entry is being added or removed.
	/// </summary>
	public enum ChangeTypes
	{
		Adding,
		Removing,
		// Names callers use for the same two changes
		Added = Adding, Add = Adding, AddInstance = Adding, Created = Adding, New = Adding, Changed = Adding, Properties = Adding,
		Removed = Removing, Remove = Removing, RemoveInstance = Removing, Destroyed = Removing, Clear = Removing,
	}
}
