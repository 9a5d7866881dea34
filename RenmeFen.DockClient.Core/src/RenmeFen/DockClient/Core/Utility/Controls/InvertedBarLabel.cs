using System.Drawing;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility.Controls
{
    /// <summary>
    /// Bar label whose filled part is drawn in the fore colour with the text in the back colour,
    /// and the rest the other way round.
    /// </summary>
    public class InvertedBarLabel : BarLabelBase
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            var bounds = ClientRectangle;
            var filled = new Rectangle(bounds.X, bounds.Y, (int)(bounds.Width * Fraction), bounds.Height);
            var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;
            var text = DisplayText;

            using (var fore = new SolidBrush(ForeColor))
                e.Graphics.FillRectangle(fore, filled);
            e.Graphics.SetClip(filled);
            TextRenderer.DrawText(e.Graphics, text, Font, bounds, BackColor, flags);
            e.Graphics.SetClip(new Rectangle(filled.Right, bounds.Y, bounds.Width - filled.Width, bounds.Height));
            TextRenderer.DrawText(e.Graphics, text, Font, bounds, ForeColor, flags);
            e.Graphics.ResetClip();

            if (DrawBorder)
                ControlPaint.DrawBorder(e.Graphics, bounds, ForeColor, ButtonBorderStyle.Solid);
        }
    }
}
