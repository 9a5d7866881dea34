namespace TheBlackRoom.WinForms.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// Base tree view of the library's owner-drawn trees.
    /// </summary>
    public class ExtendedTreeView : TreeView
    {
    }
}
