using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility.Controls
{
    /// <summary>
    /// A label showing Value out of MaxValue as a bar with the numbers written on it; subclasses
    /// do the drawing.
    /// </summary>
    public abstract class BarLabelBase : Control
    {
        private float _Value;
        private float _MaxValue = 100F;
        private bool _DrawBorder;
        private string _LabelFormat = "{0:n0} / {1:n0}";

        protected BarLabelBase()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public float Value
        {
            get => _Value;
            set { if (_Value != value) { _Value = value; Invalidate(); } }
        }

        public float MaxValue
        {
            get => _MaxValue;
            set { if (_MaxValue != value) { _MaxValue = value; Invalidate(); } }
        }

        public bool DrawBorder
        {
            get => _DrawBorder;
            set { _DrawBorder = value; Invalidate(); }
        }

        /// <summary>
        /// Format of the text, {0} is Value and {1} is MaxValue.
        /// </summary>
        public string LabelFormat
        {
            get => _LabelFormat;
            set { _LabelFormat = value; Invalidate(); }
        }

        public string DisplayText => string.Format(LabelFormat ?? string.Empty, Value, MaxValue);

        /// <summary>
        /// Filled part of the bar from 0 to 1; an empty or negative maximum gives 0.
        /// </summary>
        protected float Fraction => MaxValue <= 0 ? 0 : System.Math.Max(0, System.Math.Min(1, Value / MaxValue));
    }
}
