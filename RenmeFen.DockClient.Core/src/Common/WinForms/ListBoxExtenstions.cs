/*
 * Helpers for owner-drawn list items, working on DrawItemEventArgs. Each text helper returns at
 * once for null or whitespace text, drawing nothing or returning an empty size. Any bounds, font
 * or colour left null falls back to the event's own. The String methods use GDI+ Graphics and the
 * Text methods use GDI through TextRenderer, so each pair should be measured and drawn with the
 * same API.
 */
namespace Common.WinForms
{
    using System.Drawing;
    using System.Windows.Forms;


    public static class ListBoxExtenstions
    {
        static public void DrawString(this DrawItemEventArgs e,
            string text,
            Rectangle? bounds,
            Font font = null,
            Color? foreColor = null,
            StringFormat stringFormat = null)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;
    
            // Null bounds means the item's whole rectangle.
            bounds = bounds == null ? e.Bounds : bounds;
            font = font != null ? font : e.Font;
            foreColor = foreColor == null ? e.ForeColor : foreColor;

            // The brush is created per call and disposed straight after drawing.
            using (var brush = new SolidBrush(foreColor.Value))
            {
                e.Graphics.DrawString(text, font, brush, bounds.Value, stringFormat);
            }
        }

        static public SizeF MeasureString(this DrawItemEventArgs e,
            string text,
            Rectangle? bounds,
            Font font = null,
            StringFormat stringFormat = null)
        {
            if (string.IsNullOrWhiteSpace(text))
                return SizeF.Empty;

            bounds = bounds == null ? e.Bounds : bounds;
            font = font != null ? font : e.Font;

            // Only the size of the bounds is used, as the layout area that wrapping is measured
            // against.
            return e.Graphics.MeasureString(text, font, bounds.Value.Size, stringFormat);
        }

        /// <summary>
        /// TextRenderer fills the bounds with the back colour before drawing the text.
        /// </summary>
        static public void DrawText(this DrawItemEventArgs e,
            string text,
            Rectangle? bounds,
            Font font = null,
            Color? foreColor = null,
            Color? backColor = null,
            TextFormatFlags? formatFlags = null)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;
    
            bounds = bounds == null ? e.Bounds : bounds;
            font = font != null ? font : e.Font;
            foreColor = foreColor == null ? e.ForeColor : foreColor;
            backColor = backColor == null ? e.BackColor : backColor;
            // The default flags draw one line, centred vertically in the bounds.
            formatFlags = formatFlags == null ? TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter: formatFlags;

            TextRenderer.DrawText(e.Graphics, text, font, bounds.Value, foreColor.Value, backColor.Value, formatFlags.Value);
        }

        static public Size MeasureText(this DrawItemEventArgs e,
            string text,
            Rectangle? bounds,
            Font font = null,
            TextFormatFlags? formatFlags = null)
        {
            if (string.IsNullOrWhiteSpace(text))
                return Size.Empty;
    
            bounds = bounds == null ? e.Bounds : bounds;
            font = font != null ? font : e.Font;
            formatFlags = formatFlags == null ? TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter: formatFlags;

            // Uses the same default flags as DrawText, so the measured size matches what DrawText
            // paints.
            return TextRenderer.MeasureText(e.Graphics, text, font, bounds.Value.Size, formatFlags.Value);
        }

        /// <summary>
        /// Unlike e.DrawBackground(), this fills the item's bounds with a caller-chosen colour
        /// rather than the event's BackColor.
        /// </summary>
        static public void DrawBackground(this DrawItemEventArgs e, Color backColor)
        {
            using (var back = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
        }

        /// <summary>
        /// Paints an item the way a plain list box would.
        /// </summary>
        static public void DrawDefault(this DrawItemEventArgs e, ListBox listBox)
        {
            e.DrawBackground();

            // The index can be -1, for example when an empty list draws its focus, so the text is
            // drawn only for a valid index. The background and focus rectangle are still drawn.
            if (listBox != null &&
                (e.Index >= 0 && e.Index < listBox.Items.Count))
            {
                // GetItemText applies the list's DisplayMember and formatting, not just ToString.
                TextRenderer.DrawText(e.Graphics,
                    listBox.GetItemText(listBox.Items[e.Index]),
                    e.Font,
                    e.Bounds,
                    e.ForeColor,
                    e.BackColor,
                    TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Paints any object by its ToString text with GDI+.
        /// </summary>
        static public void DrawDefault(this DrawItemEventArgs e, object drawItem)
        {
            e.DrawBackground();

            using (var brush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(drawItem?.ToString(), e.Font, brush, e.Bounds);
            }

            e.DrawFocusRectangle();
        }
    }
}
