namespace TheBlackRoom.WinForms.Extensions
{
    using System.Windows.Forms;

    public static class Control_UIThread
    {
        /// <summary>
        /// Runs the code on the control's UI thread and waits for it; on that thread it runs at
        /// once.
        /// </summary>
        public static void UIThread(this Control control, MethodInvoker code)
        {
            if (control.InvokeRequired)
                control.Invoke(code);
            else
                code();
        }
    }
}
