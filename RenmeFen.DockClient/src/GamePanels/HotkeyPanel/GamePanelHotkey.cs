using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GamePanels.Settings;
using RenmeFen.DockClient.Core.QuickKeys;
using RenmeFen.DockClient.GamePanels.HotkeyPanel;
using RenmeFen.DockClient.Properties;
using Common.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;

namespace RenmeFen.DockClient.GamePanels.HotkeyPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelHotkey : GamePanel
    {
        /// <summary>
        /// the button the user has selected on the hotkey panel for editing (i.e. added hotkey / clear hotkey)
        /// </summary>
        ToolStripButton _HotKeySelectedButton;

        public GamePanelHotkey()
        {
            InitializeComponent();

            this.SettingsManagerChanged += GamePanel_SettingsManagerChanged;
        }

        #region Game panel members

        /// <summary>
        /// Icon to show the panel when a toolbar button or menu item is clicked.
        /// </summary>
        public override Image ToolMenuImage => Resources.Animation_16x;

        /// <summary>
        /// How to display buttons on the main toolbar
        /// </summary>
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.None;

        private List<ToolStripButton> _HotkeyButtons = new List<ToolStripButton>();

        /// <summary>
        /// The settings page to use, just this one or other pages as well. Override in derived class if required
        /// </summary>
        protected override IEnumerable<SettingsPage> SettingsPages => new SettingsPage[]
            {
                this.gsHotkeyDisplay
            }
            .Concat(
                _HotkeyButtons.Select(x => QuickKey.GetQuickKeyID(x)).Select(x => QuickKey.GetSettings(x))
            );

        /// <summary>
        /// Returning null gives this panel no toolbar settings page of its own.
        /// </summary>
        protected override ToolbarSettingsPage CustomToolbarSettingsPage => null;

        private GameSettingsHotkeyDisplay gsHotkeyDisplay;

        /// <summary>
        /// Add given number of hotkeys to the panel
        /// </summary>
        /// <param name="hotkeyCount"></param>
        private void AddHotkeys(int hotkeyCount)
        {
            // In design mode no quick keys are created, so the designer shows an empty toolbar.
            if (this.InDesignMode)
            {
                return;
            }

            for (int s = 0; s < hotkeyCount; s++)
            {
                // create a quick key button
                ToolStripButton btnHotKey = QuickKey.CreateQuickKey(
                    $"hk{s+1}",
                    true,
                    "Hotkey Panel",
                    $"Hotkey {s+1}");

                // A button that could not be created is skipped, so the list may hold fewer
                // buttons than HotkeyCount and its indexes may not match the "hk" numbers.
                if(btnHotKey == null)
                {
                    continue;
                }

                btnHotKey.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnHotKey.Dock = DockStyle.Fill;
                btnHotKey.Margin = new Padding(1);
                // Buttons start checked.
                btnHotKey.Checked = true;

                // and add it to the toolbar
                this.tsHotkey.Items.Add(btnHotKey);
                _HotkeyButtons.Add(btnHotKey);
            }
        } // AddHotkeys()

        /// <summary>
        /// Layout the hotkey buttons
        /// </summary>
        private void LayoutHotkeys()
        {
            // With no buttons there is nothing to place, and the column clamp below would give 0
            // columns and then divide by zero.
            if(_HotkeyButtons.Count == 0)
            {
                return;
            }

            var tableLayout = this.tsHotkey.LayoutSettings as TableLayoutSettings;
            // Clamped to 1..button count, so a setting of 0 cannot divide by zero below and no
            // empty columns are reserved. Example: 10 buttons with ButtonsPerRow 4 gives 4 cols
            // and 3 rows.
            int cols = Math.Min(Math.Max(1, gsHotkeyDisplay.ButtonsPerRow), _HotkeyButtons.Count); // cols can't be 0 or more cols than buttons
            int rows = _HotkeyButtons.Count / cols;
            // Rounds the row count up so a partly filled last row still gets a row; 10 % 4 = 2
            // adds the third row.
            if (_HotkeyButtons.Count % cols > 0)
            {
                rows++;
            }

            // set the number of rows
            tableLayout.RowCount = rows;
            // Styles are cleared first because this runs again on every ButtonsPerRow change;
            // without it old styles would pile up beside the new ones.
            tableLayout.RowStyles.Clear();
            for (int s = 0; s < rows; s++)
            {
                // stretch them out
                tableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));
            }

            // set the number of cols
            tableLayout.ColumnCount = cols;
            tableLayout.ColumnStyles.Clear();
            for (int s = 0; s < cols; s++)
            {
                // stretch them out
                tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));
            }

            // set the position of each button in the table
            // fill up each col until row is full
            for (int s = 0; s < _HotkeyButtons.Count; s++)
            {
                // Row-major placement: button index 5 with 4 cols lands in column 1, row 1.
                tableLayout.SetCellPosition(_HotkeyButtons[s], new TableLayoutPanelCellPosition(s % cols, s / cols));
            }
        } // LayoutHotkeys()

        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    // The settings page must exist before AddHotkeys and LayoutHotkeys run, since
                    // both read HotkeyCount and ButtonsPerRow from it.
                    this.gsHotkeyDisplay = e.Instance.RequestSettingsPage<GameSettingsHotkeyDisplay>("hotkeydisplay");
                    this.gsHotkeyDisplay.SettingChanged += Settings_SettingsChanged;

                    // Buttons are created once per settings manager; a later HotkeyCount change
                    // does not add or remove buttons here.
                    AddHotkeys(this.gsHotkeyDisplay.HotkeyCount);
                    LayoutHotkeys();
                    break;

                case ChangeTypes.Removing:
                    this.gsHotkeyDisplay = null;

                    // Buttons are dropped from both the toolbar and the list so that SettingsPages
                    // and the layout stop listing them when the manager goes away.
                    this.tsHotkey.Items.Clear();
                    _HotkeyButtons.Clear();
                    break;
            } // switch

        } // GamePanel_SettingsManagerChanged()

        /// <summary>
        /// Override to change the default toolstrips being themed (i.e. add stuff)
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<ToolStrip> ApplyThemeToolStrip => base.ApplyThemeToolStrip.Concat(this.tsHotkey, this.cmsHotKey);

        /// <summary>
        /// The game theme has changed
        /// </summary>
        /// <param name="theme"></param>
        protected override void ThemeChanged(Core.GameSettings.GameSettingsThemeWindow theme, SettingChangedEventArgs e)
        {
            // change theme
            base.ThemeChanged(theme, e);

            // Only a font change is pushed to the buttons here; other theme settings are left to
            // the base class.
            if (e.SettingName == nameof(theme.Font))
            {
                // apply theme to buttons
                foreach (ToolStripItem item in this.tsHotkey.Items.OfType<ToolStripItem>())
                {
                    item.Font = theme.Font;
                }
            }
        } // ThemeChanged()

        /// <summary>
        /// called when hotkey display settings changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // Only events from the display page are handled, even though this handler is attached
            // in one place only.
            if(sender == gsHotkeyDisplay)
            {
                switch(e.SettingName)
                {
                    case nameof(gsHotkeyDisplay.ButtonsPerRow):
                        LayoutHotkeys();
                        break;

                    case nameof(gsHotkeyDisplay.ImageSize):
                        // ImageSize is cast straight to pixels and used for both width and height,
                        // so the images are always square.
                        int size = (int)this.gsHotkeyDisplay.ImageSize;
                        tsHotkey.ImageScalingSize = new System.Drawing.Size(size, size);
                        tsHotkey.PerformLayout();

                        foreach (ToolStripItem item in this.tsHotkey.Items.OfType<ToolStripItem>())
                        {
                            // doesn't refresh otherwise
                            item.ImageScaling = ToolStripItemImageScaling.None;
                            item.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                        }
                        break;

                    default:
                        break;
                } // switch
            } // if
        } // Settings_SettingsChanged()

        private void cmsHotKey_Opening(object sender, CancelEventArgs e)
        {
            // get the button selected by the user
            _HotKeySelectedButton = _HotkeyButtons.FirstOrDefault(x => x.Selected);

            // Cancelling stops the menu from showing over empty space or over a disabled button,
            // so the Edit and Clear handlers only run with a usable selection.
            if (_HotKeySelectedButton == null || !_HotKeySelectedButton.Enabled)
            {
                // no button selected, or it's not enabled
                e.Cancel = true;
            }
        } // cmsHotKey_Opening()

        /// <summary>
        /// Edit an already existing hotkey
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiEditQuickKey_Click(object sender, EventArgs e)
        {
            if (_HotKeySelectedButton == null)
            {
                return;
            }

            // get the quick key id from the button
            string quickKeyId = QuickKey.GetQuickKeyID(_HotKeySelectedButton);

            if (quickKeyId == null)
            {
                // The selection is cleared on every way out, so a later click cannot act on an old
                // button.
                _HotKeySelectedButton = null;
                return;
            }

            // clear the user's button choice
            _HotKeySelectedButton = null;

            // get settings of all the hotkeys
            IEnumerable<GameSettingsQuickKey> quickKeySettings = _HotkeyButtons.Select(x => QuickKey.GetQuickKeyID(x)).Select(x => QuickKey.GetSettings(x));

            var settings = playerSettingsManager.GetSettingsDisplay(quickKeySettings);
            var initialSettings = playerSettingsManager.GetSettingsDisplay(QuickKey.GetSettings(quickKeyId));

            // create a settings form
            var winSettings = new GamePanelSettings()
            {
                SettingsDisplay = settings,
                InitialSettingsDisplay = initialSettings,
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                Text = $"Hot Key Settings"
            };

            // and show it
            winSettings.ShowCenterToParent(this);
        } // tsmiEditQuickKey_Click()

        /// <summary>
        /// Clear a quick key's settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiClearQuickKey_Click(object sender, EventArgs e)
        {
            if(_HotKeySelectedButton == null)
            {
                return;
            }

            // get the quick key id
            string quickKeyId = QuickKey.GetQuickKeyID(_HotKeySelectedButton);

            // A button with no quick key id is left alone, but the selection is still cleared.
            if (quickKeyId != null)
            {
                // clear settings
                QuickKey.ClearQuickKey(quickKeyId);
            }

            // clear the user's button choice
            _HotKeySelectedButton = null;
        } // tsmiClearQuickKey_Click()

        #endregion Game panel members

        #region Auto-generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsHotkey = new TheBlackRoom.WinForms.Controls.ExtendedToolStrip();
            this.cmsHotKey = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiEditQuickKey = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiClearQuickKey = new System.Windows.Forms.ToolStripMenuItem();
            this.gwContent.SuspendLayout();
            this.cmsHotKey.SuspendLayout();
            this.SuspendLayout();
            // 
            // gwContent
            // 
            this.gwContent.Controls.Add(this.tsHotkey);
            this.gwContent.Size = new System.Drawing.Size(339, 373);
            // 
            // tsHotkey
            // 
            this.tsHotkey.AllowDrop = true;
            this.tsHotkey.ContextMenuStrip = this.cmsHotKey;
            this.tsHotkey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsHotkey.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsHotkey.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.tsHotkey.Location = new System.Drawing.Point(0, 0);
            this.tsHotkey.Name = "tsHotkey";
            this.tsHotkey.Padding = new System.Windows.Forms.Padding(1);
            this.tsHotkey.Size = new System.Drawing.Size(339, 373);
            this.tsHotkey.TabIndex = 7;
            this.tsHotkey.Text = "Hotkey Toolbar";
            // 
            // cmsHotKey
            // 
            this.cmsHotKey.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEditQuickKey,
            this.toolStripMenuItem3,
            this.tsmiClearQuickKey});
            this.cmsHotKey.Name = "cmsQuickBar";
            this.cmsHotKey.Size = new System.Drawing.Size(181, 76);
            this.cmsHotKey.Opening += new System.ComponentModel.CancelEventHandler(this.cmsHotKey_Opening);
            // 
            // tsmiEditQuickKey
            // 
            this.tsmiEditQuickKey.Image = global::RenmeFen.DockClient.Properties.Resources.Edit_16x;
            this.tsmiEditQuickKey.Name = "tsmiEditQuickKey";
            this.tsmiEditQuickKey.Size = new System.Drawing.Size(180, 22);
            this.tsmiEditQuickKey.Text = "&Edit Hotkey";
            this.tsmiEditQuickKey.Click += new System.EventHandler(this.tsmiEditQuickKey_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiClearQuickKey
            // 
            this.tsmiClearQuickKey.Image = global::RenmeFen.DockClient.Properties.Resources.Cancel_16x;
            this.tsmiClearQuickKey.Name = "tsmiClearQuickKey";
            this.tsmiClearQuickKey.Size = new System.Drawing.Size(180, 22);
            this.tsmiClearQuickKey.Text = "Clear Hotkey";
            this.tsmiClearQuickKey.Click += new System.EventHandler(this.tsmiClearQuickKey_Click);
            // 
            // GamePanelHotkey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 398);
            this.HideOnClose = true;
            this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Hidden;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GamePanelHotkey";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockTop;
            this.Text = "Hotkey Bar";
            this.Controls.SetChildIndex(this.gwContent, 0);
            this.gwContent.ResumeLayout(false);
            this.gwContent.PerformLayout();
            this.cmsHotKey.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private TheBlackRoom.WinForms.Controls.ExtendedToolStrip tsHotkey;
        private System.Windows.Forms.ContextMenuStrip cmsHotKey;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditQuickKey;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem tsmiClearQuickKey;

        #endregion Auto-generated code
    }
}
