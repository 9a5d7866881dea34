using Common.Settings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.GamePanels.Settings
{
    /// <summary>
    /// Settings window: the given pages listed by group on the left, the chosen page's settings in
    /// a property grid on the right. Changes apply (and are saved) as they are made.
    /// </summary>
    public class GamePanelSettings : Form
    {
        private readonly TreeView tvPages = new TreeView() { Dock = DockStyle.Left, Width = 200, HideSelection = false };
        private readonly PropertyGrid pgSettings = new PropertyGrid() { Dock = DockStyle.Fill, ToolbarVisible = false };

        public GamePanelSettings()
        {
            Size = new Size(640, 480);
            ShowInTaskbar = false;
            Controls.Add(pgSettings);
            Controls.Add(new Splitter() { Dock = DockStyle.Left });
            Controls.Add(tvPages);
            tvPages.AfterSelect += (s, e) => pgSettings.SelectedObject = (e.Node.Tag as SettingsPageDisplay)?.Page;
        }

        /// <summary>
        /// The pages to list (SettingsManager.SettingsDisplay or GetSettingsDisplay(pages)).
        /// </summary>
        public IEnumerable<SettingsPageDisplay> SettingsDisplay { get; set; }

        /// <summary>
        /// The page selected when the window opens; the first page when unset.
        /// </summary>
        public SettingsPageDisplay InitialSettingsDisplay { get; set; }

        /// <summary>
        /// Shows the window (not modal) centred on the owner.
        /// </summary>
        public void ShowCenterToParent(IWin32Window owner)
        {
            if (owner is Control control)
            {
                var bounds = control.RectangleToScreen(control.ClientRectangle);
                // Kept on the owner's screen, as CenterToParent does: an owner at the screen's edge
                // would put the caption out of reach.
                var screen = Screen.FromControl(control).WorkingArea;
                StartPosition = FormStartPosition.Manual;
                Location = new Point(Math.Max(screen.X, Math.Min(bounds.X + (bounds.Width - Width) / 2, screen.Right - Width)),
                    Math.Max(screen.Y, Math.Min(bounds.Y + (bounds.Height - Height) / 2, screen.Bottom - Height)));
            }
            Show(owner);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            foreach (var group in (SettingsDisplay ?? Enumerable.Empty<SettingsPageDisplay>()).GroupBy(x => x.GroupName))
            {
                var groupNode = tvPages.Nodes.Add(group.Key);
                foreach (var display in group)
                {
                    var node = groupNode.Nodes.Add(display.DisplayName);
                    node.Tag = display;
                    if (display == InitialSettingsDisplay || tvPages.SelectedNode == null)
                        tvPages.SelectedNode = node;
                }
            }
            tvPages.ExpandAll();
        }
    }
}
