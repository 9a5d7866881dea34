namespace TheBlackRoom.WinForms.Utility
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// user32 calls. They are made on Windows only; elsewhere (Mono on Linux) they do nothing.
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageNative(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends the message to the control's window and returns the result; IntPtr.Zero when
        /// not on Windows.
        /// </summary>
        public static IntPtr SendMessage(Control control, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return IntPtr.Zero;

            return SendMessageNative(control.Handle, msg, wParam, lParam);
        }
    }
}
