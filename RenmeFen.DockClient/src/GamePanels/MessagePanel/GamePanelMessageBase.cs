using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Common.Settings;

using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers.MessageManagement;
using TheBlackRoom.WinForms.Extensions;


namespace RenmeFen.DockClient.GamePanels.MessagePanel
{
    /// <summary>
    /// Shows the game's messages that its filter page lets through and, when ShowCommandArea is
    /// set, a command line with history and auto-complete that sends through UserCommandManager.
    /// </summary>
    public class GamePanelMessageBase : GamePanel, IGamePanelCommand, IGamePanelFocus
    {
        protected RichTextBox rtbMessages = new RichTextBox();
        protected TextBox tbCommand = new TextBox();

        private GameSettingsMessageFilterBase gsMessageFilter;
        private GameSettingsMessagesPanelInput gsPanelInput;
        private readonly List<string> history = new List<string>();
        private int historyIndex;
        private string tabPrefix, tabCompletion;
        private int tabIndex;

        public GamePanelMessageBase()
        {
            Text = "Messages";
            HideOnClose = true;
            ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;

            rtbMessages.Name = nameof(rtbMessages);
            rtbMessages.Dock = DockStyle.Fill;
            rtbMessages.ReadOnly = true;
            rtbMessages.BorderStyle = BorderStyle.None;
            rtbMessages.HideSelection = false;
            // Once the font or colour changed while the box had no window (hidden, or between
            // layouts), Mono's box puts all its text in that font and colour at each new window;
            // the messages keep their own.
            rtbMessages.HandleCreated += (s, e) => typeof(TextBoxBase).GetField("delayed_font_or_color_change",
                BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(rtbMessages, false);

            tbCommand.Name = nameof(tbCommand);
            tbCommand.Dock = DockStyle.Bottom;
            tbCommand.Visible = false;
            tbCommand.KeyDown += tbCommand_KeyDown;
            // Tab reaches KeyDown instead of moving the focus.
            tbCommand.PreviewKeyDown += (s, e) => e.IsInputKey |= e.KeyCode == Keys.Tab;

            gwContent.Controls.Add(rtbMessages);
            gwContent.Controls.Add(tbCommand);

            GameInstanceChanged += GamePanel_GameInstanceChanged;
            SettingsManagerChanged += GamePanel_SettingsManagerChanged;
        }

        /// <summary>
        /// Shows the command line below the messages.
        /// </summary>
        public bool ShowCommandArea
        {
            get { return tbCommand.Visible; }
            set { tbCommand.Visible = value; }
        }

        /// <summary>
        /// The primary message panel is the one focus returns to (GameInstance.FocusPanel).
        /// </summary>
        protected virtual bool PrimaryMessagePanel => false;

        /// <summary>
        /// The primary command panel takes command text from keybinds (GameInstance.CommandPanel).
        /// </summary>
        protected virtual bool PrimaryCommandPanel => false;

        protected virtual GameSettingsMessageFilterBase RequestMessageFilterSettingsPage(SettingsManager sm)
        {
            return sm.RequestSettingsPage<GameSettingsMessageFilter>("messagefilter");
        }

        protected override IEnumerable<SettingsPage> SettingsPages =>
            new SettingsPage[] { gsMessageFilter, gsPanelInput }.Where(x => x != null);

        public override IEnumerable<Control> DefaultKeyboardHandling
        {
            get { yield return tbCommand; }
        }

        protected override Control ForceFocusControl => ShowCommandArea ? tbCommand : null;

        protected override IEnumerable<Control> ApplyThemeBackgroundColour => base.ApplyThemeBackgroundColour.Concat(new Control[] { rtbMessages, tbCommand });
        protected override IEnumerable<Control> ApplyThemeForegroundColour => base.ApplyThemeForegroundColour.Concat(new Control[] { rtbMessages, tbCommand });
        protected override IEnumerable<Control> ApplyThemeFont => base.ApplyThemeFont.Concat(new Control[] { rtbMessages, tbCommand });

        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.MessageManager.Message += MessageManager_Message;
                    if (PrimaryCommandPanel)
                    {
                        e.Instance.CommandPanel = this;
                        e.Instance.AutoCompleteManager.AutoCompleteCommandsChanged += AutoCompleteManager_AutoCompleteCommandsChanged;
                        UpdateAutoComplete();
                    }
                    if (PrimaryMessagePanel)
                        e.Instance.FocusPanel = this;
                    break;

                case ChangeTypes.Removing:
                    e.Instance.MessageManager.Message -= MessageManager_Message;
                    if (e.Instance.CommandPanel == this)
                    {
                        e.Instance.CommandPanel = null;
                        e.Instance.AutoCompleteManager.AutoCompleteCommandsChanged -= AutoCompleteManager_AutoCompleteCommandsChanged;
                    }
                    if (e.Instance.FocusPanel == this)
                        e.Instance.FocusPanel = null;
                    break;
            }
        }

        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    gsMessageFilter = RequestMessageFilterSettingsPage(e.Instance);
                    if (PrimaryCommandPanel)
                    {
                        gsPanelInput = e.Instance.RequestSettingsPage<GameSettingsMessagesPanelInput>("messagespanelinput");
                        gsPanelInput.SettingChanged += gsPanelInput_SettingChanged;
                        UpdateAutoComplete();
                    }
                    break;

