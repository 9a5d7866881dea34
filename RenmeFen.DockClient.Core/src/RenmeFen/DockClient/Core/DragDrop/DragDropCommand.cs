/*
 * Plain data holder for a drag-and-drop command; both strings default to empty.
 */
namespace RenmeFen.DockClient.Core.DragDrop
{
	public class DragDropCommand
	{
		public uint Face { get; set; }
		public string Command { get; set; } = string.Empty;
		public string Title { get; set; } = string.Empty;
	}
}
