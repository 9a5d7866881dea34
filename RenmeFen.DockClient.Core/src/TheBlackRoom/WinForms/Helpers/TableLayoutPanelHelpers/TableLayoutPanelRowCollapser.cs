namespace TheBlackRoom.WinForms.Helpers.TableLayoutPanelHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Hides and shows rows of a table layout panel. A hidden row gets zero height and its
    /// control is hidden; a shown row gets back its own size type and height, which SetHeight
    /// changes and ResetHeights returns to the panel's original values.
    /// </summary>
    public class TableLayoutPanelRowCollapser
    {
        class CollapsibleRow
        {
            public Control Control;
            public SizeType SizeType;
            public float DefaultHeight;
            public float Height;
            public bool Hidden;
        }

        readonly TableLayoutPanel _panel;
        readonly Dictionary<int, CollapsibleRow> _rows = new Dictionary<int, CollapsibleRow>();

        /// <summary>
        /// Raised after a row has been hidden, shown or resized.
        /// </summary>
        public event EventHandler RowsChanged;

        public TableLayoutPanelRowCollapser(TableLayoutPanel panel)
        {
            _panel = panel;
        }

        /// <summary>
        /// Makes the control's row collapsible and returns the row's index.
        /// </summary>
        public int AddCollapsibleRow(Control control)
        {
            int row = _panel.GetRow(control);
            var style = _panel.RowStyles[row];
            _rows[row] = new CollapsibleRow { Control = control, SizeType = style.SizeType, DefaultHeight = style.Height, Height = style.Height };
            return row;
        }

        public bool IsHidden(int row)
        {
            return _rows[row].Hidden;
        }

        public float GetHeight(int row)
        {
            return _rows[row].Height;
        }

        public void SetHeight(int row, int height)
        {
            _rows[row].Height = height;
            Apply(row);
        }

        public void ResetHeights()
        {
            foreach (var row in _rows.Values)
                row.Height = row.DefaultHeight;
            Apply(_rows.Keys.ToArray());
        }

        public void HideRow(int row)
        {
            _rows[row].Hidden = true;
            Apply(row);
        }

        public void ShowRow(int row)
        {
            _rows[row].Hidden = false;
            Apply(row);
        }

        public void ToggleRow(int row)
        {
            _rows[row].Hidden = !_rows[row].Hidden;
            Apply(row);
        }

        /// <summary>
        /// Shows the row and hides every other collapsible row.
        /// </summary>
        public void ShowOnlyRow(int row)
        {
            foreach (var pair in _rows)
                pair.Value.Hidden = pair.Key != row;
            Apply(_rows.Keys.ToArray());
        }

        void Apply(params int[] rows)
        {
            _panel.SuspendLayout();
            foreach (int index in rows)
            {
                var row = _rows[index];
                _panel.RowStyles[index] = row.Hidden ? new RowStyle(SizeType.Absolute, 0) : new RowStyle(row.SizeType, row.Height);
                row.Control.Visible = !row.Hidden;
            }
            _panel.ResumeLayout();
            RowsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
