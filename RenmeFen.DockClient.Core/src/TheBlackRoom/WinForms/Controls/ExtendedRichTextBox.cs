namespace TheBlackRoom.WinForms.Controls
{
    using System;
    using System.ComponentModel;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Rich text box with RTF helpers. When its window is created again (e.g. on re-docking) the
    /// box restores its text from RTF, losing zoom and scroll position; TextFormattingRestored
    /// then lets the owner apply its own again.
    /// </summary>
    public class ExtendedRichTextBox : RichTextBox
    {
        bool _handleCreated;

        [Category("Property Changed")]
        public event EventHandler TextFormattingRestored;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_handleCreated)
                TextFormattingRestored?.Invoke(this, EventArgs.Empty);
            _handleCreated = true;
        }

        /// <summary>
        /// Appends RTF text at the end, keeping its formatting.
        /// </summary>
        public void AppendRtf(string rtf)
        {
            Select(TextLength, 0);
            SelectedRtf = rtf;
        }

        /// <summary>
        /// Sets every font size in the text to the given size in points; styles and text are kept.
        /// The last line's \par is dropped, as setting Rtf ends the text with a paragraph of its own
        /// (Mono's Rtf ends every line with \par, and would gain an empty line each time).
        /// </summary>
        public void SetRtfFontSize(float size)
        {
            int start = SelectionStart, length = SelectionLength;
            Rtf = Regex.Replace(Regex.Replace(Rtf, @"\\fs\d+", @"\fs" + (int)Math.Round(size * 2)), @"\\par\s*}\s*$", "}");
            Select(start, length);
        }

        /// <summary>
        /// Puts the caret at the start and scrolls the first line into view.
        /// </summary>
        public void ScrollToTop()
        {
            Select(0, 0);
            ScrollToCaret();
        }
    }
}
