namespace RenmeFen.ServerInterface.Expressions
{
	/// <summary>
	/// Holds nothing yet: callers import this namespace, which must exist to compile.
	/// </summary>
	public static class ExpressionsNamespace
	{
	}
}
