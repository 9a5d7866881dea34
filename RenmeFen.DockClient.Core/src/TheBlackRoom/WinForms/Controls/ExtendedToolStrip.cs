namespace TheBlackRoom.WinForms.Controls
{
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Base tool strip of the library's panels.
    /// </summary>
    public class ExtendedToolStrip : ToolStrip
    {
        private bool laidOutHidden;

        /// <summary>
        /// Mono lays the overflow out once more after the strip, with the items that have just
        /// come back from it, and leaves them at its places: the strip puts them back at their own.
        /// A hosted control shows only while the strip and its item show: Mono leaves it showing,
        /// and a panel's new window keeps a copy of its old one where it stood.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutEngine.Layout(this, e);
            laidOutHidden = !Visible;
            foreach (var host in Items.OfType<ToolStripControlHost>())
                host.Control.Visible = Visible && host.Available && host.Placement != ToolStripItemPlacement.None;
        }

        /// <summary>
        /// Mono's layout of a hidden strip sends items to the overflow that fit, and a panel that
        /// shows doesn't tell its strip: a strip last laid out hidden is laid out again when drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (laidOutHidden && Visible)
                BeginInvoke(new MethodInvoker(PerformLayout));
            base.OnPaint(e);
        }
    }
}
