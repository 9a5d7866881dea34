using System;
using System.Drawing;

namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// Carries a scale factor: horizontal in Width, vertical in Height.
    /// </summary>
    public class FormScaleFactorEventArgs : EventArgs
    {
        public FormScaleFactorEventArgs(SizeF scaleFactor)
        {
            ScaleFactor = scaleFactor;
        }

        public SizeF ScaleFactor { get; }
    }
}
