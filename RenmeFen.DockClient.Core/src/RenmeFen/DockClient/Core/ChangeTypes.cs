/*
 * Two-value enum that tells an addition apart from a removal.
 */
namespace RenmeFen.DockClient.Core
{
	public enum ChangeTypes
	{
		Adding,
		Removing,
	}
}
