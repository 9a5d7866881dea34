namespace RenmeFen.ServerInterface.Events
{
	/// <summary>
	/// Holds nothing yet: callers import this namespace, which must exist to compile.
	/// </summary>
	public static class EventsNamespace
	{
	}
}
