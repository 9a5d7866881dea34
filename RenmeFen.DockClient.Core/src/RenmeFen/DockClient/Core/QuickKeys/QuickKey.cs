/*
 * Keeps a static registry that links quick key IDs to toolbar buttons and to their
 * GameSettingsQuickKey pages, and connects both to the game. CreateQuickKey registers a disabled
 * button. Assigning playerSettingsManager then requests a page for each registered button, enables
 * the button and listens for setting changes, which rewrite the button's command tag, tooltip,
 * title and face image. A click sends the tagged command as a user command, dropping repeat clicks
 * on the same button while its command is awaited. Assigning gameInstance registers the "quickkey"
 * local command, which clicks a button by ID, and commands dropped on a button are stored directly
 * or chosen from a menu.
 */
using RenmeFen.DockClient.Core.DragDrop;
using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.DockClient.Core.Managers;
using Common.Settings;
using RenmeFen.ServerInterface.Definitions.NewClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.Core.QuickKeys
{
    /// <summary>
    /// Carries the drop menu before it is shown; a handler may set Cancel to keep the menu from
    /// appearing.
    /// </summary>
    public class QuickKeyContextMenuEventArgs : CancelEventArgs
    {
        public ContextMenuStrip QuickKeyContextMenuStrip { get; set; }
    }

    public static class QuickKey
    {
        /// <summary>
        /// Name of the registered local command and the prefix of each key's own local command,
        /// e.g. "quickkey 3" for ID "3".
        /// </summary>
        private const string LocalCommand_QuickKey = "quickkey";

        /// <summary>
        /// CreateQuickKey fills both directions of the ID-to-button link together, and neither map
        /// is cleared when the settings manager changes.
        /// </summary>
        private static readonly Dictionary<string, ToolStripButton> _IDs_to_Buttons = new Dictionary<string, ToolStripButton>();
        private static readonly Dictionary<ToolStripButton, string> _Buttons_to_IDs = new Dictionary<ToolStripButton, string>();

        /// <summary>
        /// Filled by LoadQuickKeySettings and emptied by UnloadQuickKeySettings, so these hold
        /// entries only while a settings manager is set.
        /// </summary>
        private static readonly Dictionary<string, GameSettingsQuickKey> _IDs_to_Settings = new Dictionary<string, GameSettingsQuickKey>();
        private static readonly Dictionary<GameSettingsQuickKey, string> _Settings_to_IDs = new Dictionary<GameSettingsQuickKey, string>();

        /// <summary>
        /// Group name (Item1) and display name (Item2) passed to CreateQuickKey; either may be
        /// null, and then defaults are used.
        /// </summary>
        private static readonly Dictionary<ToolStripButton, Tuple<string, string>> _Buttons_to_SettingDisplay = new Dictionary<ToolStripButton, Tuple<string, string>>();

        /// <summary>
        /// ID of the last command a click sent; with _DebounceQuickKey it decides whether a repeat
        /// click is dropped.
        /// </summary>
        private static ushort WaitingForCommandID = 0;

        public static event EventHandler<QuickKeyContextMenuEventArgs> QuickKeyShowCommandsContextMenu;

        private static GameInstance _gameInstance;
        public static GameInstance gameInstance
        {
            get => _gameInstance;
            // The old instance's local command is unregistered before the swap and the new one's
            // is registered after it, so only the current instance handles "quickkey".
            set
            {
                if (_gameInstance == value) return;
                if (_gameInstance != null)
                {
                    gameInstance.UserCommandManager.UnregisterLocalCommand(LocalCommand_QuickKey);
                }
                _gameInstance = value;
                if (_gameInstance != null)
                {
                    gameInstance.UserCommandManager.RegisterLocalCommand(LocalCommand_QuickKey, LocalCommandHandler, "Triggers a QuickKey Command");
                }
            }
        }

        private static SettingsManager _playerSettingsManager;
        public static SettingsManager playerSettingsManager
        {
            get => _playerSettingsManager;
            // Replacing the manager detaches and disables every key first, then requests pages
            // from the new manager and enables the buttons again.
            set
            {
                if (_playerSettingsManager == value) return;
                if (_playerSettingsManager != null)
                {
                    UnloadQuickKeySettings();
                }
                _playerSettingsManager = value;
                if (_playerSettingsManager != null)
                {
                    LoadQuickKeySettings();
                }
            }
        }

        public static string GetQuickKeyID(ToolStripButton QuickKeyButton)
        {
            if (_Buttons_to_IDs.TryGetValue(QuickKeyButton, out string QuickKeyID))
            {
                return QuickKeyID;
            }
            return null;
        }

        public static GameSettingsQuickKey GetSettings(string QuickKeyID)
        {
            if (_IDs_to_Settings.TryGetValue(QuickKeyID, out GameSettingsQuickKey QuickKeySettings))
            {
                return QuickKeySettings;
            }
            return null;
        }

        /// <summary>
        /// Keeps input order, skips null, empty and unknown IDs, and returns an empty list for a
        /// null array.
        /// </summary>
        public static IEnumerable<GameSettingsQuickKey> GetSettings(string[] QuickKeyIDs)
        {
            var QuickKeySettings = new List<GameSettingsQuickKey>();
            if (QuickKeyIDs != null)
            {
                foreach (var QuickKeyID in QuickKeyIDs)
                {
                    if (string.IsNullOrEmpty(QuickKeyID)) continue;
                    if (_IDs_to_Settings.TryGetValue(QuickKeyID, out GameSettingsQuickKey QuickKeySetting))
                    {
                        QuickKeySettings.Add(QuickKeySetting);
                    }
                }
            }
            return QuickKeySettings;
        }

        /// <summary>
        /// Returns null for an empty or already used ID. Buttons are enabled only when a manager
        /// loads their pages, so a button created after the manager is assigned stays disabled
        /// until a different manager is set.
        /// </summary>
        public static ToolStripButton CreateQuickKey(string QuickKeyID, bool AllowDrop = true, string SettingsGroupName = null, string SettingsDisplayName = null)
        {
            if (string.IsNullOrEmpty(QuickKeyID)) return null;
            if (_IDs_to_Buttons.ContainsKey(QuickKeyID)) return null;

            var result = new ToolStripButton
            {
                AllowDrop = AllowDrop,
                Enabled = false,
            };
            result.Click += quickKeyButton_Click;
            result.DragOver += quickKeyButton_DragOver;
            result.DragDrop += quickKeyButton_DragDrop;
            _Buttons_to_IDs[result] = QuickKeyID;
            _IDs_to_Buttons[QuickKeyID] = result;
            _Buttons_to_SettingDisplay[result] = new Tuple<string, string>(SettingsGroupName, SettingsDisplayName);
            DisableQuickKeyButton(QuickKeyID);
            return result;
        }

        private static void DisableQuickKeyButton(string QuickKeyID)
        {
            if (!_IDs_to_Buttons.TryGetValue(QuickKeyID, out ToolStripButton quickKeyButton)) return;
            SetQuickKeyButtonDisplayToEmpty(QuickKeyID);
            // The null-conditional chain skips the UI update while the button is not on a
            // ToolStrip.
            quickKeyButton?.GetCurrentParent()?.UIThread(delegate {
                quickKeyButton.Enabled = false;
            });
        }

        private static void SetQuickKeyButtonDisplayToEmpty(string QuickKeyID)
        {
            if (!_IDs_to_Buttons.TryGetValue(QuickKeyID, out ToolStripButton quickKeyButton)) return;
            // For ID "3" with no display name given, the title is "Quick Key 3".
            var Title = "Quick Key " + QuickKeyID;
            if (_Buttons_to_SettingDisplay.TryGetValue(quickKeyButton, out var SettingsDisplay) && SettingsDisplay.Item2 != null)
            {
                Title = SettingsDisplay.Item2;
            }
            quickKeyButton?.GetCurrentParent()?.UIThread(delegate {
                quickKeyButton.Text = Title;
                quickKeyButton.Tag = null;
                quickKeyButton.ToolTipText = "";
                quickKeyButton.Image = null;
            });
            // Set last, so the title keeps its shortcut prefix.
            SetQuickKeyButtonTitle(QuickKeyID, Title);
        }

        private static void SetQuickKeyButtonTitle(string QuickKeyID, string Title)
        {
            if (!_IDs_to_Buttons.TryGetValue(QuickKeyID, out ToolStripButton quickKeyButton)) return;
            // The binding is looked up by this key's local command; when one exists, the text
            // becomes two lines, the key display in brackets above the title.
            var LocalCommand = $"{LocalCommand_QuickKey} {QuickKeyID}";
            var keyBind = gameInstance?.KeybindManager?.LookupBinding(LocalCommand);
            if (keyBind != null)
            {
                Title = $"[{keyBind.GetKeyDisplay()}]\n{Title}";
            }
            quickKeyButton?.GetCurrentParent()?.UIThread(delegate {
                quickKeyButton.Text = Title;
            });
        }

        public static void ClearQuickKey(string QuickKeyID)
        {
            // Unknown IDs are ignored; resetting all three values leaves the page in the state
            // IsEmpty checks for.
            if (!_IDs_to_Settings.TryGetValue(QuickKeyID, out GameSettingsQuickKey QuickKeySettings)) return;
            QuickKeySettings.QuickKeyTitle = "";
            QuickKeySettings.QuickKeyCommand = "";
            QuickKeySettings.QuickKeyFace = 0;
        }

        public static void SetQuickKey(string QuickKeyID, DragDropCommand ddCommand, bool append)
        {
            if (ddCommand == null) return;
            if (!_IDs_to_Settings.TryGetValue(QuickKeyID, out GameSettingsQuickKey QuickKeySettings)) return;
            if (!_IDs_to_Buttons.TryGetValue(QuickKeyID, out _)) return;
            // Appending keeps the existing title and face. When no command is stored yet, an
            // append request falls through to a full replace.
            if (append && !string.IsNullOrEmpty(QuickKeySettings.QuickKeyCommand))
            {
                QuickKeySettings.QuickKeyCommand += ";" + ddCommand.Command;
            }
            else
            {
                QuickKeySettings.QuickKeyTitle = ddCommand.Title;
                QuickKeySettings.QuickKeyCommand = ddCommand.Command;
                QuickKeySettings.QuickKeyFace = ddCommand.Face;
            }
        }

        private static void UnloadQuickKeySettings()
        {
            // The maps are cleared only after the loop, since changing a dictionary while
            // enumerating it throws.
            foreach(var item in _IDs_to_Settings)
            {
                DisableQuickKeyButton(item.Key);
                item.Value.SettingChanged -= QuickKeySettings_SettingChanged;
            }
            _IDs_to_Settings.Clear();
            _Settings_to_IDs.Clear();
        }

        private static void LoadQuickKeySettings()
        {
            foreach(var item in _IDs_to_Buttons)
            {
                var QuickKeyID = item.Key;
                var quickKeyButton = item.Value;
                quickKeyButton?.GetCurrentParent()?.UIThread(delegate {
                    quickKeyButton.Enabled = true;
                });
                string DisplayGroup = null;
                string DisplayName = "Quick Key " + QuickKeyID;
                if (_Buttons_to_SettingDisplay.TryGetValue(quickKeyButton, out var SettingsDisplay))
                {
                    if (SettingsDisplay.Item1 != null) DisplayGroup = SettingsDisplay.Item1;
                    if (SettingsDisplay.Item2 != null) DisplayName = SettingsDisplay.Item2;
                }
                // Each page is keyed "quickkey_<ID>", so an ID maps to the same stored page name
                // under any manager; the group stays null unless one was given.
                var QuickKeySettings = playerSettingsManager.RequestSettingsPage<GameSettingsQuickKey>($"quickkey_{QuickKeyID}", DisplayGroup, DisplayName);
                QuickKeySettings.SetLocalCommand($"{LocalCommand_QuickKey} {QuickKeyID}");
                QuickKeySettings.SettingChanged += QuickKeySettings_SettingChanged;
                _IDs_to_Settings[QuickKeyID] = QuickKeySettings;
                _Settings_to_IDs[QuickKeySettings] = QuickKeyID;
            }
        }

        private static void QuickKeySettings_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            var QuickKeySettings = sender as GameSettingsQuickKey;
            if (QuickKeySettings == null) return;
            // Only pages registered by LoadQuickKeySettings are matched, so changes from any other
            // page are ignored.
            if (!_Settings_to_IDs.TryGetValue(QuickKeySettings, out string QuickKeyID)) return;
            if (!_IDs_to_Buttons.TryGetValue(QuickKeyID, out ToolStripButton quickKeyButton)) return;
            // An empty page resets the button whichever value changed.
            if (QuickKeySettings.IsEmpty)
            {
                SetQuickKeyButtonDisplayToEmpty(QuickKeyID);
                return;
            }
            switch (e.SettingName)
            {
                case nameof(QuickKeySettings.QuickKeyCommand):
                    // Tag carries the command that quickKeyButton_Click sends; the title follows
                    // the command only while the title is blank.
                    quickKeyButton.Tag = QuickKeySettings.QuickKeyCommand;
                    quickKeyButton.ToolTipText = QuickKeySettings.QuickKeyCommand;
                    if (string.IsNullOrWhiteSpace(QuickKeySettings.QuickKeyTitle))
                    {
                        SetQuickKeyButtonTitle(QuickKeyID, QuickKeySettings.QuickKeyCommand);
                    }
                    break;
                case nameof(QuickKeySettings.QuickKeyTitle):
                    if (string.IsNullOrWhiteSpace(QuickKeySettings.QuickKeyTitle))
                    {
                        SetQuickKeyButtonTitle(QuickKeyID, QuickKeySettings.QuickKeyCommand);
                    }
                    else
                    {
                        SetQuickKeyButtonTitle(QuickKeyID, QuickKeySettings.QuickKeyTitle);
                    }
                    break;
                case nameof(QuickKeySettings.QuickKeyFace):
                    // The previous image is cleared first. A face of 0 leaves the button with no
                    // image, and a positive face is fetched by FaceManager and set from its
                    // callback on the strip's UI thread.
                    quickKeyButton.Image = null;
                    var parent = quickKeyButton?.GetCurrentParent();
                    if (parent != null && QuickKeySettings.QuickKeyFace > 0)
                    {
                        gameInstance?.FaceManager?.SetFace(QuickKeySettings.QuickKeyFace, (Image face) => {
                            parent.UIThread(delegate {
                                quickKeyButton.Image = face;
                            });
                        });
                    }
                    break;
            }
        }

        private static void LocalCommandHandler(string Command, string CommandParameters)
        {
            if (Command == LocalCommand_QuickKey)
            {
                // The parameters are used as the ID exactly as given; an ID with no button gets
                // the usage message.
                if (!_IDs_to_Buttons.TryGetValue(CommandParameters, out ToolStripButton quickKeyButton))
                {
                    gameInstance.MessageManager.AddClientMessage("Usage: quickkey <QuickKeyID>", MsgSubTypeClient.Notice);
                    return;
                }
                // PerformClick sends the command through quickKeyButton_Click, so the same repeat
                // check applies.
                quickKeyButton.PerformClick();
            }
        }

        /// <summary>
        /// Button whose command was last sent and is being awaited.
        /// </summary>
        private static ToolStripButton _DebounceQuickKey = null;
        private static void quickKeyButton_Click(object sender, EventArgs e)
        {
            var quickKeyButton = sender as ToolStripButton;
            if (quickKeyButton == null) return;
            var Command = quickKeyButton.Tag as string;
            if (Command == null || string.IsNullOrEmpty(Command)) return;
            // A click is dropped only when the same button is pressed again while its last command
            // is still awaited; a different button's click is sent and takes over the wait.
            if (gameInstance.UserCommandManager.WaitingForCommand(WaitingForCommandID) && _DebounceQuickKey == quickKeyButton)
            {
                GameInstance.Logger.Debug("Dropped QuickKey Command {0}, Waiting for CommandID {1}", Command, WaitingForCommandID);
                return;
            }
            var CommandID = gameInstance.UserCommandManager.SendUserCommand(Command);
            // A zero ID records nothing, leaving any earlier wait in place.
            if (CommandID != 0)
            {
                WaitingForCommandID = CommandID;
                _DebounceQuickKey = quickKeyButton;
            }
        }

        private static void quickKeyButton_DragOver(object sender, DragEventArgs e)
        {
            DragDropHelper.CheckDragOverCommand(e);
        }

        private static void quickKeyButton_DragDrop(object sender, DragEventArgs e)
        {
            var quickKeyButton = sender as ToolStripButton;
            if (quickKeyButton == null) return;
            if (!_Buttons_to_IDs.TryGetValue(quickKeyButton, out string QuickKeyID)) return;
            if (!_IDs_to_Settings.TryGetValue(QuickKeyID, out GameSettingsQuickKey QuickKeySettings)) return;

            var commands = DragDropHelper.ConvertDragDropToCommands(gameInstance, e);
            if (commands.Count == 0)
            {
                return;
            }

            // One command dropped on an empty key is stored directly; several commands, or any
            // drop on a key that already has a command, go through a menu whose choices may
            // append.
            bool BuildWithAppend = !string.IsNullOrEmpty(QuickKeySettings.QuickKeyCommand);
            if (commands.Count == 1 && !BuildWithAppend)
            {
                SetQuickKey(QuickKeyID, commands[0], false);
            }
            else
            {
                var ddContextMenu = DragDropHelper.BuildDragDropCommandMenu(commands, BuildWithAppend, (DragDropCommand ddCommand, DragDropHelper.DragDropCommandFlags flags) =>
                {
                    SetQuickKey(QuickKeyID, ddCommand, flags.HasFlag(DragDropHelper.DragDropCommandFlags.Append));
                });
                var args = new QuickKeyContextMenuEventArgs { QuickKeyContextMenuStrip = ddContextMenu };

                // Subscribers receive a null sender and may cancel before the menu is shown at the
                // cursor.
                QuickKeyShowCommandsContextMenu?.Invoke(null, args);

                if (args.Cancel)
                {
                    return;
                }
                ddContextMenu.Show(Cursor.Position);
            }
        }
    }
}
