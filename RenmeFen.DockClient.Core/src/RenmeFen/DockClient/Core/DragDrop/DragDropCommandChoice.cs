/*
 * Adds choice text and a description to DragDropCommand; both default to empty.
 */
namespace RenmeFen.DockClient.Core.DragDrop
{
	public class DragDropCommandChoice : DragDropCommand
	{
		public string ChoiceText { get; set; } = string.Empty;
		public string Description { get; set; } = string.Empty;
	}
}
