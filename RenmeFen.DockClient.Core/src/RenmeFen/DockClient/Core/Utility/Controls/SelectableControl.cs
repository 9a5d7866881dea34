using System;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility.Controls
{
    /// <summary>
    /// A plain owner-drawn control (through its Paint event) that takes focus when clicked.
    /// </summary>
    public class SelectableControl : Control
    {
        public SelectableControl()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
