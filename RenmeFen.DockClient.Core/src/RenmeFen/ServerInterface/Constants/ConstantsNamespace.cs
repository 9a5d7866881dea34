namespace RenmeFen.ServerInterface.Constants
{
	/// <summary>
	/// Holds nothing yet: callers import this namespace, which must exist to compile.
	/// </summary>
	public static class ConstantsNamespace
	{
	}
}
