namespace TheBlackRoom.WinForms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// List view that reports changes of its View and right-clicks on its column headers.
    /// </summary>
    public class ExtendedListView : ListView
    {
        const int WM_CONTEXTMENU = 0x7B;

        View _lastView = View.LargeIcon;

        [Category("Property Changed")]
        public event EventHandler<ViewEventArgs> ViewChanged;

        /// <summary>
        /// Called on a right-click over a column header (-1: right of the last column).
        /// </summary>
        protected virtual void OnColumnRightClick(ColumnClickEventArgs e)
        {
        }

        protected override void WndProc(ref Message m)
        {
            // A right-click over the header row of the details view calls OnColumnRightClick in
            // place of showing the list's own context menu.
            if (m.Msg == WM_CONTEXTMENU && View == View.Details && HeaderStyle != ColumnHeaderStyle.None)
            {
                var p = PointToClient(Cursor.Position);
                int headerHeight = TopItem?.Bounds.Top ?? Font.Height + 8;
                if (p.Y >= 0 && p.Y < headerHeight)
                {
                    int column = -1, x = 0;
                    foreach (var header in Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex))
                    {
                        if (p.X >= x && p.X < x + header.Width)
                            column = header.Index;
                        x += header.Width;
                    }
                    OnColumnRightClick(new ColumnClickEventArgs(column));
                    return;
                }
            }

            base.WndProc(ref m);

            // ListView has no event for View, so each message checks whether it has changed.
            if (View != _lastView)
            {
                _lastView = View;
                ViewChanged?.Invoke(this, new ViewEventArgs(_lastView));
            }
        }
    }
}
