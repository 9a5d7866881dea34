/*
 * Runs the main window of a docking game client. It ties one game instance to the global settings
 * and theme managers, the game plugins and the game panels, builds the menus and toolbars from
 * game data, and saves, loads and resets dock layouts. Key messages pass first through an
 * application message filter and a raw-input handler, which rewrite number-pad keys and swallow
 * paired synthetic Shift events. The result goes into Globals.AdjustedKeyData, which
 * ProcessCmdKey, OnKeyDown and OnKeyUp forward to the game instance. The constructor loads data
 * and settings, Load registers events, plugins, panels and the first layout, and Shown opens the
 * server chooser; server events then drive the login dialogs, per-character layout and player
 * settings, and reconnecting after a disconnect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Common.Docking;

using Common.Settings;

using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GamePanelDataBuilder;
using RenmeFen.DockClient.Core.GamePlugins;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.DockClient.Core.QuickKeys;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.DockClient.Core.Utility.Forms;

using RenmeFen.DockClient.Data;
using RenmeFen.DockClient.GameDialogs;
using RenmeFen.DockClient.GameSettings;

using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol.MessageHandler;

using WeifenLuo.WinFormsUI.Docking;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.WinForms.Extensions;
using Common.WinForms;

namespace RenmeFen.DockClient.Forms
{
    public partial class FormMain : Form, IMessageFilter
    {
        #region Keyboard Handling

        /// <summary>
        /// Created in OnHandleCreated once a window handle exists, and fed every window message
        /// from WndProc. It stays null until then.
        /// </summary>
        private TheBlackRoom.WinForms.Keyboard.RawInput rawInput;

        /// <summary>
        /// Number of Shift-up key messages still to be swallowed by PreFilterMessage. The raw-input
        /// handler raises it when a synthetic Shift goes down.
        /// </summary>
        private uint skipShiftUp = 0;
        /// <summary>
        /// Number of Shift-down key messages still to be swallowed by PreFilterMessage. The
        /// raw-input handler raises it when a synthetic Shift goes up.
        /// </summary>
        private uint skipShiftDown = 0;
        /// <summary>
        /// Count of Shift presses that are still down and did not come from either physical Shift
        /// key. While it is non-zero, AdjustNumberPadKeyData treats key messages as arriving inside
        /// a synthetic Shift.
        /// </summary>
        private uint keysInFakeShift = 0;

        /// <summary>
        /// Chooses what AdjustNumberPadKeyData does inside a synthetic Shift with Num Lock on.
        /// Unshift returns the key data unchanged. Shift remaps navigation keys to number-pad keys
        /// and adds Shift. Ignore remaps them but keeps the original modifiers.
        /// </summary>
        private enum NumberPadAdjustmentModes
        {
            Unshift,
            Shift,
            Ignore,
        }

        /// <summary>
        /// Starts as Shift, and nothing in this file assigns it again, so remapped number-pad keys
        /// get Shift added.
        /// </summary>
        private NumberPadAdjustmentModes NumlockMode { get; set; } = NumberPadAdjustmentModes.Shift;

        /// <summary>
        /// When false, keysInFakeShift is still counted but no Shift messages are scheduled to be
        /// swallowed, so PreFilterMessage passes them all through.
        /// </summary>
        private bool SkipFakeShiftKeyPresses { get; set; } = true;

        //Hook message handlers for keyboard presses so we can get the raw events
        private void InitKeyboardHandler()
        {
            // The filter lets PreFilterMessage see key messages for every window on this thread
            // before they are dispatched, including those sent to docked panels and float windows.
            Application.AddMessageFilter(this);

            // The filter is removed when the form closes, so the application stops routing
            // messages to a closed form.
            FormClosed += (s, e) =>
            {
                Application.RemoveMessageFilter(this);
            };
        }

        /// <summary>
        /// Raw input needs the window handle, so it is registered here rather than in the
        /// constructor.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            rawInput = new TheBlackRoom.WinForms.Keyboard.RawInput(this, true);
            rawInput.RawInputKeyboard += rawInput_RawInputKeyboard;
        }

        /// <summary>
        /// Only Shift events are examined, and the scan code separates physical Shift keys from
        /// synthetic ones. A synthetic Shift going down schedules one Shift-up message to be
        /// skipped and raises keysInFakeShift. A synthetic Shift going up schedules one Shift-down
        /// to be skipped and lowers it. Example: synthetic down then synthetic up leaves
        /// skipShiftUp 1, skipShiftDown 1 and keysInFakeShift 0, so the next Shift-up and
        /// Shift-down messages are each swallowed once.
        /// </summary>
        private void rawInput_RawInputKeyboard(object sender, TheBlackRoom.WinForms.Keyboard.RawInputKeyboardEventArgs e)
        {
            if (e.Key == Keys.ShiftKey)
            {
                bool isShiftKey = (e.ScanCode == 0x2A) ||   //Left Shift
                                    (e.ScanCode == 0x36);   //Right Shift

                // Inside the Up branch this equals FlagsKeyBreak, because the first comparison is
                // then true.
                bool isKeyUp = (e.KeyState == TheBlackRoom.WinForms.Keyboard.RawInputKeyStates.Up) == e.FlagsKeyBreak;

                if (e.KeyState == TheBlackRoom.WinForms.Keyboard.RawInputKeyStates.Down)
                {
                    if (!isShiftKey)
                    {
                        if (SkipFakeShiftKeyPresses)
                            ++skipShiftUp;
                        ++keysInFakeShift;
                    }
                }
                else if (e.KeyState == TheBlackRoom.WinForms.Keyboard.RawInputKeyStates.Up)
                {
                    // A physical Shift release with the break flag is also counted as ending a
                    // synthetic Shift, but only while the count is above zero.
                    if (!isShiftKey || (isKeyUp && keysInFakeShift > 0))
                    {
                        if (SkipFakeShiftKeyPresses)
                            ++skipShiftDown;
                        --keysInFakeShift;
                    }
                    else
                    {
                        // Any other physical Shift release clears the count, so later keys are no
                        // longer treated as arriving inside a synthetic Shift.
                        if (keysInFakeShift > 0)
                            keysInFakeShift = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The base handler runs first, then raw input gets the same message. The null check covers
        /// messages that arrive before OnHandleCreated has created rawInput.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            rawInput?.HandleWndProc(m);
        }

        /// <summary>
        /// Returning true discards the message and false lets it go on. HandleKeyPress returns
        /// false, so every key message except a scheduled Shift skip is dispatched normally. The
        /// lasting effects are the updated skip counters and the stored Globals.AdjustedKeyData.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message msg)
        {
            Keys keyData;

            switch (msg.Msg)
            {
                case 0x100:     //WM_KEYDOWN
                case 0x104:     //WM_SYSKEYDOWN
                    // WParam carries the virtual key. OR-ing in the current ModifierKeys gives the
                    // same Keys combination that WinForms reports to key handlers.
                    keyData = (Keys)((int)msg.WParam) | ModifierKeys;

                    // Each swallowed Shift-down uses up one scheduled skip. Example: with
                    // skipShiftDown at 1, the next Shift-down returns true and the counter drops
                    // to 0, so the one after that passes through.
                    if ((skipShiftDown > 0) && ((keyData & Keys.KeyCode) == Keys.ShiftKey))
                    {
                        skipShiftDown--;
                        return true;
                    }

                    // Num Lock state and whether a synthetic Shift is in progress are read at the
                    // moment the message is filtered.
                    keyData = AdjustNumberPadKeyData(msg, keyData, IsKeyLocked(Keys.NumLock), (this.keysInFakeShift != 0), this.NumlockMode);

                    return HandleKeyPress(keyData, true);

                case 0x101:     //WM_KEYUP
                case 0x105:     //WM_SYSKEYUP

                    keyData = (Keys)((int)msg.WParam) | ModifierKeys;

                    // Shift-up messages mirror the key-down case, using skipShiftUp instead.
                    if ((skipShiftUp > 0) && ((keyData & Keys.KeyCode) == Keys.ShiftKey))
                    {
                        skipShiftUp--;
                        return true;
                    }

                    keyData = AdjustNumberPadKeyData(msg, keyData, IsKeyLocked(Keys.NumLock), (this.keysInFakeShift != 0), this.NumlockMode);

                    return HandleKeyPress(keyData, false);
            }

            return false;
        }

        /// <summary>
        /// Returns the key data unchanged unless Num Lock is on, a synthetic Shift is active and
        /// the mode is not Unshift. The raw message is parsed for its extended-key flag. Only keys
        /// without that flag and without Shift already set are remapped. Example: in Shift mode, a
        /// non-extended End becomes NumPad1 | Shift; in Ignore mode it becomes plain NumPad1.
        /// </summary>
        private static Keys AdjustNumberPadKeyData(Message msg, Keys keyData, bool numLock, bool inFakeShift, NumberPadAdjustmentModes adjustmentMode)
        {
            if ((numLock == false) || (inFakeShift == false) || (adjustmentMode == NumberPadAdjustmentModes.Unshift))
                return keyData;

            Keys key = keyData & Keys.KeyCode;
            Keys modifiers = keyData & Keys.Modifiers;

            // If the message cannot be parsed, the key data passes through unadjusted.
            if (!TheBlackRoom.WinForms.Keyboard.KeyboardUtility.ParseKeyboardMessage(msg,
                                                                                        Keys.None,
                                                                                        out _,
                                                                                        out _,
                                                                                        out TheBlackRoom.WinForms.Keyboard.KeyboardUtility.KeystrokeFlags flags,
                                                                                        out _))
                return keyData;

            // A key that already carries Shift in its modifiers is left untouched, whatever the
            // mode.
            if (!flags.HasFlag(TheBlackRoom.WinForms.Keyboard.KeyboardUtility.KeystrokeFlags.ExtendedKey) && !modifiers.HasFlag(Keys.Shift))
            {
                switch (key)
                {
                    case Keys.Delete: key = Keys.Decimal; break;
                    case Keys.Insert: key = Keys.NumPad0; break;
                    case Keys.End: key = Keys.NumPad1; break;
                    case Keys.Down: key = Keys.NumPad2; break;
                    case Keys.Next: key = Keys.NumPad3; break;
                    case Keys.Left: key = Keys.NumPad4; break;
                    case Keys.Clear: key = Keys.NumPad5; break;
                    case Keys.Right: key = Keys.NumPad6; break;
                    case Keys.Home: key = Keys.NumPad7; break;
                    case Keys.Up: key = Keys.NumPad8; break;
                    case Keys.Prior: key = Keys.NumPad9; break;

                    // These four keys match a case but are left as they are.
                    case Keys.Select: /* undefined */ break;
                    case Keys.Print: /* undefined */ break;
                    case Keys.Execute: /* undefined */ break;
                    case Keys.Snapshot: /* undefined */ break;
                }

                // Only Shift mode adds the Shift modifier. Ignore mode keeps the remapped key with
                // its original modifiers.
                if (adjustmentMode == NumberPadAdjustmentModes.Shift)
                {
                    modifiers |= Keys.Shift;
                }

                // Rebuilds the key data from the possibly remapped key and the possibly extended
                // modifiers.
                keyData = key | modifiers;
            }

            return keyData;
        }

        /// <summary>
        /// Stores the adjusted key combination. ProcessCmdKey, OnKeyDown and OnKeyUp read it
        /// instead of their own keyData argument, which is how the number-pad rewrite reaches the
        /// game. It returns false so the filter never consumes the message here.
        /// </summary>
        private bool HandleKeyPress(Keys keyData, bool keyDown)
        {
            Globals.AdjustedKeyData = keyData;

            //FormMain --> ProcessCmdKey --> GameInstance --> GameKeybindManager

            return false;
        }

        #endregion

        #region Quick Keys

        /// <summary>
        /// Lays out the quick-key toolbar as a table with one row and twelve columns, all with the
        /// same percentage, so the buttons share the width evenly. It then hooks theming for
        /// quick-key command menus.
        /// </summary>
        private void InitializeQuickKeys()
        {
            var tlpSettings = toolStripQuickKeys.LayoutSettings as TableLayoutSettings;

            // One row at 100 percent makes each button fill the toolbar's height.
            tlpSettings.RowCount = 1;
            tlpSettings.RowStyles.Clear();
            tlpSettings.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

            const int QuickKeyButtonCount = 12;

            tlpSettings.ColumnCount = QuickKeyButtonCount;
            tlpSettings.ColumnStyles.Clear();
            // Each column gets the same 100 percent style, so the twelve columns split the width
            // equally. SetCellPosition puts button i in column i of row 0.
            for (int i = 0; i < QuickKeyButtonCount; i++)
            {
                // Button labels count from one, so the first button reads "1" and the last "12".
                var qkItem = QuickKey.CreateQuickKey(string.Format("{0}", i + 1), true, null, null);
                qkItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                qkItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                qkItem.Dock = DockStyle.Fill;
                qkItem.Margin = new Padding(3, 3, 2, 6);
                qkItem.Checked = true;

                tlpSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

                toolStripQuickKeys.Items.Add(qkItem);
                tlpSettings.SetCellPosition(qkItem, new TableLayoutPanelCellPosition(i, 0));
            }

            // Lays the toolbar out again now that all twelve buttons and their cell positions are
            // set.
            toolStripQuickKeys.PerformLayout();

            // This static event fires for every quick key. The current dock theme is applied to
            // the menu it shows, and the null checks skip theming when no dock panel or theme is
            // set.
            QuickKey.QuickKeyShowCommandsContextMenu += (s, e) =>
            {
                this.dpMain?.Theme?.ApplyToEx(e.QuickKeyContextMenuStrip);
            };
        }

        /// <summary>
        /// The right-clicked button is captured here, before the menu opens, so the Edit and Clear
        /// handlers know which quick key to act on. The menu is cancelled when no enabled button is
        /// selected.
        /// </summary>
        private void cmsQuickKey_Opening(object sender, CancelEventArgs e)
        {
            _QuickKeySelectedButton = toolStripQuickKeys.Items.OfType<ToolStripButton>().FirstOrDefault(x => x.Selected);

            if ((_QuickKeySelectedButton == null) || (!_QuickKeySelectedButton.Enabled))
                e.Cancel = true;
        }

        /// <summary>
        /// Set by cmsQuickKey_Opening and reset to null by the Edit and Clear handlers once they
        /// have used it.
        /// </summary>
        private ToolStripButton _QuickKeySelectedButton = null;

        /// <summary>
        /// Opens a non-modal settings window for the chosen quick key. All quick keys' settings are
        /// supplied as the display, and the chosen key's settings are supplied as the initial
        /// selection.
        /// </summary>
        private void tsmiEditQuickKey_Click(object sender, EventArgs e)
        {
            if (_QuickKeySelectedButton == null)
                return;

            // A null ID means the button is not a quick key, so the selection is dropped and
            // nothing is shown.
            string ID = QuickKey.GetQuickKeyID(_QuickKeySelectedButton);
            if (ID == null)
            {
                _QuickKeySelectedButton = null;
                return;
            }

            _QuickKeySelectedButton = null;

            // A lazy query that GetSettingsDisplay enumerates, giving one settings entry per
            // ToolStripButton on the quick-key toolbar in toolbar order.
            var qkSettings = toolStripQuickKeys.Items.OfType<ToolStripButton>()
                                                .Select(x => QuickKey.GetQuickKeyID(x))
                                                .Select(x => QuickKey.GetSettings(x));

            var settings = playerSettingsManager.GetSettingsDisplay(qkSettings);

            var initialSettings = playerSettingsManager.GetSettingsDisplay(QuickKey.GetSettings(ID));

            var manager = new Core.GamePanels.Settings.GamePanelSettings()
            {
                SettingsDisplay = settings,
                InitialSettingsDisplay = initialSettings,
            };

            manager.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            manager.Text = "Quick Key Settings";

            manager.ShowCenterToParent(this);
        }

        /// <summary>
        /// Clears the chosen quick key by its ID. The stored selection is reset whether or not an
        /// ID was found.
        /// </summary>
        private void tsmiClearQuickKey_Click(object sender, EventArgs e)
        {
            if (_QuickKeySelectedButton == null)
                return;

            string ID = QuickKey.GetQuickKeyID(_QuickKeySelectedButton);
            if (ID != null)
                QuickKey.ClearQuickKey(ID);

            _QuickKeySelectedButton = null;
        }

        #endregion

        #region Menu & Toolbar

        /// <summary>
        /// Builds the menus and toolbars from four game-data definitions. Each builder gets its own
        /// copy of _GamePanels. A panel named by a custom command in the data is removed from that
        /// copy, so the later loops over menuBuilder.GamePanels and toolbarBuilder.GamePanels add
        /// only panels the data did not place. It must run after every panel has gone through
        /// InitGamePanel, as FormMain_Load does.
        /// </summary>
        private void SetupMenuAndToolbar()
        {
            //Setup the Menu

            var menuBuilder = new MainWindowMenuBuilder(dpMain.DocumentStyle, _GamePanels);

            // Data-defined commands route their clicks to ExecuteGameCommand_Click, which runs the
            // GameCommand held in the clicked item's Tag.
            menuBuilder.CommandClick += ExecuteGameCommand_Click;

            var panelMenu = menuBuilder.BuildData("MainWindowMenu_Panels");

            //Process the default Panel menu:
            //  Remove all drop down items that have no data in them
            //  Replace the Panels location with the current menu strip items
            if (panelMenu != null)
            {
                // Drop-downs that got no entries are hidden, so empty menu groups do not show.
                foreach (var dd in panelMenu.Items.OfType<ToolStripDropDownItem>())
                {
                    if (!dd.HasDropDownItems)
                        dd.Visible = false;
                }

                // The panel-menu items go in right after Panel Layout, and insertAt moves forward
                // so they keep their order. ToList takes a snapshot first, because adding a
                // ToolStripItem to another strip removes it from its old one, which would change
                // the collection while it is being enumerated.
                int insertAt = mainMenuStrip.Items.IndexOf(tsmLayout) + 1;
                foreach (var item in panelMenu.Items.OfType<ToolStripItem>().ToList())
                {
                    mainMenuStrip.Items.Insert(insertAt++, item);
                }
            }

            //Build menu panel items

            foreach (var gamePanel in menuBuilder.GamePanels)
            {
                // Panels with no matching group go to the Extra menu. The groups now stand in the
                // main menu strip, where the panel menu's items were moved.
                var target = panelMenu == null ? null : mainMenuStrip.Items.OfType<ToolStripMenuItem>().FirstOrDefault(x => x.Name == gamePanel.MenuGroup);
                if (target == null)
                    target = tsmExtra;

                // The item is named "tsm" plus the panel name, so a panel called Stats gets
                // tsmStats.
                var tsmi = new ToolStripMenuItem()
                {
                    Name = "tsm" + gamePanel.Name,
                    Text = gamePanel.Text,
                    Image = gamePanel.ToolMenuImage,
                };

                // AddGamePanelMenuItem returns false only for a null panel. Any item it rejects is
                // disposed rather than left unowned.
                if (menuBuilder.AddGamePanelMenuItem(tsmi, gamePanel))
                    target.DropDownItems.Add(tsmi);
                else
                    tsmi.Dispose();
            }

            // The Extra menu is shown only when at least one panel fell back to it.
            tsmExtra.Visible = tsmExtra.HasDropDownItems;

            //Attach the main menu to the layout

            var mainMenu = menuBuilder.BuildData("MainWindowMenu");
            if (mainMenu != null)
            {
                foreach (var dd in mainMenu.Items.OfType<ToolStripDropDownItem>())
                {
                    if (!dd.HasDropDownItems)
                        dd.Visible = false;
                }

                // Append makes ToolStripManager.Merge add each item to the end of the main menu
                // rather than match existing items.
                foreach (ToolStripItem item in mainMenu.Items)
                    item.MergeAction = MergeAction.Append;

                ToolStripManager.Merge(mainMenu, mainMenuStrip);
            }

            //Setup the Toolbars

            var toolbarBuilder = new MainWindowToolbarBuilder(dpMain.DocumentStyle, _GamePanels);

            toolbarBuilder.CommandClick += ExecuteGameCommand_Click;

            // Panel toolbar items from game data are appended to toolStripMain before the generic
            // panel buttons.
            var panelToolbar = toolbarBuilder.BuildData("MainWindowToolbar_Panels");
            if (panelToolbar != null)
            {
                foreach (ToolStripItem item in panelToolbar.Items)
                    item.MergeAction = MergeAction.Append;
                
                ToolStripManager.Merge(panelToolbar, toolStripMain);
            }

            // Adds one separator before the first generic panel button, and none when no panel
            // button is added.
            bool panelsAppended = false;

            //Build Toolbar panel items
            foreach (var gamePanel in toolbarBuilder.GamePanels)
            {
                // Panels whose toolbar display style is None get no toolbar button.
                if (gamePanel.ToolBarDisplayStyle == ToolStripItemDisplayStyle.None)
                    continue;

                var tsb = new ToolStripButton()
                {
                    Checked = gamePanel.DockStateVisible,
                    DisplayStyle = gamePanel.ToolBarDisplayStyle,
                    Image = gamePanel.ToolMenuImage,
                    Name = "tsb" + gamePanel.Name,
                    Text = gamePanel.Text,
                };

                // Rejected buttons, such as those for document panels in DockingSdi mode, are
                // disposed.
                if (toolbarBuilder.AddGamePanelToolbar(tsb, gamePanel))
                {
                    if (!panelsAppended)
                    {
                        panelsAppended = true;
                        toolStripMain.Items.Add(new ToolStripSeparator());
                    }
                    toolStripMain.Items.Add(tsb);
                }
                else
                {
                    tsb.Dispose();
                }
            }

            //Attach the main toolbar to the layout

            var mainToolbar = toolbarBuilder.BuildData("MainWindowToolbar");
            // The main toolbar definition is merged last, so its items end up after the panel
            // buttons.
            if (mainToolbar != null)
            {
                foreach (ToolStripItem item in mainToolbar.Items)
                    item.MergeAction = MergeAction.Append;
                
                ToolStripManager.Merge(mainToolbar, toolStripMain);
            }
        }

        /// <summary>
        /// Extends the menu builder so that a custom command whose ID matches a panel name becomes
        /// that panel's menu entry. The entry is filled with the panel's context menu and a
        /// visibility toggle.
        /// </summary>
        private class MainWindowMenuBuilder : GamePanelDataMenuStripMenuBuilder
        {
            WeifenLuo.WinFormsUI.Docking.DocumentStyle _DocumentStyle;

            /// <summary>
            /// Starts as a copy of the form's panels. SetupCustomControl removes every panel a
            /// command claims, and what is left is built by SetupMenuAndToolbar.
            /// </summary>
            public List<GamePanelBase> GamePanels { get; } = new List<GamePanelBase>();

            public MainWindowMenuBuilder(WeifenLuo.WinFormsUI.Docking.DocumentStyle documentStyle,
                                            IEnumerable<GamePanelBase> gamePanels)
            {
                this._DocumentStyle = documentStyle;
                this.GamePanels.AddRange(gamePanels);
            }

            protected override bool SetupCustomControl(GameCommandCustom commandCustom, 
                                                        System.ComponentModel.Component parent, 
                                                        ToolStripItem toolStripItem, string customTitle, 
                                                        string customToolTip, System.Drawing.Image customImage)
            {
                //If there is a game panel with the specified command ID, don't show it here
                var gamePanel = this.GamePanels.FirstOrDefault(x => x.Name == commandCustom.ID);
                // Returning false tells the base builder that no panel matches this command ID.
                if (gamePanel == null)
                    return false;

                // Removing the panel keeps it from getting a second entry from the generic loop in
                // SetupMenuAndToolbar.
                this.GamePanels.Remove(gamePanel);

                //Title defaults to the Game Panel text
                if (string.IsNullOrEmpty(customTitle))
                    customTitle = gamePanel.Text ?? string.Empty;

                // The image falls back to the panel's menu image when the data gives none.
                if (customImage == null)
                    customImage = gamePanel.ToolMenuImage;

                if (!base.SetupCustomControl(commandCustom, parent, toolStripItem,
                                            customTitle, customToolTip, customImage))
                    return false;

                return AddGamePanelMenuItem(toolStripItem, gamePanel);
            }

            /// <summary>
            /// Returns false only for a null panel. Items that are not drop-downs, and panels with
            /// no context menu, are accepted as they are. Otherwise the context menu items move
            /// into the drop-down and, unless the panel is an SDI document, a "Display X Panel"
            /// toggle goes on top.
            /// </summary>
            public bool AddGamePanelMenuItem(ToolStripItem toolStripItem, GamePanelBase gamePanel)
            {
                if (gamePanel == null)
                    return false;

                var toolStripMenu = toolStripItem as ToolStripDropDownItem;
                if (toolStripMenu == null)
                    return true;

                var panelContextMenu = gamePanel.CreateContextMenu();
                if (panelContextMenu == null)
                    return true;

                // AddRange moves the items out of the panel's context menu, and ToArray snapshots
                // them before they leave it.
                toolStripMenu.DropDownItems.AddRange(panelContextMenu.Items.OfType<ToolStripItem>().ToArray());

                // In DockingSdi mode a panel shown as Document gets its context items but no
                // toggle item.
                if (this._DocumentStyle == DocumentStyle.DockingSdi && gamePanel.ShowHint == DockState.Document)
                    return true;

                var tsi = new ToolStripMenuItem
                {
                    Checked = gamePanel.DockStateVisible,
                    Name = "tsmToggle" + gamePanel.Name,
                    Text = "Display " + gamePanel.Text + " Panel",
                    Tag = gamePanel,
                    Image = gamePanel.ToolMenuImage,
                };

                toolStripMenu.DropDownItems.Insert(0, tsi);
                // A count above one means context items sit below the toggle, so a separator goes
                // between them. Example: three context items plus the toggle gives 4, so the
                // separator goes at index 1 for 5 entries. With an empty context menu the count is
                // 1 and no separator is added.
                if (toolStripMenu.DropDownItems.Count > 1)
                    toolStripMenu.DropDownItems.Insert(1, new ToolStripSeparator());

                // The toggle is registered with the panel, and the layout code later refreshes it
                // through UpdateBoundToolStripItems.
                gamePanel.AddBoundToolStripItem(tsi, true);

                return true;
            }
        }

        /// <summary>
        /// The toolbar counterpart of the menu builder. It links custom toolbar commands to panels
        /// of the same name and rejects document panels in DockingSdi mode.
        /// </summary>
        private class MainWindowToolbarBuilder : GamePanelDataToolBarBuilder
        {
            WeifenLuo.WinFormsUI.Docking.DocumentStyle _DocumentStyle;

            /// <summary>
            /// Starts as a copy of the form's panels and loses each panel claimed by a custom
            /// command. The remainder gets generic buttons in SetupMenuAndToolbar.
            /// </summary>
            public List<GamePanelBase> GamePanels { get; } = new List<GamePanelBase>();

            public MainWindowToolbarBuilder(WeifenLuo.WinFormsUI.Docking.DocumentStyle documentStyle,
                                             IEnumerable<GamePanelBase> gamePanels)
            {
                this._DocumentStyle = documentStyle;
                this.GamePanels.AddRange(gamePanels);
            }

            protected override bool SetupCustomControl(GameCommandCustom commandCustom,
                                                        System.ComponentModel.Component parent, 
                                                        ToolStripItem toolStripItem, string customTitle, 
                                                        string customToolTip, System.Drawing.Image customImage)
            {
                //If there is a game panel with the specified command ID, don't show it here
                var gamePanel = this.GamePanels.FirstOrDefault(x => x.Name == commandCustom.ID);
                if (gamePanel == null)
                    return false;

                // The panel is removed before the SDI check, so an SDI document panel named by a
                // command gets neither this button nor a generic one.
                this.GamePanels.Remove(gamePanel);

                if (this._DocumentStyle == DocumentStyle.DockingSdi && gamePanel.ShowHint == DockState.Document)
                    return false;

                //Title defaults to the Game Panel text
                if (string.IsNullOrEmpty(customTitle))
                    customTitle = gamePanel.Text ?? string.Empty;

                if (customImage == null)
                    customImage = gamePanel.ToolMenuImage;

                if (!base.SetupCustomControl(commandCustom, parent, toolStripItem,
                                            customTitle, customToolTip, customImage))
                    return false;

                return AddGamePanelToolbar(toolStripItem, gamePanel);
            }

            /// <summary>
            /// Returns false for a null panel or an SDI document panel. Otherwise it applies the
            /// panel's display style unless that style is None, and registers the item with the
            /// panel.
            /// </summary>
            public bool AddGamePanelToolbar(ToolStripItem toolStripItem, GamePanelBase gamePanel)
            {
                if (gamePanel == null)
                    return false;

                if (this._DocumentStyle == DocumentStyle.DockingSdi && gamePanel.ShowHint == DockState.Document)
                    return false;

                if (gamePanel.ToolBarDisplayStyle != ToolStripItemDisplayStyle.None)
                    toolStripItem.DisplayStyle = gamePanel.ToolBarDisplayStyle;

                gamePanel.AddBoundToolStripItem(toolStripItem, true);

                return true;
            }
        }
        #endregion

        #region Dock Layout

        /// <summary>
        /// BuiltIn means layout from the panels' own defaults rather than from a file. Default and
        /// Character map to the global and character "layout" user-data files. External is a path
        /// supplied by the caller.
        /// </summary>
        public enum LayoutLocations
        {
            BuiltIn,
            [Description("Default Layout")]
            Default,
            [Description("Character Layout")]
            Character,
            [Description("External File")]
            External,
        }

        /// <summary>
        /// Path of the layout file most recently loaded or saved, or null while the built-in layout
        /// is in effect. Loading the same path again is skipped unless forced, SetBuiltInLayout is
        /// skipped when the value is already null, and ResetPanelLayout compares against it.
        /// </summary>
        private string _CurrentLayout = null;

        /// <summary>
        /// Detaches every panel from the dock panel and disposes any float windows left over. It
        /// clears the way for a fresh layout or a theme swap. Floating panels have their hint
        /// passed through Unknown with IsFloat cleared, then set back to Float, so they keep Float
        /// as their hint after being detached.
        /// </summary>
        private void CloseAllContents()
        {
            foreach (GamePanelBase gamePanel in this._GamePanels)
            {
                if (gamePanel.ShowHint == DockState.Float)
                {
                    gamePanel.ShowHint = DockState.Unknown;
                    gamePanel.IsFloat = false;
                    gamePanel.ShowHint = DockState.Float;
                }

                gamePanel.DockHandler.DockPanel = null;
            }

            // ToList snapshots the float windows because each one is disposed while the list is
            // being walked.
            foreach (FloatWindow fw in dpMain.FloatWindows.ToList())
                fw.Dispose();
        }

        /// <summary>
        /// Sets the z-order of the four dock edges. It is called after contents are closed and
        /// before a layout is built, and after a successful default load at startup.
        /// </summary>
        private void SetDockZOrder()
        {
            dpMain.UpdateDockWindowZOrder(DockStyle.Top, false);
            dpMain.UpdateDockWindowZOrder(DockStyle.Bottom, false);
            dpMain.UpdateDockWindowZOrder(DockStyle.Left, true);
            dpMain.UpdateDockWindowZOrder(DockStyle.Right, true);
        }

        /// <summary>
        /// Builds the layout from panel defaults. The steps are: BeforeLoadLayout for every panel,
        /// suspend the dock layout, close contents, set z-order, copy the edge portions from
        /// gsMainDisplay, place each panel, show visible panels and refresh their bound items,
        /// resume, then AfterLoadLayout for every panel.
        /// </summary>
        private void SetBuiltInLayout(bool forceReload)
        {
            // Does nothing when the built-in layout is already current, unless forceReload is set.
            if ((_CurrentLayout == null) && (!forceReload))
                return;

            _CurrentLayout = null;

            foreach (GamePanelBase gamePanel in this._GamePanels)
            {
                gamePanel.BeforeLoadLayout();
            }

            dpMain.SuspendDockLayout(true);

            CloseAllContents();

            SetDockZOrder();

            dpMain.DockLeftPortion = gsMainDisplay.DockLeftPortion;
            dpMain.DockRightPortion = gsMainDisplay.DockRightPortion;
            dpMain.DockTopPortion = gsMainDisplay.DockTopPortion;
            dpMain.DockBottomPortion = gsMainDisplay.DockBottomPortion;

            foreach (GamePanelBase gamePanel in this._GamePanels)
            {
                LayoutGamePanel(gamePanel);
                // Drops any per-panel settings string a previous layout file supplied through
                // DeserializeContent.
                gamePanel.ClearPersistString();
            }

            // Panels are shown from last to first in _GamePanels, which FormMain_Load fills in
            // ManualLayoutPriority order.
            foreach (GamePanelBase gamePanel in this._GamePanels.ToArray().Reverse())
            {
                if (gamePanel.InitialState == GamePanelBase.InitialStates.Visible)
                    gamePanel.Show();

                gamePanel.UpdateBoundToolStripItems();
            }

            dpMain.ResumeDockLayout(true, true);

            foreach (GamePanelBase gamePanel in this._GamePanels)
            {
                gamePanel.AfterLoadLayout();
            }
        }

        /// <summary>
        /// Returns an empty string for BuiltIn and External, so saving or loading those fails
        /// unless the caller passes a filename.
        /// </summary>
        private string GetLayoutFilename(LayoutLocations location)
        {
            switch (location)
            {
                case LayoutLocations.Default: return gameInstance.GetUserDataFileName(UserData.Scopes.Global, "layout");
                case LayoutLocations.Character: return gameInstance.GetUserDataFileName(UserData.Scopes.Character, "layout");

                default: return String.Empty;
            }
        }

        /// <summary>
        /// An explicit filename takes priority over the location's own file. Any exception while
        /// saving makes the method return false. On success the file becomes _CurrentLayout, so a
        /// later unforced load of the same file is skipped.
        /// </summary>
        private bool SavePanelLayout(LayoutLocations location, string filename = "")
        {
            if (String.IsNullOrEmpty(filename))
                filename = GetLayoutFilename(location);

            if (String.IsNullOrWhiteSpace(filename))
                return false;

            try
            {
                gameInstance.Refocus();

                dpMain.SaveAsXml(filename, System.Text.Encoding.UTF8);

                _CurrentLayout = filename;

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns true for BuiltIn, for an already-current file when not forced, and after a
        /// successful XML load. It returns false for a missing filename, a missing file or an
        /// exception. The early returns come before BeforeLoadLayout, so no panel sees load
        /// callbacks on those paths. Panels that the file does not place get default placement and
        /// a warning.
        /// </summary>
        private bool LoadPanelLayout(LayoutLocations location, bool forceReload, string filename = "")
        {
            if (location == LayoutLocations.BuiltIn)
            {
                SetBuiltInLayout(forceReload);

                return true;
            }

            if (String.IsNullOrEmpty(filename))
                filename = GetLayoutFilename(location);

            if (String.IsNullOrWhiteSpace(filename))
                return false;

            if (!File.Exists(filename))
                return false;

            // Compares the exact path string, so the same file reached through a different path
            // string reloads.
            if ((_CurrentLayout == filename) && (!forceReload))
                return true;

            try
            {
                foreach (GamePanelBase gamePanel in this._GamePanels)
                {
                    gamePanel.BeforeLoadLayout();
                }

                dpMain.SuspendDockLayout(true);

                CloseAllContents();

                SetDockZOrder();

                // Each saved entry's persist string goes through DeserializeContent, which maps it
                // to a panel or to null.
                dpMain.LoadFromXml(filename, new DeserializeDockContent(DeserializeContent));

                foreach (GamePanelBase gamePanel in this._GamePanels)
                {
                    // A panel with no pane after loading was not placed by the file, so it is laid
                    // out as in the built-in layout.
                    if (gamePanel.Pane == null)
                    {
                        GameInstance.Logger.Warning("Saved layout does not contain panel {0}", gamePanel.Name);

                        LayoutGamePanel(gamePanel);
                        gamePanel.ClearPersistString();
                    }

                    gamePanel.UpdateBoundToolStripItems();
                }

                // Set only when LoadFromXml did not throw. After a failure the previous value is
                // kept.
                _CurrentLayout = filename;

                return true;
            }
            catch (Exception e)
            {
                GameInstance.Logger.Error("Exception: {0}", e.Message);

                return false;
            }
            finally
            {
                // Runs whether the load succeeded or threw, so the dock layout is resumed and each
                // panel's AfterLoadLayout follows its BeforeLoadLayout.
                dpMain.ResumeDockLayout(true, true);

                foreach (GamePanelBase gamePanel in this._GamePanels)
                {
                    gamePanel.AfterLoadLayout();
                }

                gameInstance.Refocus();
            }
        }

        /// <summary>
        /// Handles only Default and Character. It asks for confirmation, then deletes the layout
        /// file. If the deleted file was the active layout, a removed Character layout falls back
        /// to the Default layout and then to built-in, while a removed Default layout goes straight
        /// to built-in.
        /// </summary>
        private void ResetPanelLayout(LayoutLocations location)
        {
            string message;
            switch (location)
            {
                case LayoutLocations.Default:
                    message = "Are you sure you wish to remove the global default panel layout?\r\n\r\nThe global default layout will be reset back to the built-in panel layout.";
                    break;
                case LayoutLocations.Character:
                    message = "Are you sure you wish to remove the panel layout saved to the current character?\r\n\r\nThe current layout will be reset back to the default panel layout.";
                    break;
                default:
                    return;
            }

            // Button2 makes Cancel the default button, so pressing Enter keeps the layout.
            if (MessageBox.Show(this, message, Program.Name, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                == DialogResult.Cancel)
                return;

            //remove layout
            string filename = GetLayoutFilename(location);
            if (String.IsNullOrWhiteSpace(filename))
                return;

            // A missing file is reported and nothing else changes.
            if (!File.Exists(filename))
            {
                switch (location)
                {
                    case LayoutLocations.Default:
                        message = "Failed to find panel layout saved as the global default layout";
                        break;
                    case LayoutLocations.Character:
                        message = "Failed to find panel layout saved as the default for the current character";
                        break;
                    default:
                        return;
                }

                MessageBox.Show(this, message, Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            try
            {
                File.Delete(filename);
            }
            catch
            {
                // The message shows the enum name, such as Default or Character.
                MessageBox.Show(this, $"Failed to remove layout: {location}", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            //If the removed layout is the current layout, try to load the default, or built in layout
            if (_CurrentLayout == filename)
            {
                // Example: removing the current Character layout while a default file exists loads
                // that file and returns here, so the "Removed" message is not shown. Without a
                // default file, the built-in layout is set and the message follows.
                if ((location != LayoutLocations.Default) &&
                    LoadPanelLayout(LayoutLocations.Default, true))
                    return;

                //no default layout to load, set the built-in default
                SetBuiltInLayout(true);
            }

            MessageBox.Show(this, $"Removed layout: {location}", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Docking Panel Functions

        /// <summary>
        /// Persist strings take the form "Name:settings" or "Name". They are split at the first
        /// colon, so "Stats:a:b" gives the name "Stats" and the settings "a:b". A leading colon
        /// returns null. An unknown name is logged and null is returned for that entry. A known
        /// panel receives its settings string, which is empty when there is no colon.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.IDockContent DeserializeContent(string persistString)
        {
            int split = persistString.IndexOf(':');

            string gwName = persistString;
            string widgetsettings = string.Empty;

            if (split != -1)
            {
                if (split == 0) return null;

                gwName = persistString.Substring(0, split);
                widgetsettings = persistString.Substring(split + 1);
            }

            var gamePanel = _GamePanels.FirstOrDefault(x => x.Name == gwName);

            if (gamePanel == null)
            {
                GameInstance.Logger.Error("Saved layout contains unknown panel {0}", gwName);
            }

            if (gamePanel != null)
                gamePanel.SetPersistString(widgetsettings);

            return gamePanel;
        }

        /// <summary>
        /// Maps the theme setting to one of the three designer theme instances. An unknown value,
        /// or the theme already in use, returns false. Otherwise the layout is saved to a temp XML
        /// file, contents are closed, the theme is assigned and the layout is reloaded, which keeps
        /// the panel arrangement across the swap. It returns true so the caller re-themes the tool
        /// strips.
        /// </summary>
        private bool ChangeDockPanelTheme()
        {
            ThemeBase newTheme;

            switch (gsThemeWindow.Theme)
            {
                case GameSettingsThemeWindow.Themes.Light: newTheme = vS2015LightTheme1; break;
                case GameSettingsThemeWindow.Themes.Dark: newTheme = vS2015DarkTheme1; break;
                case GameSettingsThemeWindow.Themes.Blue: newTheme = vS2015BlueTheme1; break;
                default: return false;
            }

            if (newTheme == dpMain.Theme)
                return false;

            try
            {
                var tempLayoutFile = Path.GetTempFileName();

                dpMain.SaveAsXml(tempLayoutFile, System.Text.Encoding.UTF8);

                CloseAllContents();
                dpMain.Theme = newTheme;

                dpMain.LoadFromXml(tempLayoutFile, new DeserializeDockContent(DeserializeContent));

                File.Delete(tempLayoutFile);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the dock theme onto the menu, toolbars, status strip and quick-key menu, which
        /// sit outside the dock panel.
        /// </summary>
        private void ApplyDockPanelTheme()
        {
            dpMain.Theme.ApplyToEx(MainMenuStrip);
            dpMain.Theme.ApplyToEx(toolStripMain);
            dpMain.Theme.ApplyToEx(statusStrip1);
            dpMain.Theme.ApplyToEx(toolStripQuickKeys);
            dpMain.Theme.ApplyToEx(cmsQuickKey);
        }
        #endregion

        #region Main Context Specific Stuff

        /// <summary>
        /// Created in FormMain_Load. Their PluginErrors are reported once the form is shown.
        /// </summary>
        private GamePanelLoader gamePanelLoader;
        private GamePluginLoader gamePluginLoader;

        private GameInstance gameInstance;
        /// <summary>
        /// Global settings, built from the global "settings" user-data file.
        /// </summary>
        private SettingsManager settingsManager;
        /// <summary>
        /// Global theme settings, built from the global "theme" user-data file.
        /// </summary>
        private SettingsManager themeManager;
        /// <summary>
        /// Built when a character is chosen and set back to null when the player is cleared. Menu
        /// handlers check for null before using it.
        /// </summary>
        private SettingsManager playerSettingsManager;

        /// <summary>
        /// Pages requested in SetupSettings and SetupThemeSettings. Most raise SettingChanged into
        /// GsInterface_SettingChanged; the advanced panel config is read only when panels are
        /// loaded.
        /// </summary>
        private GameSettingsAutoCommands gsAutoCommands;
        private GameSettingsGeneral gsGeneral;
        private GameSettingsServer gsServer;
        private GameSettingsServerProtocol gsServerProtocol;
        private GameSettingsMainDisplay gsMainDisplay;
        private GameSettingsAdvancedGamePanelConfig gsAdvancedGamePanelConfig;
        private GameSettingsThemeServerFonts gsThemeServerFonts;
        private GameSettingsThemeWindow gsThemeWindow;

        /// <summary>
        /// True only while FormMain_Load replays all settings at its end. It stops dock edge
        /// portions from overwriting the portions of the layout just loaded.
        /// </summary>
        private bool _InInitialSettingsLoad = false;
        /// <summary>
        /// Empty when no character is active. The disconnect handler checks it to decide whether to
        /// reset the player state.
        /// </summary>
        private string _PlayerName = string.Empty;
        
        public FormMain()
        {
            // Controls must exist before the keyboard filter and quick keys are set up.
            InitializeComponent();

            InitKeyboardHandler();

            Text = "Crossfire DockWindow Client v0.8.13.0";

            InitializeQuickKeys();

            // The game instance supplies the user-data file paths, so it is created before the
            // settings managers that need them.
            gameInstance = new GameInstance();
            settingsManager = new SettingsManager(gameInstance.GetUserDataFileName(UserData.Scopes.Global, "settings"), "Settings");
            themeManager = new SettingsManager(gameInstance.GetUserDataFileName(UserData.Scopes.Global, "theme"), "Theme");

            GameDataLoader.LoadGameDataFile(Path.Combine("GameData", "GameData.xml"));
            GameDataLoader.LoadGameDataFolder(Path.Combine("GameData", "Commands"), "*.*");
            GameDataLoader.LoadGameDataFolder(Path.Combine("GameData", "LocalCommands"), "*.*");
            GameDataLoader.LoadGameDataFolder(Path.Combine("GameData", "GamePanels"), "*.*");

            GameDataLoader.LoadGameDataFolder(Path.Combine("GameData", "Commands", "DM"), "*.*");

            // Rebuilt after the command folders are loaded, so autocomplete includes those
            // commands.
            gameInstance.AutoCompleteManager.RebuildAutoCompleteCommands();

            GameResourceLoader.LoadGameResourceFolder(Path.Combine("GameResources", "Icons"), "*.*");
            GameResourceLoader.LoadGameResourceFolder(Path.Combine("GameResources", "Commands"), "*.*");
            GameResourceLoader.LoadGameResourceFolder(Path.Combine("GameResources", "GamePanels"), "*.*");

            ClientDataLoader.LoadClientDataFile(Path.Combine("GameData", "ClientTypes.xml"));

            // The settings pages must exist before gsMainDisplay and gsThemeWindow are read just
            // below.
            SetupSettings();
            SetupThemeSettings();

            gameInstance.KeybindManager.LoadDefaultBindings(Path.Combine("GameData", "Keybinds.xml"));

            Size = gsMainDisplay.StartupSize;
            if (gsMainDisplay.MaximizeOnStartup)
                WindowState = FormWindowState.Maximized;

            // A theme value outside these three leaves the designer's light theme in place.
            switch (gsThemeWindow.Theme)
            {
                case GameSettingsThemeWindow.Themes.Light: dpMain.Theme = vS2015LightTheme1; break;
                case GameSettingsThemeWindow.Themes.Dark: dpMain.Theme = vS2015DarkTheme1; break;
                case GameSettingsThemeWindow.Themes.Blue: dpMain.Theme = vS2015BlueTheme1; break;
            }

            dpMain.DockLeftPortion = gsMainDisplay.DockLeftPortion;
            dpMain.DockRightPortion = gsMainDisplay.DockRightPortion;
            dpMain.DockTopPortion = gsMainDisplay.DockTopPortion;
            dpMain.DockBottomPortion = gsMainDisplay.DockBottomPortion;

            ApplyDockPanelTheme();

            // Binds the lock item's Checked to the LockDocking setting. Its CheckedChanged handler
            // then sets AllowEndUserDocking.
            gsMainDisplay.BindSetting(lockDockingToolStripMenuItem, "Checked", "LockDocking", false);
        }

        /// <summary>
        /// Keys go to the game only when no dock content is active; otherwise false is returned so
        /// the active content handles them. The stored adjusted key data replaces keyData.
        /// Combinations that are only modifiers go to the base handler, and everything else is
        /// passed to the game instance and marked processed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.dpMain.ActiveContent != null)
                return false;

            keyData = Globals.AdjustedKeyData;

            if (FormHelper.CheckOnlyModifier(keyData))
                return base.ProcessCmdKey(ref msg, keyData);

            gameInstance.HandleKeyPress(keyData);

            return true;
        }

        /// <summary>
        /// Keys that are only modifiers are sent to the game instance as modifier presses and
        /// marked handled. Other keys take the normal path.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            var key = Globals.AdjustedKeyData;

            if (FormHelper.CheckOnlyModifier(key))
            {
                //Send the key down to the gameInstance
                gameInstance.HandleModifierDown(key);
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Releases of keys that are only modifiers go to the game instance and are marked handled.
        /// Other keys take the normal path.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            var key = Globals.AdjustedKeyData;

            if (FormHelper.CheckOnlyModifier(key))
            {
                //Send the key up to the gameInstance
                gameInstance.HandleModifierUp(key);
                e.Handled = true;
                return;
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Wires server, manager and command events, then registers the local commands. Plugins are
        /// initialised in type-name order. Panels enabled in the advanced config are added in
        /// ManualLayoutPriority order, which sets the order of _GamePanels for menus and layout.
        /// Menus and toolbars need those panels. The default layout falls back to built-in, and
        /// finally all global and theme settings are replayed.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            gameInstance.OnLogin += GameInstance_OnLogin;
            gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
            gameInstance.Connection.OnError += Connection_OnError;
            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.AccountPlayer += ServerToClient_AccountPlayer;
            gameInstance.ServerToClient.Player += ServerToClient_Player;
            gameInstance.ServerToClient.Query += ServerToClient_Query;
            gameInstance.MessageManager.Message += MessageManager_Message;
            gameInstance.PlayerManager.DataChanged += PlayerManager_DataChanged;
            gameInstance.ServerToClient.NewMap += ServerToClient_NewMap;
            gameInstance.ServerToClient.Sound += ServerToClient_Sound;
            gameInstance.ServerToClient.Music += ServerToClient_Music;
            gameInstance.UserCommandManager.OnUserCommand += UserCommandManager_OnUserCommand;
            
            gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_ListCommands,
                                                                    LocalCommandHandler,
                                                                    "Lists user commands: Optional [help] for details");

            gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_ListPanels,
                                                                    LocalCommandHandler,
                                                                    "Lists game panels");

            gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_LoadDefaultLayout,
                                                                    LocalCommandHandler,
                                                                    "Loads the default layout");

            gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_LoadCharacterLayout,
                                                                    LocalCommandHandler,
                                                                    "Loads the layout for the character");

            gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_LoadLayoutFile,
                                                                    LocalCommandHandler,
                                                                    "Loads a Layout File");

            gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_EchoMessage,
                                                                    LocalCommandHandler,
                                                                    "Adds a message to the message panel");

            // QuickKey holds a static reference to the game instance, shared by every quick-key
            // button.
            QuickKey.gameInstance = gameInstance;

            gamePluginLoader = new GamePluginLoader();
            gamePanelLoader = new GamePanelLoader();

            foreach (var gamePlugin in gamePluginLoader.GamePlugins.OrderBy(x => x.GetType().Name))
            {
                InitGamePlugin(gamePlugin);
            }

            // Panels whose type is not enabled in the advanced config are never initialised or
            // added to _GamePanels.
            foreach (var gamePanel in gamePanelLoader.GamePanels.Where(x => gsAdvancedGamePanelConfig.HasEnabledFlag(x.GamePanelType))
                                                    .OrderBy(x => x.ManualLayoutPriority))
            {
                InitGamePanel(gamePanel);
            }

            SetupMenuAndToolbar();
            
            // Z-order is set again only after a file load; the built-in path sets it itself.
            if (LoadPanelLayout(LayoutLocations.Default, true))
                SetDockZOrder();
            else
                SetBuiltInLayout(true);

            // The flag is set only around the replay, so later dock portion changes reach the dock
            // panel again.
            _InInitialSettingsLoad = true;

            settingsManager.ManuallyTriggerSettingChanged(false);
            themeManager.ManuallyTriggerSettingChanged(false);
            _InInitialSettingsLoad = false;
        }
        #endregion

        #region Events

        /// <summary>
        /// A LoginMethod of zero or less is ignored. Any higher value opens the account login
        /// dialog through UIThread.
        /// </summary>
        private void GameInstance_OnLogin(object sender, Core.LoginEventArgs e)
        {
            if (e.LoginMethod <= 0)
                return;

            this.UIThread(new MethodInvoker(() =>
            {
                LoginToAccount();
            }));
        }

        #region Server Events

        /// <summary>
        /// Opens the choose-player dialog only when none is open, the connection is up, and the
        /// event has PlayerNumber 0. In the callback, OK keeps the connection, Abort disconnects
        /// and closes the form, and any other result disconnects. The field is cleared afterwards,
        /// except on Abort, so a later listing can open the dialog again.
        /// </summary>
        private void ServerToClient_AccountPlayer(object sender, AccountPlayerEventArgs e)
        {
            if (gdChoosePlayer != null)
                return;

            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Connected)
                return;

            if (e.PlayerNumber != 0)
                return;

            gdChoosePlayer = new GameDialogChoosePlayer()
            {
                gameInstance = this.gameInstance,
                settingsManager = this.settingsManager,
                themeManager = this.themeManager,
            };

            this.UIThread(new MethodInvoker(() =>
            {
                gdChoosePlayer.ShowDialog(this, rc =>
                {
                    switch (rc)
                    {
                        case DialogResult.OK:
                            break;

                        case DialogResult.Abort:
                            gameInstance.Connection.Disconnect();
                            Close();
                            return;

                        default:
                            gameInstance.Connection.Disconnect();
                            break;
                    }

                    gdChoosePlayer = null;
                });
            }));
        }

        /// <summary>
        /// Failures are not shown while the login or choose-player dialog is open. Otherwise the
        /// protocol command and failure text appear in an error box.
        /// </summary>
        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            if (gdAccountLogin != null || gdChoosePlayer != null)
                return;

            var msg = string.Format("Failure: {0} {1}", e.ProtocolCommand, e.FailureString);
            this.UIThread(new MethodInvoker(() =>
            {
                MessageBox.Show(this, msg, Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));

            return;
        }

        /// <summary>
        /// A query with ServerSync set becomes a Yes/No box whose reply is "y" or "n". Other
        /// queries open FormQuery, with hidden set to 1 for the Hidden flag and isOk set for the
        /// Once flag. Cancelling disconnects, and a blank response sends nothing.
        /// </summary>
        private void ServerToClient_Query(object sender, QueryEventArgs e)
        {
            this.UIThread(new MethodInvoker(() =>
            {
                if ((e.Flags & (int)QueryFlags.ServerSync) == (int)QueryFlags.ServerSync)
                {
                    var rc = MessageBox.Show(this, e.QueryText, Program.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    gameInstance.ClientToServer.SendProtocolReply(rc == DialogResult.Yes ? "y" : "n");
                    return;
                }

                int hidden = 0;
                bool isOk = false;

                if ((e.Flags & (int)QueryFlags.Hidden) != 0)
                    hidden = 1;

                if ((e.Flags & (int)QueryFlags.Once) != 0)
                    isOk = true;

                var response = FormQuery.Query(this, e.QueryText, hidden, isOk, out bool cancelled);
                if (cancelled)
                {
                    gameInstance.Connection.Disconnect();
                    return;
                }

                if (string.IsNullOrWhiteSpace(response))
                    return;

                gameInstance.ClientToServer.SendProtocolReply(response);
            }));
        }

        /// <summary>
        /// Connection errors are not shown while the server chooser is open.
        /// </summary>
        private void Connection_OnError(object sender, ConnectionErrorEventArgs e)
        {
            if (gdChooseServer != null)
                return;

            this.UIThread(new MethodInvoker(() =>
            {
                MessageBox.Show(this, e.ErrorMessage, Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }

        /// <summary>
        /// Shows the status and host in the status bar, for example "Connected: host". On a
        /// disconnect, a player that was set is reset through the player handler, the layout
        /// reverts to the default or built-in layout without forcing, and the server chooser opens
        /// again.
        /// </summary>
        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            this.statusStrip1.UIThread(new MethodInvoker(() =>
            {
                slblConnection.Text = $"{e.Status}: {gameInstance.Connection.Host}";
            }));

            if (e.Status == ConnectionStatuses.Disconnected)
            {
                this.UIThread(new MethodInvoker(() =>
                {
                    if (!string.IsNullOrEmpty(_PlayerName))
                        ServerToClient_Player(this, new PlayerEventArgs());
                    
                    if (!LoadPanelLayout(LayoutLocations.Default, false))
                        SetBuiltInLayout(false);

                    ConnectToServer();
                }));
            }
        }

        /// <summary>
        /// A tag of 0 clears the character. The name and status label reset, the layout reverts to
        /// default or built-in, and the player settings manager is detached from QuickKey, plugins
        /// and panels. Any other tag stores the player name and loads the character layout, then
        /// the default, then built-in. It builds a player settings manager from the character
        /// settings file, hands it to everyone, and sends the choose-player auto command.
        /// </summary>
        private void ServerToClient_Player(object sender, PlayerEventArgs e)
        {
            if (e.tag == 0)
            {
                _PlayerName = string.Empty;

                this.statusStrip1.UIThread(new MethodInvoker(() =>
                {
                    slblPlayer.Text = "<Unknown Character>";
                }));

                this.UIThread(new MethodInvoker(() =>
                {
                    if (!LoadPanelLayout(LayoutLocations.Default, false))
                        SetBuiltInLayout(false);
                }));

                QuickKey.playerSettingsManager = null;

                foreach (var gamePlugin in _GamePlugins)
                    gamePlugin.playerSettingsManager = null;

                foreach (var gamePanel in _GamePanels)
                    gamePanel.playerSettingsManager = null;

                playerSettingsManager = null;

                return;
            }

            _PlayerName = e.PlayerName;

            this.statusStrip1.UIThread(new MethodInvoker(() =>
            {
                slblPlayer.Text = e.PlayerName;
            }));

            this.UIThread(new MethodInvoker(() =>
            {
                // The default layout is tried only when the character layout fails, and built-in
                // only when both fail.
                if (!LoadPanelLayout(LayoutLocations.Character, false) && !LoadPanelLayout(LayoutLocations.Default, false))
                    SetBuiltInLayout(false);
            }));

            var playerSettingFile = gameInstance.GetUserDataFileName(UserData.Scopes.Character, "settings");
            if (!string.IsNullOrEmpty(playerSettingFile))
            {
                playerSettingsManager = new SettingsManager(playerSettingFile, "Player Settings");
                QuickKey.playerSettingsManager = playerSettingsManager;

                foreach (var gamePlugin in _GamePlugins)
                    gamePlugin.playerSettingsManager = playerSettingsManager;

                foreach (var gamePanel in _GamePanels)
                    gamePanel.playerSettingsManager = playerSettingsManager;
                
                // Replays the new manager's values, so plugins and panels that now hold it receive
                // the player's stored settings.
                playerSettingsManager.ManuallyTriggerSettingChanged(false);
            }

            // Sent whether or not a character settings file name was found.
            gameInstance.UserCommandManager.SendUserCommand(gsAutoCommands.OnChoosePlayer);
        }

        /// <summary>
        /// Each new map sends the user's configured new-map auto command.
        /// </summary>
        private void ServerToClient_NewMap(object sender, EventArgs e)
        {
            gameInstance.UserCommandManager.SendUserCommand(gsAutoCommands.OnNewMap);
        }

        /// <summary>
        /// Admin messages show except rules, news and hiscore. Command messages show only for Debug
        /// and Error. Communication messages show. Any other type below MsgTypes.Client is dropped,
        /// while Client and above show. Line breaks become spaces for the single-line label, so
        /// "Hi\r\nThere" shows as "Hi  There".
        /// </summary>
        private void MessageManager_Message(object sender, RenmeFen.ServerInterface.Managers.MessageManagement.MessageInfo e)
        {
            switch (e.MessageType)
            {
                case MsgTypes.Admin:
                    switch ((MsgSubTypeAdmin)e.SubType)
                    {
                        //Ignored messages
                        case MsgSubTypeAdmin.Rules:
                        case MsgSubTypeAdmin.News:
                        case MsgSubTypeAdmin.Hiscore:
                            return;
                    }
                    break;

                case MsgTypes.Command:
                    switch ((MsgSubTypeCommand)e.SubType)
                    {
                        case MsgSubTypeCommand.Debug:
                        case MsgSubTypeCommand.Error:
                            break;

                        default:
                            return;
                    }
                    break;

                case MsgTypes.Communication:
                    break;

                default:
                    //Ignore all other known message types
                    if (e.MessageType < MsgTypes.Client)
                        return;
                    break;
            }

            if (!string.IsNullOrWhiteSpace(e.Message))
            {
                this.statusStrip1.UIThread(new MethodInvoker(() =>
                {
                    slblMessages.Text = e.Message.Replace('\r', ' ').Replace('\n', ' ');
                }));
            }
        }

        /// <summary>
        /// Only updates that touched StatFlags change the label, which lists the flag descriptions
        /// joined by ", ".
        /// </summary>
        private void PlayerManager_DataChanged(object sender, DataUpdatedEventArgs<RenmeFen.ServerInterface.Managers.PlayerManagement.Player> e)
        {
            if (e.Modification == DataModificationTypes.Updated)
            {
                if (e.WasUpdated("StatFlags"))
                {
                    this.statusStrip1.UIThread(new MethodInvoker(() =>
                    {
                        slblRunFire.Text = e.Data.StatFlags.GetDescriptions(", ");
                    }));
                }
            }
        }
        #endregion

        #region Connection Handling

        /// <summary>
        /// Each dialog field is non-null while that dialog is open. This blocks a second copy and
        /// lets event handlers hold back error boxes during it.
        /// </summary>
        private GameDialogChooseServer gdChooseServer;
        private GameDialogAccountLogin gdAccountLogin;
        private GameDialogChoosePlayer gdChoosePlayer;
        private GameDialogWelcome gdWelcome;

        /// <summary>
        /// Opens the server chooser only when none is open and the connection is fully
        /// disconnected. OK and Abort keep the application running. Any other result disconnects
        /// and closes the main form without clearing the field.
        /// </summary>
        private void ConnectToServer()
        {
            if (gdChooseServer != null)
                return;

            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Disconnected)
                return;

            gdChooseServer = new GameDialogChooseServer()
            {
                gameInstance = this.gameInstance,
                settingsManager = this.settingsManager,
                themeManager = this.themeManager,
            };

            gdChooseServer.ShowDialog(this, rc =>
            {
                switch (rc)
                {
                    case DialogResult.OK:
                    case DialogResult.Abort:
                        break;

                    default:
                        gameInstance.Connection.Disconnect();
                        Close();
                        return;
                }

                gdChooseServer = null;
            });
        }

        /// <summary>
        /// Opens the login dialog only when none is open and the connection is up. OK keeps the
        /// session, Abort disconnects and closes the form, and any other result disconnects, after
        /// which the field is cleared for the next attempt.
        /// </summary>
        private void LoginToAccount()
        {
            if (gdAccountLogin != null)
                return;

            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Connected)
                return;

            gdAccountLogin = new GameDialogAccountLogin()
            {
                gameInstance = this.gameInstance,
                settingsManager = this.settingsManager,
                themeManager = this.themeManager,
            };

            gdAccountLogin.ShowDialog(this, rc =>
            {
                switch (rc)
                {
                    case DialogResult.OK:
                        break;

                    case DialogResult.Abort:
                        gameInstance.Connection.Disconnect();
                        Close();
                        return;

                    default:
                        gameInstance.Connection.Disconnect();
                        break;
                }

                gdAccountLogin = null;
            });
        }
        #endregion

        #region Menu and Tool Bar Handling

        /// <summary>
        /// Opens the server chooser only when disconnected; otherwise it reports the host already
        /// in use.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gameInstance.Connection.ConnectionStatus == ConnectionStatuses.Disconnected)
            {
                ConnectToServer();
            }
            else
            {
                MessageBox.Show(this, "Already connected to " + gameInstance.Connection.Host, Program.Name,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Any status other than Disconnected, including an attempt still in progress, is
        /// disconnected.
        /// </summary>
        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (gameInstance.Connection.ConnectionStatus != ConnectionStatuses.Disconnected)
            {
                gameInstance.Connection.Disconnect();
            }
            else
            {
                MessageBox.Show(this, "Not connected", Program.Name,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves to the character's layout file and reports the result.
        /// </summary>
        private void saveLayoutToCharacterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!SavePanelLayout(LayoutLocations.Character))
            {
                MessageBox.Show(this, "Failed to save current panel layout as the default layout for the character.",
                                    Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(this, "Saved current panel layout as the default layout for the character.",
                                    Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Saves to the global layout file and reports the result.
        /// </summary>
        private void saveLayoutAsDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!SavePanelLayout(LayoutLocations.Default))
            {
                MessageBox.Show(this, "Failed to save current panel layout as the global default layout.",
                                    Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(this, "Saved current panel layout as the global default layout.",
                                    Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// A failed character reload shows an error and leaves the current layout as it was.
        /// </summary>
        private void reloadCharacterLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!LoadPanelLayout(LayoutLocations.Character, true))
                MessageBox.Show(this, "Failed to reload panel layout saved to character.",
                                    Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Unlike the character reload, a failed default reload falls back to the built-in layout
        /// without a message.
        /// </summary>
        private void reloadDefaultLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!LoadPanelLayout(LayoutLocations.Default, true))
                SetBuiltInLayout(true);
        }

        private void resetCharacterLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetPanelLayout(LayoutLocations.Character);
        }

        private void resetDefaultLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetPanelLayout(LayoutLocations.Default);
        }

        /// <summary>
        /// Saves to a user-chosen *.cfx-layout file, which then becomes _CurrentLayout.
        /// </summary>
        private void exportLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.Title = "Select a Panel Layout";
                sfd.Filter = "Panel Layout Files|*.cfx-layout";

                if (sfd.ShowDialog() == DialogResult.Cancel)
                    return;

                if (!SavePanelLayout(LayoutLocations.External, sfd.FileName))
                {
                    MessageBox.Show(this, "Failed to save current panel layout to file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(this, "Saved current panel layout to file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Loads a user-chosen layout file. It is forced, so even the current file reloads.
        /// </summary>
        private void importLayoutFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var opf = new OpenFileDialog())
            {
                opf.Title = "Select a Saved Panel Layout";
                opf.CheckFileExists = true;
                opf.Filter = "Panel Layout Files|*.cfx-layout";

                if (opf.ShowDialog() == DialogResult.Cancel)
                    return;

                if (!LoadPanelLayout(LayoutLocations.External, true, opf.FileName))
                {
                    MessageBox.Show(this, "Failed to load panel layout from file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #region Misc Events

        /// <summary>
        /// Blocks the "apply" command while a container is open, unless the general setting allows
        /// it, by setting e.Cancel and posting a notice.
        /// </summary>
        private void UserCommandManager_OnUserCommand(object sender, UserCommandEventArgs e)
        {
            if (e.Command == "apply")
            {
                if (gsGeneral.ApplyItemsInOpenContainer == false && gameInstance.ItemManager.HasOpenContainer)
                {
                    gameInstance.MessageManager.AddClientMessage("Cannot apply with open container", MsgSubTypeClient.Notice);
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Local Commands

        /// <summary>
        /// Names the user types to run these client-side commands, all registered in FormMain_Load
        /// with LocalCommandHandler.
        /// </summary>
        const string LocalCommand_ListCommands = "localcommands";
        const string LocalCommand_ListPanels = "listpanels";
        const string LocalCommand_LoadDefaultLayout = "loaddefaultlayout";
        const string LocalCommand_LoadCharacterLayout = "loadcharacterlayout";
        const string LocalCommand_LoadLayoutFile = "loadlayoutfile";
        const string LocalCommand_EchoMessage = "echo";

        /// <summary>
        /// "localcommands help" lists each command with its description, and without "help" gives
        /// one comma-separated line. "listpanels" lists panel names alphabetically.
        /// "loaddefaultlayout" falls back to built-in. "loadcharacterlayout" has no fallback.
        /// "loadlayoutfile" needs a path or prints usage. "echo" posts non-blank text.
        /// </summary>
        private void LocalCommandHandler(string Command, string CommandParameters)
        {
            switch (Command)
            {
                case LocalCommand_ListCommands:
                    if (CommandParameters == "help")
                    {
                        foreach (var lc in gameInstance.UserCommandManager.LocalCommandDescriptions)
                        {
                            gameInstance.MessageManager.AddClientMessage(lc.Key + " - " + lc.Value, MsgSubTypeClient.Notice);
                        }
                    }
                    else
                    {
                        var localCommands = string.Join(", ", gameInstance.UserCommandManager.LocalCommands);
                        gameInstance.MessageManager.AddClientMessage(localCommands, MsgSubTypeClient.Notice);
                    }
                    break;

                case LocalCommand_ListPanels:
                    foreach (var panel in _GamePanels.OrderBy(x=>x.Name))
                    {
                        gameInstance.MessageManager.AddClientMessage(panel.Name, MsgSubTypeClient.Notice);
                    }
                    break;

                case LocalCommand_LoadDefaultLayout:
                    if (!LoadPanelLayout(LayoutLocations.Default, true))
                        SetBuiltInLayout(true);
                    break;

                case LocalCommand_LoadCharacterLayout:
                    LoadPanelLayout(LayoutLocations.Character, true);
                    break;

                case LocalCommand_LoadLayoutFile:
                    if (!string.IsNullOrWhiteSpace(CommandParameters))
                        LoadPanelLayout(LayoutLocations.External, true, CommandParameters);
                    else
                        gameInstance.MessageManager.AddClientMessage("Usage: " + Command + " <filename>", MsgSubTypeClient.Notice);
                    break;

                case LocalCommand_EchoMessage:
                    if (!string.IsNullOrWhiteSpace(CommandParameters))
                        gameInstance.MessageManager.AddClientMessage(CommandParameters, MsgSubTypeClient.Notice);
                    break;
            }
        }
        #endregion

        #region Settings Handling

        /// <summary>
        /// Requests each global settings page and subscribes to its changes; the advanced panel
        /// config is read only at load. The two dialog pages are requested for the request alone,
        /// and the returned objects are discarded. Main display changes are replayed here, before
        /// Load sets _InInitialSettingsLoad, so toolbar visibility and dock portions apply during
        /// construction.
        /// </summary>
        private void SetupSettings()
        {
            gsGeneral = settingsManager.RequestSettingsPage<GameSettingsGeneral>(GameSettingsGeneral.ID);
            gsGeneral.SettingChanged += GsInterface_SettingChanged;

            gsMainDisplay = settingsManager.RequestSettingsPage<GameSettingsMainDisplay>(GameSettingsMainDisplay.ID);
            gsMainDisplay.SettingChanged += GsInterface_SettingChanged;

            gsAutoCommands = settingsManager.RequestSettingsPage<GameSettingsAutoCommands>(GameSettingsAutoCommands.ID);
            gsAutoCommands.SettingChanged += GsInterface_SettingChanged;

            gsServer = settingsManager.RequestSettingsPage<GameSettingsServer>(GameSettingsServer.ID);
            gsServer.SettingChanged += GsInterface_SettingChanged;

            gsServerProtocol = settingsManager.RequestSettingsPage<GameSettingsServerProtocol>(GameSettingsServerProtocol.ID);
            gsServerProtocol.SettingChanged += GsInterface_SettingChanged;

            gsAdvancedGamePanelConfig = settingsManager.RequestSettingsPage<GameSettingsAdvancedGamePanelConfig>(GameSettingsAdvancedGamePanelConfig.ID);

            //Dialog settings
            _ = settingsManager.RequestSettingsPage<GameSettingsCreatePlayer>(GameSettingsCreatePlayer.ID);
            _ = settingsManager.RequestSettingsPage<GameSettingsMetaServers>(GameSettingsMetaServers.ID);

            gsMainDisplay.ManuallyTriggerSettingChanged(false);
        }

        /// <summary>
        /// Requests the window theme and server font pages and replays the window theme values.
        /// That includes the Theme case, which runs ChangeDockPanelTheme before the constructor
        /// assigns the theme itself.
        /// </summary>
        private void SetupThemeSettings()
        {
            gsThemeWindow = themeManager.RequestSettingsPage<GameSettingsThemeWindow>(GameSettingsThemeWindow.ID);
            gsThemeWindow.SettingChanged += GsInterface_SettingChanged;

            gsThemeServerFonts = themeManager.RequestSettingsPage<GameSettingsThemeServerFonts>(GameSettingsThemeServerFonts.ID);
            gsThemeServerFonts.SettingChanged += GsInterface_SettingChanged;

            gsThemeWindow.ManuallyTriggerSettingChanged(false);
        }

        /// <summary>
        /// Dispatches on the sending page, then on the setting name. The nameof cases stay in step
        /// if a property is renamed. The four dock portion cases are skipped during the initial
        /// replay in FormMain_Load.
        /// </summary>
        private void GsInterface_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            if(sender == gsThemeWindow)
            {
                switch (e.SettingName)
                {
                    case nameof(GameSettingsThemeWindow.BackgroundColour):
                        this.BackColor = gsThemeWindow.BackgroundColour;
                        break;

                    case nameof(GameSettingsThemeWindow.ForegroundColour):
                        this.ForeColor = gsThemeWindow.ForegroundColour;
                        break;

                    case nameof(GameSettingsThemeWindow.Font):
                        this.Font = gsThemeWindow.Font;
                        break;

                    case nameof(GameSettingsThemeWindow.Theme):
                        // The other tool strips are re-themed only when the dock theme really
                        // changed.
                        if (ChangeDockPanelTheme())
                            ApplyDockPanelTheme();
                        break;
                }
            }

            if(sender == gsThemeServerFonts)
            {
                switch (e.SettingName)
                {
                    case nameof(GameSettingsThemeServerFonts.FixedFont): TextFormat.FontFixed = gsThemeServerFonts.FixedFont; break;
                    case nameof(GameSettingsThemeServerFonts.ArcaneFont): TextFormat.FontArcane = gsThemeServerFonts.ArcaneFont; break;
                    case nameof(GameSettingsThemeServerFonts.HandwritingFont): TextFormat.FontHandwriting = gsThemeServerFonts.HandwritingFont; break;
                    case nameof(GameSettingsThemeServerFonts.StrangeFont): TextFormat.FontStrange = gsThemeServerFonts.StrangeFont; break;
                }
            }

            if(sender == gsMainDisplay)
            {
                switch(e.SettingName)
                {
                    case nameof(GameSettingsMainDisplay.ShowStatusToolBar):
                        statusStrip1.Visible = gsMainDisplay.ShowStatusToolBar;
                        break;

                    case nameof(GameSettingsMainDisplay.ShowPanelToolBar):
                        toolStripMain.Visible = gsMainDisplay.ShowPanelToolBar;
                        break;

                    case nameof(GameSettingsMainDisplay.PanelToolBarLocation):
                        // The setting's value is cast straight to DockStyle, so its numeric values
                        // must match DockStyle's.
                        toolStripMain.Dock = (DockStyle)gsMainDisplay.PanelToolBarLocation;
                        break;

                    case nameof(GameSettingsMainDisplay.ShowQuickKeysToolBar):
                        toolStripQuickKeys.Visible = gsMainDisplay.ShowQuickKeysToolBar;
                        break;

                    case nameof(GameSettingsMainDisplay.DockTopPortion):
                        if (!_InInitialSettingsLoad) dpMain.DockTopPortion = gsMainDisplay.DockTopPortion;
                        break;

                    case nameof(GameSettingsMainDisplay.DockLeftPortion):
                        if (!_InInitialSettingsLoad) dpMain.DockLeftPortion = gsMainDisplay.DockLeftPortion;
                        break;

                    case nameof(GameSettingsMainDisplay.DockRightPortion):
                        if (!_InInitialSettingsLoad) dpMain.DockRightPortion = gsMainDisplay.DockRightPortion;
                        break;

                    case nameof(GameSettingsMainDisplay.DockBottomPortion):
                        if (!_InInitialSettingsLoad) dpMain.DockBottomPortion = gsMainDisplay.DockBottomPortion;
                        break;
                }
            }

            if(sender == gsGeneral)
            {
                switch(e.SettingName)
                {
                    case nameof(GameSettingsGeneral.EchoToolbarCommands):
                        gameInstance.DisplayCommands = gsGeneral.EchoToolbarCommands;
                        break;
                }
            }

            if(sender == gsServer)
            {
                switch(e.SettingName)
                {
                    case nameof(GameSettingsServer.Darkness): gameInstance.Darkness = gsServer.Darkness; break;
                    case nameof(GameSettingsServer.FaceSet): gameInstance.FaceSet = gsServer.FaceSet; break;
                    case nameof(GameSettingsServer.Audio): gameInstance.Audio = gsServer.Audio; break;
                    case nameof(GameSettingsServer.NumLookObjects): gameInstance.NumLookObjects = gsServer.NumLookObjects; break;
                    case nameof(GameSettingsServer.MapSize): gameInstance.MapSize = gsServer.MapSize; break;
                    case nameof(GameSettingsServer.MapSizeMode): gameInstance.MapSizeMode = gsServer.MapSizeMode; break;
                }
            }

            if(sender == gsServerProtocol)
            {
                switch (e.SettingName)
                {
                    case nameof(GameSettingsServerProtocol.LoginMethod): gameInstance.LoginMethod = gsServerProtocol.LoginMethod; break;
                    case nameof(GameSettingsServerProtocol.ClientProtocolVersion): gameInstance.OverriddenClientProtocolVersion = gsServerProtocol.ClientProtocolVersion; break;
                    case nameof(GameSettingsServerProtocol.ServerProtocolVersion): gameInstance.OverriddenServerProtocolVersion = gsServerProtocol.ServerProtocolVersion; break;
                    case nameof(GameSettingsServerProtocol.ClientVersionString): gameInstance.ClientVersionString = gsServerProtocol.ClientVersionString; break;
                    case nameof(GameSettingsServerProtocol.DisconnectOnProtocolMismatch): gameInstance.DisconnectOnProtocolMismatch = gsServerProtocol.DisconnectOnProtocolMismatch; break;
                    case nameof(GameSettingsServerProtocol.ExtendedStats): gameInstance.ExtendedStats = gsServerProtocol.ExtendedStats; break;
                    case nameof(GameSettingsServerProtocol.SpellMon): gameInstance.SpellMon = gsServerProtocol.SpellMon; break;
                    case nameof(GameSettingsServerProtocol.NotificationLevel): gameInstance.NotificationLevel = gsServerProtocol.NotificationLevel; break;
                }
            }
        }
        #endregion

        #region Widget Switching

        /// <summary>
        /// Ignores senders that are not tool strip items and items whose Tag is not a GameCommand.
        /// </summary>
        protected void ExecuteGameCommand_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripItem tsi))
                return;

            if (!(tsi.Tag is GameCommand gc))
                return;

            gameInstance.ExecuteGameCommand(gc, this);
        }
        #endregion

        #region Game Plugin handling

        /// <summary>
        /// SetupGamePlugin runs after MainWindow is set but before the game instance and settings
        /// manager are assigned.
        /// </summary>
        private void InitGamePlugin(GamePluginBase gamePlugin)
        {
            _GamePlugins.Add(gamePlugin);

            gamePlugin.MainWindow = this;
            gamePlugin.SetupGamePlugin();
            gamePlugin.gameInstance = this.gameInstance;
            gamePlugin.settingsManager = this.settingsManager;
        }
        #endregion

        #region Game Panel handling
        private List<GamePluginBase> _GamePlugins = new List<GamePluginBase>();
        private List<GamePanelBase> _GamePanels = new List<GamePanelBase>();

        /// <summary>
        /// SetupGamePanel runs before the game instance and both managers are assigned.
        /// </summary>
        private void InitGamePanel(GamePanelBase gamePanel)
        {
            _GamePanels.Add(gamePanel);

            gamePanel.SetupGamePanel();
            gamePanel.gameInstance = this.gameInstance;
            gamePanel.settingsManager = this.settingsManager;
            gamePanel.themeManager = this.themeManager;
        }

        /// <summary>
        /// Skipped when the panel, the dock panel or the form is disposed or disposing. SavedSize
        /// is taken from the panel's size the first time. Float bounds centre the panel over the
        /// dock panel: a 1008x618 dock at screen (100,200) with a 400x300 panel gives x
        /// 504-200+100=404 and y 309-150+200=359. Hidden panels are docked or floated without
        /// showing.
        /// </summary>
        private void LayoutGamePanel(GamePanelBase gamePanel)
        {
            if (gamePanel == null || gamePanel.IsDisposed || gamePanel.Disposing ||
                dpMain == null || dpMain.IsDisposed || dpMain.Disposing || IsDisposed || Disposing)
                return;

            gamePanel.DockPanel = dpMain;

            if (gamePanel.SavedSize == Size.Empty)
                gamePanel.SavedSize = gamePanel.Size;

            var floatLocation = dpMain.PointToScreen(dpMain.Location);
            var floatBounds = new Rectangle(dpMain.Width / 2 - gamePanel.SavedSize.Width / 2 + floatLocation.X,
                                            dpMain.Height / 2 - gamePanel.SavedSize.Height / 2 + floatLocation.Y,
                                            gamePanel.SavedSize.Width, gamePanel.SavedSize.Height);

            //Ignore initial state if the gamePanel wants to layout itself
            if (gamePanel.HandleManualLayout(_GamePanels))
                return;

            switch (gamePanel.InitialState)
            {
                case GamePanelBase.InitialStates.Visible:    //Normal layout
                    break;

                case GamePanelBase.InitialStates.Hidden:   //Still layout the game panel (may become visible via settings), but keep it hidden for now
                    gamePanel.Hide();

                    if (gamePanel.ShowHint == DockState.Float)
                        gamePanel.FloatAt(dpMain, floatBounds, false);
                    else
                        gamePanel.DockTo(dpMain, gamePanel.ShowHint, false);
                    return;
            }

            // An Unknown hint uses the dock panel's own placement, Float uses the centred bounds,
            // and any other hint docks to that state.
            if (gamePanel.ShowHint == DockState.Unknown)
                gamePanel.Show(dpMain);
            else if (gamePanel.ShowHint == DockState.Float)
                gamePanel.Show(dpMain, floatBounds);
            else
                gamePanel.Show(dpMain, gamePanel.ShowHint);

        }
#endregion

        /// <summary>
        /// Opens the server chooser and optionally the welcome dialog, then shows one message box
        /// per plugin or panel load error. Composition part errors show the failing element and the
        /// inner exception.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            ConnectToServer();

            if (gsMainDisplay.ShowWelcomeOnStartup)
                ShowWelcomeDialog();

            foreach (var ex in gamePluginLoader.PluginErrors)
            {
                if (ex is System.ComponentModel.Composition.Primitives.ComposablePartException pex)
                {
                    FormFormattedMessageBox.Show(this,
                                                    $"Failed to load game plugin:\n\n{pex.Element?.ToString()}\n\n{pex.InnerException.ToString()}",
                                                    Program.Name);
                }
                else
                {
                    FormFormattedMessageBox.Show(this,
                                                $"Game Plugin Loader Error:\n\n{ex.ToString()}",
                                                Program.Name);
                }
            }

            foreach (var ex in gamePanelLoader.PluginErrors)
            {
                if (ex is System.ComponentModel.Composition.Primitives.ComposablePartException pex)
                {
                    FormFormattedMessageBox.Show(this,
                                                    $"Failed to load game panel:\n\n{pex.Element?.ToString()}\n\n{pex.InnerException.ToString()}",
                                                    Program.Name);
                }
                else
                {
                    FormFormattedMessageBox.Show(this,
                                                $"Game Panel Loader Error:\n\n{ex.ToString()}",
                                                Program.Name);
                }
            }
        }

        /// <summary>
        /// Closing while connected asks for confirmation, and Cancel keeps the form open.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (gameInstance.Connection.ConnectionStatus == ConnectionStatuses.Connected)
            {
                string Message = "Connected to server - are you sure you wish to quit?";

                if (MessageBox.Show(this, Message, Program.Name,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Disconnects, then detaches every manager and the game instance from each plugin before
        /// calling its cleanup.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            gameInstance.Connection.Disconnect();

            //Detach the managers from all game plugins and clean them up
            foreach (var gamePlugin in _GamePlugins)
            {
                gamePlugin.playerSettingsManager = null;
                gamePlugin.settingsManager = null;
                gamePlugin.gameInstance = null;
                gamePlugin.CleanupGamePlugin();
            }
        }
        #endregion

        private void ServerToClient_Music(object sender, MusicEventArgs e)
        {
        }

        private void ServerToClient_Sound(object sender, SoundEventArgs e)
        {
        }

        /// <summary>
        /// A checked lock item turns off end-user docking, so the user cannot drag panels.
        /// </summary>
        private void lockDockingToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            dpMain.AllowEndUserDocking = !lockDockingToolStripMenuItem.Checked;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string about = "Copyright (c) 2021 Alex Example\r\n\r\nLatest [i]Crossfire DockWindow Client[/i] Release:\r\nhttps://releases.example/dockclient/releases\r\n\r\nBuild Information:\r\nv0.8.13-0-g71ea8264\r\n2025-06-15  10:07 PM";

            FormFormattedMessageBox.Show(this, about, "Crossfire DockWindow Client v0.8.13.0");
        }

        /// <summary>
        /// Opens a non-modal settings window for the given manager, centred over the main form by
        /// hand. Example: a 1008x729 form at (50,40) with a 400x300 window puts it at (354,254).
        /// </summary>
        private void ShowSettingsPages(SettingsManager settingsManager)
        {
            if (settingsManager == null)
                return;

            var manager = new Core.GamePanels.Settings.GamePanelSettings()
            {
                SettingsDisplay = settingsManager.SettingsDisplay,
            };

            manager.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            manager.Text = Program.Name + " " + settingsManager.Description;
            manager.StartPosition = FormStartPosition.CenterParent;

            manager.StartPosition = FormStartPosition.Manual;
            manager.Location = new Point((Width - manager.Width) / 2 + Location.X,
                                            (Height - manager.Height) / 2 + Location.Y);
            manager.Show(this);
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSettingsPages(settingsManager);
        }


        private void themeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSettingsPages(themeManager);
        }


        /// <summary>
        /// Player settings exist only while a character is active.
        /// </summary>
        private void playerSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (playerSettingsManager != null)
                ShowSettingsPages(playerSettingsManager);
            else
                MessageBox.Show(this, "No active character to show settings for", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The extension names the file filter, so "settings" gives *.cfx-settings and "theme"
        /// gives *.cfx-theme.
        /// </summary>
        private void ExportSettings(Common.Settings.SettingsManager settingsManager, string extension)
        {
            using (var sfd = new SaveFileDialog())
            {
                sfd.Title = "Select a " + settingsManager.Description + " file";
                sfd.Filter = Program.Name + " " + settingsManager.Description + "|*.cfx-" + extension;

                if (sfd.ShowDialog() == DialogResult.Cancel)
                    return;

                if (!settingsManager.ExportSettings(sfd.FileName))
                {
                    MessageBox.Show(this, "Failed to export " + settingsManager.Description + " to file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(this, "Exported " + settingsManager.Description + " to file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private void exportSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportSettings(settingsManager, "settings");
        }

        private void exportPlayerSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (playerSettingsManager != null)
                ExportSettings(playerSettingsManager, "playersettings");
            else
                MessageBox.Show(this, "No active character to export settings from", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        private void exportThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportSettings(themeManager, "theme");
        }

        /// <summary>
        /// Returns true only when the user picked a file and the import succeeded. Cancelling
        /// returns false without a message.
        /// </summary>
        private bool ImportSettings(Common.Settings.SettingsManager settingsManager, string extension)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Select a " + settingsManager.Description + " file";
                ofd.Filter = Program.Name + " " + settingsManager.Description + "|*.cfx-" + extension;

                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return false;

                if (!settingsManager.ImportSettings(ofd.FileName))
                {
                    MessageBox.Show(this, "Failed to import " + settingsManager.Description + " from file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    MessageBox.Show(this, "Imported " + settingsManager.Description + " from file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
            }
        }

        private void importSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportSettings(settingsManager, "settings");
        }

        private void importPlayerSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (playerSettingsManager != null)
                ImportSettings(playerSettingsManager, "playersettings");
            else
                MessageBox.Show(this, "No active character to import settings to", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void importThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportSettings(themeManager, "theme");
        }

        /// <summary>
        /// Opens the page with the system's default handler for the address.
        /// </summary>
        private void crossfireWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://crossfire.real-time.com/");
        }

        private void crossfireWikiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://wiki.cross-fire.org/");
        }

        private void playersHandbookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://crossfire.real-time.com/guides/handbook/index.html");
        }

        private void crossfireAtlasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.crossfireatlas.net/");
        }

        private void welcomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowWelcomeDialog();
        }

        /// <summary>
        /// Keeps one welcome dialog. A second call brings the open one to the front, and the
        /// callback clears the field so the next call opens a new one.
        /// </summary>
        public void ShowWelcomeDialog()
        {
            if (gdWelcome == null)
            {
                gdWelcome = new GameDialogWelcome()
                {
                    gameInstance = this.gameInstance,
                    settingsManager = this.settingsManager,
                    themeManager = this.themeManager,
                    mainFormInstance = this,
                };

                gdWelcome.ShowDialog(this, rc =>
                {
                    gdWelcome = null;
                });
            }
            else
            {
                gdWelcome.BringToFront();
            }
        }

        /// <summary>
        /// Called by the welcome dialog to import a theme file.
        /// </summary>
        public void WelcomeImportTheme()
        {
            ImportSettings(themeManager, "theme");
        }

        /// <summary>
        /// Called by the welcome dialog to open the theme settings.
        /// </summary>
        public void WelcomeSetupTheme()
        {
            ShowSettingsPages(themeManager);
        }

        /// <summary>
        /// Loads a chosen layout file, then saves it as the global default. After that, the default
        /// file is _CurrentLayout and is what startup loads.
        /// </summary>
        public void WelcomeImportDefaultLayout()
        {
            using (var opf = new OpenFileDialog())
            {
                opf.Title = "Select a Saved Panel Layout";
                opf.CheckFileExists = true;
                opf.Filter = "Panel Layout Files|*.cfx-layout";

                if (opf.ShowDialog() == DialogResult.Cancel)
                    return;

                if (!LoadPanelLayout(LayoutLocations.External, true, opf.FileName))
                {
                    MessageBox.Show(this, "Failed to load panel layout from file",
                                        Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    //save the newly loaded layout to the default
                    if (!SavePanelLayout(LayoutLocations.Default))
                    {
                        MessageBox.Show(this, "Failed to save current panel layout as the global default layout.",
                                            Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(this, "Saved current panel layout as the global default layout.",
                                            Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
    }
}
