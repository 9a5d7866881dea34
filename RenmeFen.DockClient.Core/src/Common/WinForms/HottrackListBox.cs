/*
 * List box that tracks which item is under the mouse. Mouse moves and mouse leave set
 * HottrackIndex. The setter repaints only the old and the new item rectangles and raises
 * HottrackIndexChanged. OnDrawItem then draws the tracked item with the HotLight state and, when
 * it isn't selected, the system hot-track text colour.
 */
namespace Common.WinForms
{
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class HottrackListBox: TheBlackRoom.WinForms.Controls.ExtendedListBox
    {
        /// <summary>
        /// -1 means no item is under the mouse.
        /// </summary>
        int _HottrackIndex = -1;
        [Browsable(false)]
        public int HottrackIndex
        {
            get
            {
                return _HottrackIndex;
            }
            private set
            {
                if (_HottrackIndex != value)
                {
                    // The item left and the item entered are drawn again in their new colour.
                    if (_HottrackIndex >= 0 && _HottrackIndex < Items.Count)
                        Invalidate(GetItemRectangle(_HottrackIndex));
                    _HottrackIndex = value;
                    // IndexFromPoint gives -1 over empty space, which needs no repaint.
                    if (value >= 0)
                        Invalidate(GetItemRectangle(value));
                    // Raised only when the index actually changes, not on every mouse move.
                    HottrackIndexChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }
        [Category("Behavior")]
        public event System.EventHandler HottrackIndexChanged;
        

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HottrackIndex = IndexFromPoint(e.Location);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            HottrackIndex = -1;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The changed arguments are passed to the base class, so DrawItem handlers see the
            // HotLight flag and the new colour. A selected item keeps its own colours.
            if (e.Index == HottrackIndex)
            {
                Color foreColor = e.ForeColor;
                Color backColor = e.BackColor;

                if (!e.State.HasFlag(DrawItemState.Selected))
                    foreColor = SystemColors.HotTrack;

                var e2 = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State | DrawItemState.HotLight, foreColor, backColor);
                base.OnDrawItem(e2);

                return;
            }

            base.OnDrawItem(e);
        }
    }
}
