/*
 * Drawing helpers for owner-drawn TreeView nodes, called with the DrawTreeNodeEventArgs of a
 * DrawNode handler. DrawString and MeasureString use GDI+ through e.Graphics, while DrawText and
 * MeasureText use GDI through TextRenderer; measuring with the method that matches the draw method
 * keeps sizes consistent. Each fills missing arguments the same way: bounds from e.Bounds, and the
 * font from the node's NodeFont, else the tree view's Font. Blank or whitespace-only text draws
 * nothing and measures as empty.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common.WinForms {
  public static class TreeViewExtensions {
    public static void DrawString(this DrawTreeNodeEventArgs e,  string text, Rectangle? bounds, Font font = null, Color? foreColor = null, StringFormat stringFormat = null) {
      if (string.IsNullOrWhiteSpace(text)) {
        return;
      }
      if (!bounds.HasValue) {
        bounds = e.Bounds;
      }
      if (font == null) {
        font = e.Node?.NodeFont ?? e.Node?.TreeView?.Font;
      }
      if (!foreColor.HasValue) {
        // A node with no colour of its own has the empty colour, so the tree view's is used.
        foreColor = e.Node != null && !e.Node.ForeColor.IsEmpty ? e.Node.ForeColor : e.Node?.TreeView?.ForeColor ?? SystemColors.WindowText;
      }

      // The brush is disposed after each call, so nothing is kept between draws.
      using (var foreBrush = new SolidBrush(foreColor.Value)) {
        e.Graphics.DrawString(text, font, foreBrush, bounds.Value, stringFormat);
      }
    }

    public static SizeF MeasureString(this DrawTreeNodeEventArgs e, string text, Rectangle? bounds, Font font = null, StringFormat stringFormat = null) {
      if (string.IsNullOrWhiteSpace(text)) {
        return SizeF.Empty;
      }

      if (!bounds.HasValue) {
        bounds = e.Bounds;
      }

      if (font == null) {
        font = e.Node?.NodeFont ?? e.Node?.TreeView?.Font;
      }

      // Measurement is limited to the size of bounds, so text wider than bounds is measured as
      // wrapped lines.
      return e.Graphics.MeasureString(text, font, bounds.Value.Size, stringFormat);
    }

    public static void DrawText(this DrawTreeNodeEventArgs e, string text, Rectangle? bounds, Font font = null, Color? foreColor = null, Color? backColor = null, TextFormatFlags? formatFlags = null) {
      if (string.IsNullOrWhiteSpace(text)) {
        return;
      }
      if (!bounds.HasValue) {
        bounds = e.Bounds;
      }
      if (font == null) {
        font = e.Node?.NodeFont ?? e.Node?.TreeView?.Font;
      }
      if (!foreColor.HasValue) {
        // A node with no colour of its own has the empty colour, so the tree view's is used.
        foreColor = e.Node != null && !e.Node.ForeColor.IsEmpty ? e.Node.ForeColor : e.Node?.TreeView?.ForeColor ?? SystemColors.WindowText;
      }
      if (!backColor.HasValue) {
        // Color is a value type, so the node's BackColor is used whenever there is a node, even if
        // that colour is empty. The tree view's colour, and then SystemColors.Control, apply only
        // when e.Node is null.
        backColor = e.Node?.BackColor ?? e.Node?.TreeView?.BackColor ?? SystemColors.Control;
      }
      if (!formatFlags.HasValue) {
        // SingleLine with VerticalCenter is also MeasureText's default, so drawing and measuring
        // agree when no flags are passed.
        formatFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
      }

      TextRenderer.DrawText(e.Graphics, text, font, bounds.Value, foreColor.Value, backColor.Value, formatFlags.Value);
    }

    public static Size MeasureText(this DrawTreeNodeEventArgs e, string text, Rectangle? bounds, Font font = null, TextFormatFlags? formatFlags = null) {
      if (string.IsNullOrWhiteSpace(text)) {
        return Size.Empty;
      }
      if (!bounds.HasValue) {
        bounds = e.Bounds;
      }
      if (font == null) {
        font = e.Node?.NodeFont ?? e.Node?.TreeView?.Font;
      }
      if (!formatFlags.HasValue) {
        formatFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
      }

      return TextRenderer.MeasureText(e.Graphics, text, font, bounds.Value.Size, formatFlags.Value);
    }

    public static void DrawBackground(this DrawTreeNodeEventArgs e, Color backColor) {
      using (var backBrush = new SolidBrush(backColor)) {
        // Fills all of e.Bounds, whatever bounds the text helpers use, and paints over anything
        // already drawn there, so call it before drawing text.
        e.Graphics.FillRectangle(backBrush, e.Bounds);
      }
    }
  }
}
