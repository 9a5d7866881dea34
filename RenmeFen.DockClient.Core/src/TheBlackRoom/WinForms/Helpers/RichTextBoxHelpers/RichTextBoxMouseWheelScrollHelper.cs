namespace TheBlackRoom.WinForms.Helpers.RichTextBoxHelpers
{
    using System;
    using System.Windows.Forms;
    using TheBlackRoom.WinForms.Utility;

    public static class RichTextBoxMouseWheelScrollHelper
    {
        const int EM_LINESCROLL = 0xB6;

        /// <summary>
        /// MouseWheel handler for a rich text box: scrolls by the chosen amount and lets
        /// Control+wheel zoom only when allowZoom is set. Where the line scroll message is not
        /// available the box scrolls its own way.
        /// </summary>
        public static void RichTextBoxMouseWheelScroller(object sender, MouseEventArgs e, RichTextBoxMouseWheelScrollAmounts amount, bool allowZoom)
        {
            if (!(sender is RichTextBox richTextBox) || !(e is HandledMouseEventArgs handled))
                return;

            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                handled.Handled = !allowZoom;
                return;
            }

            if (amount == RichTextBoxMouseWheelScrollAmounts.Character)
            {
                int lines = -Math.Sign(e.Delta) * Math.Max(1, Math.Abs(e.Delta) / SystemInformation.MouseWheelScrollDelta);
                handled.Handled = NativeMethods.SendMessage(richTextBox, EM_LINESCROLL, IntPtr.Zero, (IntPtr)lines) != IntPtr.Zero;
            }
        }
    }
}
