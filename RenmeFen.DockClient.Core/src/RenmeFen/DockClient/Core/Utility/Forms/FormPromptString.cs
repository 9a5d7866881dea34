using System.Drawing;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility.Forms
{
    /// <summary>
    /// A small modal window asking for one line of text.
    /// </summary>
    public static class FormPromptString
    {
        /// <summary>
        /// Returns the text entered, or null when cancelled. A maxLength of 0 sets no limit.
        /// </summary>
        public static string PromptString(IWin32Window owner, string prompt, string initial, int maxLength = 0)
        {
            // The flag is dropped because null alone marks a cancel.
            return Prompt(owner, prompt, initial, maxLength, false, out _);
        }

        /// <summary>
        /// hidden masks the input with the system password character. cancelled is set on every
        /// path.
        /// </summary>
        internal static string Prompt(IWin32Window owner, string prompt, string initial, int maxLength, bool hidden, out bool cancelled)
        {
            using (var form = new Form()
            {
                Text = BuildInfo.ProgramName,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
            })
            {
                var layout = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
                // A height of 0 leaves height free, so long prompts wrap at the input's 360-pixel
                // width and grow downward.
                var label = new Label() { Text = prompt, AutoSize = true, MaximumSize = new Size(360, 0) };
                // TextBox rejects a negative MaxLength with an exception.
                var input = new TextBox() { Text = initial ?? string.Empty, Width = 360, MaxLength = maxLength, UseSystemPasswordChar = hidden };
                var buttons = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Width = 360 };
                var cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
                // With right-to-left flow, Cancel, which is added first, sits rightmost.
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                layout.Controls.AddRange(new Control[] { label, input, buttons });
                form.Controls.Add(layout);
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                // Anything but OK, including the title bar close, counts as cancelled. OK with an
                // empty box returns "", not null.
                cancelled = form.ShowDialog(owner) != DialogResult.OK;
                return cancelled ? null : input.Text;
            }
        }
    }
}
