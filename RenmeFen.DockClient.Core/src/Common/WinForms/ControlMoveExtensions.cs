/*
 * Lets any control act as a drag handle for its form. A plain left-button press moves the form,
 * and a Shift+left-button press resizes it from the bottom-right corner. Each handler releases
 * mouse capture and then sends the form a non-client mouse-down with a hit-test code, so Windows
 * runs its own move or size loop.
 */
namespace Common.WinForms
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public static class ControlMoveExtensions
    {
        /// <summary>
        /// The hit-test codes mean a press on the caption (move) or on the bottom-right corner
        /// (resize).
        /// </summary>
        public const Int32 WM_NCLBUTTONDOWN = 0xA1;
        public const Int32 HT_CAPTION = 0x2;
        public const Int32 HTBOTTOMRIGHT = 17;


        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        

        /// <summary>
        /// Each call adds another subscription, so calling it twice on one control runs the handler
        /// twice.
        /// </summary>
        static public void EnableMoveFormOnMouseDown(this Control control)
        {
            control.MouseDown += Control_MouseDownMove;
        }

        static void Control_MouseDownMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Requiring no modifier keys keeps a Shift press free for the resize handler, so both
            // can be enabled on one control without clashing.
            if (Control.ModifierKeys != Keys.None)
                return;

            if (!(sender is Control control))
                return;

            Form form = control.FindForm();
            if (form == null)
                return;

            // Mouse capture is released first so the window manager can take over the drag.
            // Under Mono user32 has no ReleaseCapture, and the form stays where it is.
            try { ReleaseCapture(); } catch (EntryPointNotFoundException) { return; }
            // The message goes to the form's handle, not the control's, so the whole window moves.
            SendMessage(form.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }


        static public void EnableResizeFormOnMouseDown(this Control control)
        {
            control.MouseDown += Control_MouseDownResize;
        }

        static void Control_MouseDownResize(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Only Shift is tested here, so Shift with Ctrl also resizes.
            if (!Control.ModifierKeys.HasFlag(Keys.Shift))
                return;

            if (!(sender is Control control))
                return;

            Form form = control.FindForm();
            if (form == null)
                return;

            try { ReleaseCapture(); } catch (EntryPointNotFoundException) { return; }
            SendMessage(form.Handle, WM_NCLBUTTONDOWN, HTBOTTOMRIGHT, 0);
        }
    }
}