                case ChangeTypes.Removing:
                    if (gsPanelInput != null)
                        gsPanelInput.SettingChanged -= gsPanelInput_SettingChanged;
                    gsPanelInput = null;
                    gsMessageFilter = null;
                    break;
            }
        }

        private void gsPanelInput_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            UpdateAutoComplete();
        }

        private void AutoCompleteManager_AutoCompleteCommandsChanged(object sender, EventArgs e)
        {
            UpdateAutoCompleteSource();
        }

        /// <summary>
        /// Hands the input page's choices to the auto-complete manager, which then rebuilds its
        /// list.
        /// </summary>
        private void UpdateAutoComplete()
        {
            var acm = gameInstance?.AutoCompleteManager;
            if (acm == null || gsPanelInput == null)
                return;

            acm.IncludeHelpCommands = gsPanelInput.IncludeHelpCommands;
            acm.IncludeEmotes = gsPanelInput.IncludeEmotes;
            acm.IncludeLocalCommands = gsPanelInput.IncludeLocalCommands;
            acm.IncludeDMCommands = gsPanelInput.IncludeDMCommands;
            UpdateAutoCompleteSource();
        }

        /// <summary>
        /// Fills the command box's suggestions from the auto-complete manager's list.
        /// </summary>
        private void UpdateAutoCompleteSource()
        {
            var acm = gameInstance?.AutoCompleteManager;
            if (acm == null || gsPanelInput == null)
                return;

            tbCommand.UIThread(() =>
            {
                var source = new AutoCompleteStringCollection();
                source.AddRange(acm.AutoCompleteCommands.ToArray());
                tbCommand.AutoCompleteCustomSource = source;
                tbCommand.AutoCompleteSource = AutoCompleteSource.CustomSource;
                tbCommand.AutoCompleteMode = (AutoCompleteMode)gsPanelInput.AutoCompletionMode;
            });
        }

        /// <summary>
        /// A message shows unless the filter page hides its type.
        /// </summary>
        protected bool ShowMessage(MessageInfo message)
        {
            return gsMessageFilter == null || gsMessageFilter.GetFilterType(message.MessageType) == GameSettingsMessageFilterBase.FilterType.Show;
        }

        private void MessageManager_Message(object sender, MessageInfo e)
        {
            if (!ShowMessage(e) || string.IsNullOrEmpty(e.Message))
                return;

            // A hidden panel's box can be without a window, so the dock panel's thread writes it.
            ((Control)DockPanel ?? rtbMessages).UIThread(() =>
            {
                // Black and white are the theme's text colour; the others are named colours.
                var colour = e.Colour == NewDrawInfo.Black || e.Colour == NewDrawInfo.White ? rtbMessages.ForeColor
                    : Color.FromName(e.Colour == NewDrawInfo.Grey ? "Gray" : e.Colour.ToString());
                // Each message on its own line: the line break goes in at the end, not at the
                // caret (which Mono leaves before the last character), then the message after it.
                if (rtbMessages.TextLength > 0)
                {
                    rtbMessages.Select(rtbMessages.TextLength, 0);
                    rtbMessages.SelectedText = "\n";
                }
                rtbMessages.Select(rtbMessages.TextLength, 0);
                rtbMessages.SelectedRtf = TextFormat.FormatToRtf(e.Message, colour,
                    rtbMessages.Font.Name, rtbMessages.Font.SizeInPoints);
                rtbMessages.ScrollToCaret();
            });
        }

        private void tbCommand_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    SendCommand();
                    break;

                case Keys.Up:
                case Keys.Down:
                    if (history.Count == 0)
                        return;
                    historyIndex = Math.Max(0, Math.Min(history.Count - 1, historyIndex + (e.KeyCode == Keys.Up ? -1 : 1)));
                    tbCommand.Text = history[historyIndex];
                    tbCommand.SelectionStart = tbCommand.TextLength;
                    break;

                case Keys.Escape:
                    tbCommand.Clear();
                    break;

                // The default mode's tab completion: each Tab gives the next command that starts
                // with the typed text.
                case Keys.Tab:
                    if (gameInstance == null || (gsPanelInput != null && gsPanelInput.AutoCompletionMode != GameSettingsMessagesPanelInput.AutoCompleteModeDesc.None))
                        return;
                    if (tbCommand.Text != tabCompletion)
                    {
                        tabPrefix = tbCommand.Text;
                        tabIndex = -1;
                    }
                    var matches = gameInstance.AutoCompleteManager.AutoCompleteCommands.Where(x => x.StartsWith(tabPrefix, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (matches.Count == 0)
                        break;
                    tabIndex = (tabIndex + 1) % matches.Count;
                    tbCommand.Text = tabCompletion = matches[tabIndex];
                    tbCommand.SelectionStart = tbCommand.TextLength;
                    break;

                default:
                    return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        private void SendCommand()
        {
            var command = tbCommand.Text.Trim();
            tbCommand.Clear();
            // Keys go back to the game (keybinds) once the command is sent.
            rtbMessages.Focus();
            if (command.Length == 0 || gameInstance == null)
                return;

            history.Remove(command);
            history.Add(command);
            historyIndex = history.Count;

            gameInstance.UserCommandManager.SendUserCommand(command);
        }

        /// <summary>
        /// Puts a command (e.g. from an edit-mode keybind) into the command line and focuses it.
        /// </summary>
        public void SetCommandText(string text, bool append)
        {
            tbCommand.UIThread(() =>
            {
                ShowCommandArea = true;
                tbCommand.Text = append ? tbCommand.Text + text : text;
                tbCommand.Focus();
                tbCommand.SelectionStart = tbCommand.TextLength;
            });
        }

        void IGamePanelFocus.Focus()
        {
            rtbMessages.UIThread(() =>
            {
                if (!DockStateVisible)
                    return;
                Activate();
                rtbMessages.Focus();
            });
        }
    }
}
