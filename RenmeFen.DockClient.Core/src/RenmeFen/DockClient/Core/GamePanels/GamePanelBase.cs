using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.WinForms.Extensions;
using WeifenLuo.WinFormsUI.Docking;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.DockClient.Core.Utility.Controls;
using RenmeFen.DockClient.Data;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using Common.Docking;
using Common;
using Common.Settings;
using System.Windows.Forms.Design;

namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// Provides a base class for implementing custom game panels
    /// </summary>
    /// <remarks>
    /// GamePanels can be added to the user interface here and will appear in the standard View menu.
    /// </remarks>
    public partial class GamePanelBase : DockContent
    {
        /// <summary>
        /// Bit pattern of values that provide the behaviour as the game state reverts to Login.
        /// </summary>
        /// <remarks>
        /// These are used as bit flags so they can be grouped together by using a bitwise-OR operation.
        /// </remarks>
        [Flags]
        public enum ClearTypeFlags
        {
            /// <summary>
            /// Distinct bits, so both can be set at once: Server | Player is 3.
            /// </summary>
            Server = 1,
            Player = 2,
            All = Server | Player,
        }

        /// <summary>
        /// Initial visibility states for a GamePanel.
        /// </summary>
        public enum InitialStates
        {
            /// <summary>
            /// Visible is 0, so an unset value means visible.
            /// </summary>
            Visible = 0,
            Hidden = 1,
        }

        // Command strings to use for hte local commands.
        private const string LocalCommand_ShowPanel = "showpanel";
        private const string LocalCommand_ClosePanel = "closepanel";
        private const string LocalCommand_TogglePanel = "togglepanel";
        private const string LocalCommand_SetAutoHide = "enableautohidepanel";
        private const string LocalCommand_ClearAutoHide = "disableautohidepanel";
        private const string LocalCommand_ToggleAutoHide = "toggleautohidepanel";
        private const string LocalCommand_PeekPanel = "peekpanel";


        #region Specialized Update events that trigger from Timer.

        // Used to lock the update operations between UpdateX calls and the controlUpdateTimer_Tick calls.
        private readonly object _controlUpdateLock = new object();

        // These 3 dictionaries contain the values that need updating and the control to update on tick events.
        //
        // Even though it should be guarenteed that our updates are on the UIThread, these collections need to support 
        // threading for when the updates are called while in the timer update.
        private Dictionary<Control, string> _controlUpdate_ControlText = new Dictionary<Control, string>();
        private Dictionary<PictureBox, Image> _controlUpdate_PictureBoxImage = new Dictionary<PictureBox, Image>();
        private Dictionary<BarLabelBase, float> _controlUpdate_BarLabelBaseValue = new Dictionary<BarLabelBase, float>();

        /// <summary>
        /// Sets the amount of milliseconds between ticks for the internal multi-cast update timer.
        /// </summary>
        /// <remarks>
        /// This affects the update of controls that use the UpdateX methods.
        /// </remarks>
        protected int ControlUpdateInterval
        {
            get => controlUpdateTimer.Interval;
            // System.Windows.Forms.Timer rejects values below 1. The designer starts it enabled at
            // 33 ms, about 30 flushes a second.
            set => controlUpdateTimer.Interval = value;
        }

        /// <summary>
        /// The timer tick event to perform the actual update of the controls based on the UpdateX methods.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void controlUpdateTimer_Tick(object sender, EventArgs e)
        {
            // The lock is held for the whole flush and is reentrant on the UI thread. A handler
            // fired by one of the setters below must not call an UpdateX method, because that
            // would change a dictionary while it is being enumerated and throw.
            lock (_controlUpdateLock)
            {
                #region Handle Control.Text Changes

                foreach (KeyValuePair<Control, string> kv in _controlUpdate_ControlText)
                {
                    Control control = kv.Key;
                    string controlText = kv.Value;

                    // An entry whose control was disposed, or has no handle yet, is skipped
                    // without touching the control.
                    if (control.IsDisposed || !control.IsHandleCreated)
                    {
                        continue;
                    }

                    // Equal text is not set again, so unchanged values cost nothing on each tick.
                    if (control.Text == controlText)
                    {
                        continue;
                    }

                    control.Text = controlText;
                }

                #endregion

                #region Handle PictureBox Image

                foreach (KeyValuePair<PictureBox, Image> kv in _controlUpdate_PictureBoxImage)
                {
                    PictureBox pbox = kv.Key;
                    Image pboxImage = kv.Value;

                    if (pbox.IsDisposed || !pbox.IsHandleCreated)
                    {
                        continue;
                    }

                    // Images compare by reference, so a different Image instance with the same
                    // content is still assigned.
                    if (pbox.Image == pboxImage)
                    {
                        continue;
                    }

                    pbox.Image = pboxImage;
                }

                #endregion

                #region Handle BarLabelBase.Value Changes

                foreach (KeyValuePair<BarLabelBase, float> kv in _controlUpdate_BarLabelBaseValue)
                {
                    BarLabelBase barLabelBase = kv.Key;
                    float barLabelBaseValue = kv.Value;

                    if (barLabelBase.IsDisposed || !barLabelBase.IsHandleCreated)
                    {
                        continue;
                    }

                    // This is an exact float comparison; any difference, however small, is
                    // applied.
                    if (barLabelBase.Value == barLabelBaseValue)
                    {
                        continue;
                    }

                    barLabelBase.Value = barLabelBaseValue;
                }

                #endregion

                #region Clear out the Update Collections.

                // Every queued value is dropped here, including ones skipped above because the
                // control had no handle yet. A value queued before the handle exists is lost and
                // has to be queued again.
                _controlUpdate_ControlText.Clear();
                _controlUpdate_PictureBoxImage.Clear();
                _controlUpdate_BarLabelBaseValue.Clear();

                #endregion
            }
        }

        /// <summary>
        /// Set the value of control's Text property to be updated on the next timer tick.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="text"></param>
        protected void UpdateControlText(Control control, string text)
        {
            // Null or already disposed controls are ignored. The text itself may be null and is
            // queued as it is.
            if (control == null || control.IsDisposed) { return; }

            lock (_controlUpdateLock)
            {
                // The dictionary is keyed by control, so only the last text queued between two
                // ticks is applied. Earlier values are overwritten and never shown.
                _controlUpdate_ControlText[control] = text;
            }
        }

        /// <summary>
        /// Set the value of pictureBox's Image property to be updated on the next timer tick.
        /// </summary>
        /// <param name="pictureBox"></param>
        /// <param name="image"></param>
        protected void UpdatePictureBoxImage(PictureBox pictureBox, Image image)
        {
            if (pictureBox == null || pictureBox.IsDisposed) { return; }

            lock (_controlUpdateLock)
            {
                _controlUpdate_PictureBoxImage[pictureBox] = image;
            }
        }

        /// <summary>
        /// Set the value of barLabelBase's Value property to be updated on the next timer tick.
        /// </summary>
        /// <param name="barLabelBase"></param>
        /// <param name="value"></param>
        protected void UpdateBarLabelBaseValue(BarLabelBase barLabelBase, float value)
        {
            if (barLabelBase == null || barLabelBase.IsDisposed) { return; }

            lock (_controlUpdateLock)
            {
                _controlUpdate_BarLabelBaseValue[barLabelBase] = value;
            }
        }

        #endregion

        #region Gamepanel User Interface elements used in designer.

        /// <summary>
        /// The display style used for the GamePanel's toolbar item.
        /// </summary>
        [Category("GamePanel Setup")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual ToolStripItemDisplayStyle ToolBarDisplayStyle { get; } = ToolStripItemDisplayStyle.Image;

        /// <summary>
        /// The GamePanel's menu name, used to group together multiple GamePanels in the View menu
        /// </summary>
        [Category("GamePanel Setup")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string MenuGroup { get; } = String.Empty;

        // Content panel that fills the GamePanel; derived panels place their controls within it.
        protected Panel gwContent;
        #endregion

        /// <summary>
        /// A saved size for this GamePanel.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Size SavedSize { get; set; } = Size.Empty;


        /// <summary>
        /// The amount of scaling this GamePanel has been resized by during DPI adjustments.
        /// </summary>
        protected SizeF FormScaleFactor { get; private set; } = new SizeF(1.0f, 1.0f);

        // A collection of toolstrip items that when attached to this GamePanel can toggle the visibility
        // of itself.
        private List<ToolStripItem> BoundToolStripItems = new List<ToolStripItem>();

        public GamePanelBase()
        {
            InitializeComponent();
            // KeyPreview lets OnKeyDown and OnKeyUp see keys before the focused child does, and
            // the modifier forwarding depends on that.
            KeyPreview = true;
        }

        public virtual void SetupGamePanel()
        {
            // The tab context menu is set only through this call, so overrides have to call the
            // base to keep it.
            BuildTabPageMenu();
        }

        #region Public Properties

        /// <summary>
        /// Provides access to the common objects used by the Game System
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GameInstance gameInstance
        {
            get
            {
                return _gameInstance;
            }
            set
            {
                if (_gameInstance == value)
                {
                    return;
                }

                // The old instance is fully unhooked before the field changes. Removing is raised
                // while the property still returns the old instance, so handlers can detach from
                // it.
                if (_gameInstance != null)
                {
                    _gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
                    _gameInstance.ServerToClient.Player -= ServerToClient_Player;
                    _gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_ShowPanel);
                    _gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_ClosePanel);
                    _gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_TogglePanel);
                    _gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_SetAutoHide);
                    _gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_ClearAutoHide);
                    _gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_ToggleAutoHide);
                    _gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_PeekPanel);

                    GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>(_gameInstance, ChangeTypes.Removing));
                }

                _gameInstance = value;

                if (_gameInstance != null)
                {
                    _gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
                    _gameInstance.ServerToClient.Player += ServerToClient_Player;
                    _gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_ShowPanel, LocalCommandHandler, "Shows a given GamePanel");
                    _gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_ClosePanel, LocalCommandHandler, "Closes a given GamePanel");
                    _gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_TogglePanel, LocalCommandHandler, "Toggles between show and close for a given GamePanel");
                    _gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_SetAutoHide, LocalCommandHandler, "Enable autohide for a given GamePanel");
                    _gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_ClearAutoHide, LocalCommandHandler, "Disable autohide for a given GamePanel");
                    _gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_ToggleAutoHide, LocalCommandHandler, "Toggles autohide for a given GamePanel");
                    _gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_PeekPanel, LocalCommandHandler, "Peeks at a given autohidden GamePanel");

                    // Adding is raised only after the status, player and local command hooks exist
                    // on the new instance.
                    GameInstanceChanged?.Invoke(this, new InstanceChangedEventArgs<GameInstance>(_gameInstance, ChangeTypes.Adding));
                }
            }
        }
        private GameInstance _gameInstance = null;

        private void LocalCommandHandler(string Command, string CommandParameters)
        {
            // A command not listed here skips these checks and matches nothing in the second
            // switch, so it has no effect.
            switch (Command)
            {
                case LocalCommand_ShowPanel:
                case LocalCommand_PeekPanel:
                case LocalCommand_ClosePanel:
                case LocalCommand_TogglePanel:
                case LocalCommand_SetAutoHide:
                case LocalCommand_ClearAutoHide:
                case LocalCommand_ToggleAutoHide:
                    // An empty or blank parameter only prints the usage line.
                    if (String.IsNullOrWhiteSpace(CommandParameters))
                    {
                        gameInstance.MessageManager.AddClientMessage($"Usage: {Command} <PanelName>", MsgSubTypeClient.Notice);

                        return;
                    }

                    // Every panel registers the same command names. The parameter picks one panel
                    // by exact, case-sensitive match with Name, e.g. "togglepanel Chat" acts only
                    // on the panel named "Chat".
                    if (Name != CommandParameters)
                    {
                        return;
                    }

                    // Panels shown as documents ignore every one of these commands.
                    if (DockState == DockState.Document)
                    {
                        return;
                    }

                    break;
            }

            switch (Command)
            {
                case LocalCommand_ShowPanel: { Show(); break; }
                case LocalCommand_ClosePanel: { Hide(); break; }
                case LocalCommand_TogglePanel:
                    {
                        if (DockStateVisible)
                        {
                            Hide();
                        }
                        else
                        {
                            Show();
                        }
                        break;
                    }

                case LocalCommand_SetAutoHide: { DockState = DockHelper.SetAutoHideState(DockState); break; }
                case LocalCommand_ClearAutoHide: { DockState = DockHelper.ClearAutoHideState(DockState); break; }
                case LocalCommand_ToggleAutoHide: { DockState = DockHelper.ToggleAutoHideState(DockState); break; }
                case LocalCommand_PeekPanel:
                    {
                        // Peek only works on a panel that is already in an auto-hide state;
                        // otherwise it does nothing.
                        if (DockHelper.IsDockStateAutoHide(DockState))
                        {
                            DockPanel.ActiveAutoHideContent = this;
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Provides access to the common SettingsManager objects used by the Game System.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager settingsManager
        {
            get
            {
                return _settingsManager;
            }
            set
            {
                if (_settingsManager == value) { return; }

                if (_settingsManager != null)
                {
                    SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_settingsManager, ChangeTypes.Removing));
                }

                _settingsManager = value;

                if (_settingsManager != null)
                {
                    SettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_settingsManager, ChangeTypes.Adding));
                }
            }
        }
        private SettingsManager _settingsManager = null;

        /// <summary>
        /// Provides access to the common Theme manager SettingManager objects used by the Game System.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager themeManager
        {
            get
            {
                return _themeManager;
            }
            set
            {
                if (_themeManager == value) { return; }

                // gsThemeWindow is cleared before Removing is raised, so Removing handlers cannot
                // reach the old theme page through it. Adding handlers can, because it is set
                // before Adding.
                if (_themeManager != null)
                {
                    gsThemeWindow.SettingChanged -= gameSettingsThemeWindow_SettingChanged;
                    gsThemeWindow = null;

                    ThemeManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_themeManager, ChangeTypes.Removing));
                }

                _themeManager = value;

                if (_themeManager != null)
                {
                    // Theme updates reach this panel only through SettingChanged on the
                    // "themewindow" page.
                    gsThemeWindow = _themeManager.RequestSettingsPage<GameSettingsThemeWindow>("themewindow");
                    gsThemeWindow.SettingChanged += gameSettingsThemeWindow_SettingChanged;

                    ThemeManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_themeManager, ChangeTypes.Adding));
                }
            }
        }
        private SettingsManager _themeManager = null;

        /// <summary>
        /// Provides access to the common Player Settings (NewLogin Specific) SettingManager objects used by the Game System.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager playerSettingsManager
        {
            get
            {
                return _playerSettingsManager;
            }
            set
            {
                if (_playerSettingsManager == value) { return; }

                if (_playerSettingsManager != null)
                {
                    PlayerSettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_playerSettingsManager, ChangeTypes.Removing));
                }

                _playerSettingsManager = value;

                if (_playerSettingsManager != null)
                {
                    PlayerSettingsManagerChanged?.Invoke(this, new InstanceChangedEventArgs<SettingsManager>(_playerSettingsManager, ChangeTypes.Adding));
                }
            }
        }
        private SettingsManager _playerSettingsManager = null;

        /// <summary>
        /// Provides access to the theme windows settings page.
        /// </summary>
        protected GameSettingsThemeWindow gsThemeWindow { get; private set; } = null;

        #endregion

        #region Settings and Theme Change/Initialization/Termination handling.


        private void gameSettingsThemeWindow_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            // Events from any sender other than a theme page are ignored.
            if (!(sender is GameSettingsThemeWindow theme)) { return; }

            ThemeChanged(theme, e);
        }

        #endregion

        #region External User Key and Modifier handling

        #region Keyboard and Modifier handling
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The keyData argument is replaced by Globals.AdjustedKeyData, so every test below,
            // and the base call, uses that value rather than the one carried by the message.
            keyData = Globals.AdjustedKeyData;

            // Only a bare Escape counts. Escape held with Ctrl, Shift or Alt goes on to the checks
            // below, and a docked panel ignores it here.
            if ((keyData & Keys.KeyCode) == Keys.Escape && ModifierKeys == Keys.None && DockState == DockState.Float)
            {
                Hide();
                // Escape on a floating GamePanel hides it and consumes the key event.

                return true;
            }

            // A focused control listed in DefaultKeyboardHandling gets normal key processing
            // instead of the game. With a null list, no control is exempt.
            if (DefaultKeyboardHandling != null)
            {
                foreach (Control c in DefaultKeyboardHandling)
                {
                    if (c.ContainsFocus)
                    {
                        return base.ProcessCmdKey(ref msg, keyData);
                    }
                }
            }

            // Modifier-only presses pass on here. OnKeyDown and OnKeyUp report them to the game.
            if (Utility.FormHelper.CheckOnlyModifier(keyData))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // Any other key goes to the game and is consumed by returning true, even when
            // gameInstance is null. Child controls only see such keys when listed in
            // DefaultKeyboardHandling.
            gameInstance?.HandleKeyPress(keyData);

            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (DefaultKeyboardHandling != null)
            {
                foreach (Control c in DefaultKeyboardHandling)
                {
                    if (c.ContainsFocus)
                    {
                        base.OnKeyDown(e);
                        return;
                    }
                }
            }

            // The adjusted key data is used here as in ProcessCmdKey, not e.KeyData.
            Keys keyData = Globals.AdjustedKeyData;
            if (Utility.FormHelper.CheckOnlyModifier(keyData))
            {
                // Marking the event handled keeps the modifier press from also reaching the
                // focused child.
                gameInstance?.HandleModifierDown(keyData);
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (DefaultKeyboardHandling != null)
            {
                foreach (Control c in DefaultKeyboardHandling)
                {
                    if (c.ContainsFocus)
                    {
                        base.OnKeyUp(e);
                        return;
                    }
                }
            }

            Keys keyData = Globals.AdjustedKeyData;
            if (Utility.FormHelper.CheckOnlyModifier(keyData))
            {
                // The release is reported as well, so the game can track the modifier from press
                // to release.
                gameInstance?.HandleModifierUp(keyData);
                e.Handled = true;
                return;
            }

            base.OnKeyUp(e);
        }
        #endregion
        #endregion

        #region GamePanel Data Methods for derived.

        /// <summary>
        /// Provides the image used for this GamePanel in menus and toolbars.
        /// </summary>
        [Category("GamePanel Setup")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Image ToolMenuImage { get; } = null;

        /// <summary>
        /// Provides all the Default Keyboard Handling controls. 
        /// Must be overriden to provide functionality.
        /// </summary>
        /// <remarks>
        /// The Keypreview property must be set to true to use this.
        /// </remarks>
        [Category("GamePanel Setup")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual System.Collections.Generic.IEnumerable<Control> DefaultKeyboardHandling { get; } = null;

        /// <summary>
        /// Provides an individual type of this GamePanel for tailored layout settings per type.
        /// </summary>
        [Category("GamePanel Setup")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual GamePanelTypeFlags GamePanelType { get; }

        /// <summary>
        /// Determines if this panel is in one of the displayed DockStates
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool DockStateVisible
        {
            // Unknown and Hidden count as not shown. Float, Document, the docked states and the
            // auto-hide states all count as shown, including a collapsed auto-hide panel.
            get { return DockState != DockState.Unknown && DockState != DockState.Hidden; }
        }

        /// <summary>
        /// Provides the initial state of this GamePanel
        /// </summary>
        [Category("GamePanel Setup")]
        [DefaultValue(InitialStates.Visible)]
        public InitialStates InitialState { get; set; } = InitialStates.Visible;

        /// <summary>
        /// Fires off if manual layout is needed after a SetMainWindowRegionSizes call.
        /// </summary>
        /// <param name="gamePanels">List of current open GamePanels</param>
        /// <returns>returns true if Layout should be invokved, false otherwise.</returns>
        public virtual bool HandleManualLayout(List<GamePanelBase> gamePanels) { return false; }

        /// <summary>
        /// Provides the priority of manual layout.
        /// </summary>
        /// <remarks>
        /// Larger values of priority will go before smaller valued priorities when manual layout is called.
        /// </remarks>
        public virtual int ManualLayoutPriority { get; } = 0;
        #endregion

        #region  Design Time Methods and Variables.
        /// <summary>
        /// Determines if we are in Design Mode or not.
        /// </summary>
        protected bool InDesignMode
        {
            get
            {
                // DesignMode is false inside constructors and for nested controls, so the
                // LicenseManager check covers those cases.
                return LicenseManager.UsageMode == LicenseUsageMode.Designtime || DesignMode;
            }
        }
        #endregion

        #region Tab Page Context Menu construction.
        /// <summary>
        /// Constructs the Context Menu for DockPanels
        /// </summary>
        /// <remarks>
        /// After CreateTabPageMenu is called then you can add more to the result.
        /// </remarks>
        protected void BuildTabPageMenu()
        {
            if (InDesignMode) { return; }

            ContextMenuStrip menu = CreateTabPageMenu();
            // An empty menu becomes null, so the tab shows no empty context menu.
            TabPageContextMenuStrip = (menu.Items.Count > 0) ? menu : null;
        }

        /// <summary>
        /// Create a new ContextMenuStrip to assign to the DockPanel tab.
        /// Useful for plugins to add custom controls!
        /// </summary>
        /// <returns>ContextMenuStrip</returns>
        protected virtual ContextMenuStrip CreateTabPageMenu()
        {
            return CreateContextMenu();
        }

        /// <summary>
        /// Provides the data that is used to construct the ContextMenu for this GamePanel.
        /// </summary>
        /// <returns></returns>
        public virtual ContextMenuStrip CreateContextMenu()
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();

            GamePanelDataBuilder.GamePanelDataMenuBuilder dbuilder = new GamePanelDataBuilder.GamePanelDataMenuBuilder();
            dbuilder.CommandClick += ExecuteGameCommand_Click;

            string panelTypeName = this.GetType().Name;
            ContextMenuStrip menu;

            // Builder keys are the runtime type name plus a suffix. A panel of type GamePanelBase
            // asks for "GamePanelBase_Commands" and "GamePanelBase_Help". A null result adds
            // nothing.
            menu = dbuilder.BuildData(panelTypeName + "_Commands");
            if (menu != null)
            {
                // contextMenu is still empty here, so no separator is ever placed before the
                // command items.
                if (contextMenu.Items.Count > 0)
                {
                    menu.Items.Insert(0, new ToolStripSeparator());
                }

                ToolStripManager.Merge(menu, contextMenu);
            }

            menu = dbuilder.BuildData(panelTypeName + "_Help");
            if (menu != null)
            {
                // A separator goes between the command and help groups only when both produced
                // items.
                if (contextMenu.Items.Count > 0)
                {
                    menu.Items.Insert(0, new ToolStripSeparator());
                }
                ToolStripManager.Merge(menu, contextMenu);
            }

            return contextMenu;
        }
        /// <summary>
        /// Responds to control initiated command messages.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ExecuteGameCommand_Click(object sender, EventArgs e)
        {
            if (!(sender is ToolStripItem menu)) { return; }

            // Only items whose Tag holds a GameCommand run anything; other clicks are ignored.
            if (!(menu.Tag is GameCommand gameCommand)) { return; }

            gameInstance.ExecuteGameCommand(gameCommand, this);
        }

        private void ServerToClient_Player(object sender, PlayerEventArgs e)
        {
            // A Player event with tag 0 clears player data only; server data is kept.
            if (e.tag == 0)
            {
                // The clear is marshalled through UIThread, which keeps the promise in
                // ClearGamePanel's remarks that overrides run on the UI thread.
                this.UIThread(() =>
                {
                    ClearGamePanel(ClearTypeFlags.Player);
                });
            }
        }

        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            // Only a disconnect clears. It passes both flags, value 3, so server and player data
            // are reset together.
            if (e.Status == ConnectionStatuses.Disconnected)
            {
                this.UIThread(() =>
                {
                    ClearGamePanel(ClearTypeFlags.Server | ClearTypeFlags.Player);
                });
            }
        }

        /// <summary>
        /// Triggers a clearing of the stored data, if the given configuration is matched.
        /// </summary>
        /// <param name="ClearTypes">The bit pattern of values that configures the type of clearing.</param>
        /// <remarks>
        /// Useful for GamePanels that should be reset on some events.
        /// This method gets called on the UI thread.
        /// </remarks>
        protected virtual void ClearGamePanel(ClearTypeFlags ClearTypes) { }

        #endregion

        #region Events that deal with User Settings Changes, Theme Changes and Control Settings Initialization.

        #region local events 

        /// <summary>
        /// Provides a definition of the event handler used for the GameInstanceChanged event.
        /// <para>
        /// This is an event that can be on-off based to do initialization and teardown.
        /// Effectively the UI is not aware of when it can add handles to game data.
        /// This event takes care of this.
        /// </para>
        /// </summary>
        protected event EventHandler<InstanceChangedEventArgs<GameInstance>> GameInstanceChanged;

        /// <summary>
        /// Provides a definition of the event handler used for the SettingsManagerChanged event.
        /// <para>
        /// This is an event that can be on-off based to do initialization and teardown.
        /// Effectively the UI is not aware of when it can add handles to settings data.
        /// This event takes care of this.
        /// </para>
        /// </summary>
        protected event EventHandler<InstanceChangedEventArgs<SettingsManager>> SettingsManagerChanged;

        /// <summary>
        /// Provides a definition of the event handler used for the ThemeManagerChanged event.
        /// <para>
        /// This is an event that can be on-off based to do initialization and teardown.
        /// Effectively the UI is not aware of when it can add handles to theme data.
        /// This event takes care of this.
        /// </para>
        /// </summary>
        protected event EventHandler<InstanceChangedEventArgs<SettingsManager>> ThemeManagerChanged;

        /// <summary>
        /// Provides a definition of the event handler used for the PlayerSettingsManagerChanged event.
        /// <para>
        /// This is an event that can be on-off based to do initialization and teardown.
        /// Effectively the UI is not aware of when it can add handles to player settings data.
        /// This event takes care of this.
        /// </para>
        /// </summary>
        protected event EventHandler<InstanceChangedEventArgs<SettingsManager>> PlayerSettingsManagerChanged;

        protected virtual void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
        {
            // Setting names must match exactly; any name not listed here changes nothing in this
            // base.
            switch (e.SettingName)
            {
                case "BackgroundColour":
                    {
                        if (ApplyThemeBackgroundColour != null)
                        {
                            foreach (Control c in ApplyThemeBackgroundColour)
                            {
                                // Null entries in the override lists are skipped.
                                if (c != null) { c.BackColor = theme.BackgroundColour; }
                            }
                        }
                    }
                    break;
                case "ForegroundColour":
                    {
                        if (ApplyThemeForegroundColour != null)
                        {
                            foreach (Control c in ApplyThemeForegroundColour)
                            {
                                if (c != null) { c.ForeColor = theme.ForegroundColour; }
                            }
                        }
                    }
                    break;
                case "Font":
                    {
                        if (ApplyThemeFont != null)
                        {
                            foreach (Control c in ApplyThemeFont)
                            {
                                if (c != null) { c.Font = theme.Font; }
                            }
                        }
                    }
                    break;
                case "Theme":
                    {
                        // Only apply when the owning DockPanel has a theme.
                        if (DockPanel?.Theme != null)
                        {
                            if (ApplyThemeToolStrip != null)
                            {
                                foreach (ToolStrip c in ApplyThemeToolStrip)
                                {
                                    if (c != null) { DockPanel.Theme.ApplyToEx(c); }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        protected void ApplyThemeTo(ToolStrip toolStrip)
        {
            // Without a theme on the owning DockPanel, or with no DockPanel yet, this does
            // nothing.
            if (toolStrip == null || DockPanel?.Theme == null) { return; }
            DockPanel.Theme.ApplyToEx(toolStrip);
        }

        protected void ApplyTheme(System.Collections.Generic.IEnumerable<ToolStrip> toolStrips)
        {
            if (toolStrips == null || DockPanel?.Theme == null) { return; }

            foreach (ToolStrip toolStrip in toolStrips)
            {
                DockPanel.Theme.ApplyToEx(toolStrip);
            }
        }
        #endregion

        #region settings and themes
        /// <summary>
        /// Provides a virtual property for this GamePanel on whether this GamePanel should have an automatic handle added to 
        /// SettingsManager:SettingsInterface:SettingsInterfaceContent:BackgroundColour
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("GamePanel Setup")]
        protected virtual bool AutoSetInterfaceBackgroundColour { get { return true; } }

        /// <summary>
        /// Provides a virtual property for this GamePanel on whether this GamePanel should have an automatic handle added to 
        /// SettingsManager:SettingsInterface:SettingsInterfaceContent:ForegroundColour
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("GamePanel Setup")]
        protected virtual bool AutoSetInterfaceForegroundColour { get { return true; } }

        /// <summary>
        /// Provides a virtual property for this GamePanel on whether this GamePanel should have an automatic handle added to 
        /// SettingsManager:SettingsInterface:SettingsInterfaceContent:FontFamily
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("GamePanel Setup")]
        protected virtual bool AutoSetInterfaceFont { get { return true; } }


        /// <summary>
        /// Sets the background colours when user changes or settings file is loaded or after 
        /// an on-the-fly update.
        /// </summary>
        /// <remarks>
        /// By default this is the main form.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual System.Collections.Generic.IEnumerable<Control> ApplyThemeBackgroundColour
        {
            get
            {
                // With the flag off the list is empty. An override of this property ignores the
                // flag unless it checks it itself.
                if (!AutoSetInterfaceBackgroundColour) { return Enumerable.Empty<Control>(); }
                return new Control[] { this };
            }
        }

        /// <summary>
        /// Sets the foreground/text colours when user changes or settings file is loaded or after 
        /// an on-the-fly update.
        /// </summary>
        /// <remarks>
        /// By default this is the main form.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual System.Collections.Generic.IEnumerable<Control> ApplyThemeForegroundColour
        {
            get
            {
                if (!AutoSetInterfaceForegroundColour) { return Enumerable.Empty<Control>(); }
                return new Control[] { this };
            }
        }

        /// <summary>
        /// Sets the colours when user changes or settings file is loaded or after 
        /// an on-the-fly update.
        /// </summary>
        /// <remarks>
        /// By default this is the main form.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual System.Collections.Generic.IEnumerable<Control> ApplyThemeFont
        {
            get
            {
                if (!AutoSetInterfaceFont) { return Enumerable.Empty<Control>(); }
                return new Control[] { this };
            }
        }

        /// <summary>
        /// Sets the theme of the toolstrip when user changes or settings file is loaded or after 
        /// an on-the-fly update.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual System.Collections.Generic.IEnumerable<ToolStrip> ApplyThemeToolStrip
        {
            get { return Enumerable.Empty<ToolStrip>(); }
        }
        #endregion
        #endregion

        #region Persistent storage and layout methods

        /// <summary>
        /// Magic persist string, deals with saving core settings!
        /// All the other methods below allow implementers to provide more.
        /// </summary>
        protected override string GetPersistString()
        {
            CustomLayoutData layoutData = new CustomLayoutData();

            // Derived panels add their data through SaveCustomLayout before the string is built.
            SaveCustomLayout(layoutData);

            // The result is Name, a colon and the custom data, e.g. Name "Chat" with data "abc"
            // gives "Chat:abc".
            return string.Format("{0}{1}{2}", Name, ':', layoutData.GetPersistString());
        }

        /// <summary>
        /// Called by layout after creating new control, so it can hook up to all custom events.
        /// </summary>
        /// <param name="persist">Persitent string used in order to restore layout.</param>
        public void SetPersistString(string persist)
        {
            CustomLayoutData customData = new CustomLayoutData(persist);

            LoadCustomLayout(customData);
        }

        /// <summary>
        /// Clears a custom persistant layout back to its default. Useful if you have saved a LayoutData and want
        /// to clear it.
        /// </summary>
        public void ClearPersistString() => ResetCustomLayout();

        #endregion

        #region Specialized methods dealing with custom layout settings.
        /// <summary>
        /// Override the given custom layout data for this custom control.
        /// </summary>
        /// <param name="layoutData">CustomLayoutData to store private data!</param>
        [Category("GamePanel Setup")]
        protected virtual void SaveCustomLayout(CustomLayoutData layoutData) { }

        /// <summary>
        /// Load the given custom layout data.
        /// </summary>
        /// <param name="layoutData">CustomLayoutData that stores private data!</param>
        [Category("GamePanel Setup")]
        protected virtual void LoadCustomLayout(CustomLayoutData layoutData) { }

        /// <summary>
        /// Used to perform a reset of the GamePanel to it's at default size.
        /// </summary>
        [Category("GamePanel Setup")]
        protected virtual void ResetCustomLayout() { }
        #endregion

        #region Open GamePanels centered to their parent.

        /// <summary>
        /// Shows form and centers at given form
        /// </summary>
        /// <param name="owner">Window that will hold the new form</param>
        public void ShowCenterToParent(IWin32Window owner)
        {
            CenterToParent();
            Show(owner);
        }
        #endregion

        #region GamePanel Load Control Layout Event handling

        /// <summary>
        /// Called before DockPanel.Load goes about restoring areas and loading in controls.
        /// </summary>
        public virtual void BeforeLoadLayout() { }

        /// <summary>
        /// Called after DockPanel.Load has restored all the Area paths, but before restoring controls.
        /// </summary>
        public virtual void AfterLoadLayout() { }

        #endregion

        #region Methods and event Handling to deal with dynamic resizing of controls due to DPI.

        public event EventHandler<FormScaleFactorEventArgs> FormScaleFactorChanged;

        protected virtual void OnFormScaleFactorChanged(FormScaleFactorEventArgs args)
        {
            FormScaleFactorChanged?.Invoke(this, args);
        }

        protected override Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
        {
            // Base bounds are computed first and returned unchanged; this override only tracks the
            // factor.
            Rectangle rect = base.GetScaledBounds(bounds, factor, specified);

            // Factors multiply across calls, e.g. 1.5 and then 1.25 gives 1.875. The event fires
            // on every call, even when the factor is 1.
            FormScaleFactor = new SizeF(FormScaleFactor.Width * factor.Width, FormScaleFactor.Height * factor.Height);
            OnFormScaleFactorChanged(new FormScaleFactorEventArgs(FormScaleFactor));

            return rect;
        }
        #endregion

        #region GamePanel ToolBar ToggleVisibility handling 

        /// <summary>
        /// Adds a ToolStripItem that can cause ToggleVisibility when chcked.
        /// </summary>
        /// <param name="item">ToolStripItem that will cause toggle visibility when clicked.</param>
        public void AddBoundToolStripItem(ToolStripItem item, bool toggleVisibilityOnClick)
        {
            if (item == null) { return; }

            // Duplicates are not checked. Adding the same item twice with toggleVisibilityOnClick
            // true hooks the click twice, so one click shows and then hides the panel.
            BoundToolStripItems.Add(item);

            if (toggleVisibilityOnClick)
            {
                item.Click += boundToolStripItems_Click;
            }
        }

        /// <summary>
        /// Updates checkstate when visibility has changed on any of the ToolStripItems.
        /// </summary>
        public void UpdateBoundToolStripItems()
        {
            foreach (ToolStripItem item in BoundToolStripItems)
            {
                // Only menu items and buttons carry a check mark; other item types are stored but
                // never updated.
                if (item is ToolStripMenuItem itemAsMenu) { itemAsMenu.Checked = DockStateVisible; }
                if (item is ToolStripButton itemAsButton) { itemAsButton.Checked = DockStateVisible; }
            }
        }

        protected override void OnDockStateChanged(EventArgs e)
        {
            // The base runs first, so DockStateVisible already reflects the new state when the
            // check marks update.
            base.OnDockStateChanged(e);
            UpdateBoundToolStripItems();
        }

        private void boundToolStripItems_Click(object sender, EventArgs e)
        {
            // This uses the same visibility test as the check marks, so a checked item hides the
            // panel and an unchecked one shows it.
            if (!DockStateVisible) { Show(); }
            else { Hide(); }
        }
        #endregion

        #region GamePanel Control to force focus when GamePanel becomes visible.
        protected virtual Control ForceFocusControl { get { return null; } }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is forced only when no child is active, so focus the user has already placed
            // is kept.
            if (ActiveControl == null && ForceFocusControl != null)
            {
                ForceFocusControl.Focus();
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (ActiveControl == null && ForceFocusControl != null)
            {
                Activate();
                ForceFocusControl.Focus();
            }
        }
        #endregion
    }
}
