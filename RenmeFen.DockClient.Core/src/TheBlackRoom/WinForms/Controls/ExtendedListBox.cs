namespace TheBlackRoom.WinForms.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// Base list box of the library's owner-drawn lists.
    /// </summary>
    public class ExtendedListBox : ListBox
    {
    }
}
