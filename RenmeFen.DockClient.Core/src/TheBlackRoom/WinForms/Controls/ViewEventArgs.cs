namespace TheBlackRoom.WinForms.Controls
{
    using System;
    using System.Windows.Forms;

    public class ViewEventArgs : EventArgs
    {
        public ViewEventArgs(View view)
        {
            View = view;
        }

        /// <summary>
        /// The view the list has changed to.
        /// </summary>
        public View View { get; }
    }
}
