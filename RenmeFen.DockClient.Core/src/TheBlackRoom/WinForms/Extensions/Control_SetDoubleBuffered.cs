namespace TheBlackRoom.WinForms.Extensions
{
    using System.Reflection;
    using System.Windows.Forms;

    public static class Control_SetDoubleBuffered
    {
        /// <summary>
        /// Sets the control's protected DoubleBuffered property, which stops flicker on redraw.
        /// </summary>
        public static void SetDoubleBuffered(this Control control, bool value = true)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, value, null);
        }
    }
}
