namespace TheBlackRoom.WinForms.Extensions
{
    using System.Linq;
    using System.Windows.Forms;

    public static class Control_UIThread
    {
        /// <summary>
        /// Runs the code on the control's UI thread and waits for it; on that thread it runs at
        /// once. A control without a window handle (a hidden panel can lose it) goes through the
        /// first window that has one.
        /// </summary>
        public static void UIThread(this Control control, MethodInvoker code)
        {
            if (control.InvokeRequired)
                (control.IsHandleCreated ? control
                    : Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.IsHandleCreated) ?? control).Invoke(code);
            else
                code();
        }
    }
}
