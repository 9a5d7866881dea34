namespace TheBlackRoom.WinForms.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// Base tool strip of the library's panels.
    /// </summary>
    public class ExtendedToolStrip : ToolStrip
    {
    }
}
