using System.Drawing;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility.Controls
{
    /// <summary>
    /// A button showing its text with a smaller description below it.
    /// </summary>
    public class DescriptionButton : Button
    {
        private string _Description = string.Empty;
        private Font _DescriptionFont;
        private Color _DescriptionTextColour = SystemColors.GrayText;

        public string Description
        {
            get => _Description;
            // Each setter repaints, so changes show without a manual Invalidate.
            set { _Description = value; Invalidate(); }
        }

        public Font DescriptionFont
        {
            // An unset description font follows the button's Font, including later changes to it.
            get => _DescriptionFont ?? Font;
            set { _DescriptionFont = value; Invalidate(); }
        }

        public Color DescriptionTextColour
        {
            get => _DescriptionTextColour;
            set { _DescriptionTextColour = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The base draws the button and its text first, and the description goes on top.
            base.OnPaint(pevent);

            if (string.IsNullOrEmpty(Description))
                return;

            // Below the first line of text, inside the padding.
            var top = Padding.Top + 3 + TextRenderer.MeasureText(pevent.Graphics, Text, Font).Height;
            // The description is inset 3 pixels inside the padding on the left, right and bottom,
            // matching the top.
            var bounds = new Rectangle(Padding.Left + 3, top, Width - Padding.Horizontal - 6, Height - top - Padding.Bottom - 3);
            TextRenderer.DrawText(pevent.Graphics, Description, DescriptionFont, bounds, DescriptionTextColour,
                TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak);
        }
    }
}
