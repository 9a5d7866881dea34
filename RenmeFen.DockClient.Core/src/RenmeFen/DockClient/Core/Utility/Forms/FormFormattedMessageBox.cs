using System.Drawing;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility.Forms
{
    /// <summary>
    /// A message box whose text takes the game's markup ([b], [i] ...).
    /// </summary>
    public static class FormFormattedMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            // Centres on the owner when there is one, otherwise on the screen.
            using (var form = new Form()
            {
                Text = caption,
                ClientSize = new Size(440, 260),
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
            })
            {
                var rtb = new RichTextBox()
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    BorderStyle = BorderStyle.None,
                    BackColor = SystemColors.Window,
                    DetectUrls = false,
                };
                // The markup renders in the form's own font and window text colour, so plain text
                // matches the rest of the UI.
                rtb.Rtf = TextFormat.FormatToRtf(text, SystemColors.WindowText, form.Font.Name, form.Font.SizeInPoints);
                var ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                // The extra 8 pixels is the 4-pixel padding above and below the button.
                var bottom = new Panel() { Dock = DockStyle.Bottom, Height = ok.Height + 8, Padding = new Padding(4) };
                bottom.Controls.Add(ok);
                // The Fill box is added first so the bottom panel is laid out first and keeps its
                // strip.
                form.Controls.Add(rtb);
                form.Controls.Add(bottom);
                form.AcceptButton = ok;
                // Enter and Escape both close with OK. Closing from the title bar gives Cancel.
                form.CancelButton = ok;

                return form.ShowDialog(owner);
            }
        }
    }
}
