/*
 * ListView that shows a chosen context menu when a column header is right-clicked.
 */
namespace Common.WinForms
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class ListViewExHeaderClick: TheBlackRoom.WinForms.Controls.ExtendedListView
    {
        [Category("Behavior")]
        [DefaultValue(null)]
        [Description("The shortcut menu to display when the user right-clicks the header.")]
        public ContextMenuStrip HeaderContextMenuStrip { get; set; }
        

        protected override void OnColumnRightClick(ColumnClickEventArgs e)
        {
            base.OnColumnRightClick(e);
            // MousePosition is in screen coordinates, which is what Show(Point) expects.
            HeaderContextMenuStrip?.Show(MousePosition);
        }
    }
}
