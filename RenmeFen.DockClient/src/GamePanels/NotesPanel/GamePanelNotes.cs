/*
 * Shows a docked, floating-by-default notes text box whose contents are kept in a per-character
 * file. The file path is unknown until the game instance's player manager reports a change to the
 * player's Name. The panel then saves and clears the current notes, builds the new path and loads
 * that file. The local "note" command appends a line and can save at once. Zoom goes through the
 * settings page: the toolbar buttons and setting changes set its ZoomFactor, the SettingChanged
 * handler pushes it to the box, and ContentsResized copies zoom changes made in the box back to
 * the page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Composition;

using Common.Settings;

using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.ServerInterface.Managers.PlayerManagement;
using RenmeFen.ServerInterface.Definitions.NewClient;

using TheBlackRoom.WinForms.Extensions;
using TheBlackRoom.WinForms.Utility;
using TheBlackRoom.Core.Utility;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.WinForms.Helpers.RichTextBoxHelpers;
using RenmeFen.DockClient.Core.Managers;

namespace RenmeFen.DockClient.GamePanels.NotesPanel
{
    [Export(typeof(GamePanelBase))]
    public partial class GamePanelNotes : GamePanel
    {
        /// <summary>
        /// Set when a settings manager is added and nulled when it is removed; the wheel, zoom,
        /// settings-page and note-command paths read it directly, so they assume a settings manager
        /// is attached.
        /// </summary>
        GameSettingsNotesDisplay gsNotesDisplay;

        public GamePanelNotes()
        {
            // Must run first, because the handlers below attach to rtbNotes, which is created
            // there.
            InitializeComponent();
            GameInstanceChanged += GamePanel_GameInstanceChanged;
            SettingsManagerChanged += GamePanel_SettingsManagerChanged;
            rtbNotes.MouseWheel += rtbNotes_MouseWheel;
            rtbNotes.TextFormattingRestored += rtbNotes_TextFormattingRestored;

            // The toolbar is registered under the NotesToolbar property name, so its button
            // display style follows that setting on NotesToolbarSettingsPage.
            RegisterToolbar(tsNotes, true, nameof(NotesToolbarSettingsPage.NotesToolbar));

        }

        /// <summary>
        /// Each subscription and command registered on Adding is undone on Removing, so a replaced
        /// game instance keeps no handler pointing at this panel.
        /// </summary>
        void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.PlayerManager.DataChanged += PlayerManager_DataChanged;
                    // Routes the "note" command to LocalCommandHandler for as long as this
                    // instance is attached.
                    e.Instance.UserCommandManager.RegisterLocalCommand(LocalCommand_AddNote, LocalCommandHandler, "Appends a note to the note panel");
                    break;
                case ChangeTypes.Removing:
                    e.Instance.PlayerManager.DataChanged -= PlayerManager_DataChanged;
                    e.Instance.UserCommandManager.UnregisterLocalCommand(LocalCommand_AddNote);
                    break;
            }
        }

        public override System.Drawing.Image ToolMenuImage => Properties.Resources.Note_16x;
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.Image;

        /// <summary>
        /// Returns an array holding gsNotesDisplay, which is null until a settings manager has been
        /// added.
        /// </summary>
        protected override IEnumerable<SettingsPage> SettingsPages => new SettingsPage[] { gsNotesDisplay };
        protected override ToolbarSettingsPage CustomToolbarSettingsPage => new NotesToolbarSettingsPage();
        public override IEnumerable<Control> DefaultKeyboardHandling
        {
            get
            {
                yield return rtbNotes;
            }
        }

        /// <summary>
        /// Stays null until a non-blank player name is seen; SaveNotes and LoadNotes do nothing
        /// while it is null or whitespace.
        /// </summary>
        string _filename = null;
        void saveToolStripButton_Click(object sender, EventArgs e)
        {
            SaveNotes(false);
        }

        void rtbNotes_MouseWheel(object sender, MouseEventArgs e)
        {
            // If Ctrl+wheel zoom is allowed, a zoom made here reaches the settings page only
            // through rtbNotes_ContentsResized.
            RichTextBoxMouseWheelScrollHelper.RichTextBoxMouseWheelScroller(sender, e, gsNotesDisplay.MouseWheelScrollAmount, gsNotesDisplay.MouseWheelZoom);
        }

        void PlayerManager_DataChanged(object sender, ServerInterface.Managers.DataUpdatedEventArgs<Player> e)
        {
            // Reacts only to updates that change the player's Name; other player data changes are
            // ignored.
            if (e.Modification == ServerInterface.Managers.DataModificationTypes.Updated && e.WasUpdated(nameof(e.Data.Name)))
            {
                // Must run while _filename still holds the previous character's path, so the old
                // notes go to the old file and the box is cleared before the new file is loaded.
                SaveNotes(true);
                _filename = null;
                // With a blank name, _filename stays null, so nothing is loaded and later saves
                // are skipped.
                if (!string.IsNullOrWhiteSpace(e.Data.Name))
                {
                    _filename = gameInstance.GetUserDataFileName(Core.UserData.Scopes.Character, "notes");
                    LoadNotes();
                }
            }
        }

        void LoadNotes()
        {
            // If the file does not exist, the box is left as it is, usually empty after the
            // preceding save.
            if (!string.IsNullOrWhiteSpace(_filename) && File.Exists(_filename))
            {
                rtbNotes.UIThread(() =>
                {
                    try
                    {
                        rtbNotes.Text = File.ReadAllText(_filename);
                        // Puts the caret at the start instead of after the loaded text.
                        rtbNotes.Select(0, 0);
                    }
                    catch
                    {
                        // If the read fails, Text is not assigned, so the box keeps its earlier
                        // content.
                        MessageBox.Show(this, "Failed to load notes", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                });
            }
        }

        void SaveNotes(bool clearAfterSave)
        {
            if (!string.IsNullOrWhiteSpace(_filename))
            {
                rtbNotes.UIThread(() =>
                {
                    // An empty box deletes the file instead of writing an empty one, so LoadNotes
                    // later skips it. Whitespace-only text is not empty here and is written.
                    if (string.IsNullOrEmpty(rtbNotes.Text))
                    {
                        try
                        {
                            if (File.Exists(_filename))
                            {
                                File.Delete(_filename);
                            }
                        }
                        catch
                        {
                            MessageBox.Show(this, "Failed to remove notes", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        try
                        {
                            File.WriteAllText(_filename, rtbNotes.Text);
                            // Clearing happens only after a successful write, so a failed save
                            // leaves the text in the box.
                            if (clearAfterSave)
                            {
                                rtbNotes.Clear();
                            }
                        }
                        catch
                        {
                            MessageBox.Show(this, "Failed to save notes", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                });
            }
        }

        void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    // Requests the page under the key "notesdisplay" and listens for its changes
                    // until Removing.
                    gsNotesDisplay = e.Instance.RequestSettingsPage<GameSettingsNotesDisplay>("notesdisplay");
                    gsNotesDisplay.SettingChanged += Settings_SettingsChanged;
                    break;
                case ChangeTypes.Removing:
                    gsNotesDisplay.SettingChanged -= Settings_SettingsChanged;
                    gsNotesDisplay = null;
                    break;
            }
        }

        const string LocalCommand_AddNote = "note";
        void LocalCommandHandler(string Command, string CommandParameters)
        {
            if (Command == LocalCommand_AddNote)
            {
                // Blank or whitespace parameters produce the usage message instead of a note.
                if (!string.IsNullOrWhiteSpace(CommandParameters))
                {
                    rtbNotes.UIThread(() =>
                    {
                        // A separator goes only between notes: a box holding "a" plus the note "b"
                        // becomes "a", Environment.NewLine, "b", and the first note has no leading
                        // blank line.
                        if (!string.IsNullOrEmpty(rtbNotes.Text))
                        {
                            rtbNotes.AppendText(Environment.NewLine);
                        }
                        rtbNotes.AppendText(CommandParameters);
                        if (gsNotesDisplay.AutoSaveNotes)
                        {
                            // Writes the whole box, not only the new note; this is skipped while
                            // no character file name is known.
                            SaveNotes(false);
                        }
                    });
                }
                else
                {
                    gameInstance.MessageManager.AddClientMessage("Usage: note <data to add to note>", MsgSubTypeClient.NoteBook);
                }
            }
        }

        void rtbNotes_TextFormattingRestored(object sender, EventArgs e)
        {
            rtbNotes.SetRtfFontSize(gsThemeWindow.Font.SizeInPoints); // Workaround bug of losing font after restoring text, make zoom limited to smaller areas
            rtbNotes.ScrollToTop();
        }

        protected override void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
        {
            // The base class is updated first, then the notes box is resized only when the Font
            // setting changed.
            base.ThemeChanged(theme, e);
            if (e.SettingName == "Font")
            {
                rtbNotes.SetRtfFontSize(gsThemeWindow.Font.SizeInPoints); // Workaround bug of losing font after restoring text, make zoom limited to smaller areas
                rtbNotes.ScrollToTop();
            }
        }

        /// <summary>
        /// Adds the notes box and toolbar to the base lists, so theme colours, font and toolstrip
        /// styling reach them too.
        /// </summary>
        protected override IEnumerable<Control> ApplyThemeBackgroundColour => base.ApplyThemeBackgroundColour.Concat(rtbNotes);
        protected override IEnumerable<Control> ApplyThemeForegroundColour => base.ApplyThemeForegroundColour.Concat(rtbNotes);
        protected override IEnumerable<Control> ApplyThemeFont => base.ApplyThemeFont.Concat(rtbNotes);
        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip => base.ApplyThemeToolStrip.Concat(tsNotes);

        void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            if (sender == gsNotesDisplay)
            {
                if (e.SettingName == nameof(gsNotesDisplay.ZoomFactor))
                {
                    // The guard stops the ContentsResized raised by this assignment from writing
                    // the value back to the page.
                    _SettingZoomViaProperty = true;
                    rtbNotes.ZoomFactor = gsNotesDisplay.ZoomFactor;
                    _SettingZoomViaProperty = false;
                    // Zoom write-back is enabled only after the first zoom comes from the settings
                    // page, so earlier resizes cannot overwrite the stored value with the box's
                    // starting zoom.
                    _SetInitialZoom = true;
                }
            }
        }

        bool _SetInitialZoom = false;
        bool _SettingZoomViaProperty = false;
        void rtbNotes_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            // After initial resize save zoom if it differed after setting it
            if (!_SetInitialZoom || _SettingZoomViaProperty)
            {
                return;
            }
            // Copies back only a real difference, such as a Ctrl+wheel zoom in the box.
            if (gsNotesDisplay.ZoomFactor != rtbNotes.ZoomFactor)
            {
                gsNotesDisplay.ZoomFactor = rtbNotes.ZoomFactor;
            }
        }

        /// <summary>
        /// These limits apply only to the toolbar buttons; the settings page clamps to its own,
        /// wider range.
        /// </summary>
        const float MinZoom = 0.6f;
        const float MaxZoom = 2f;
        const float ZoomStep = 0.05f;
        private void tsbZoomIn_Click(object sender, EventArgs e)
        {
            if (gsNotesDisplay.ZoomFactor < MaxZoom)
            {
                // Rounding to two decimals stops float error from building up: from 1.0, twenty
                // clicks give exactly 2.0, and after that the check stops further clicks.
                gsNotesDisplay.ZoomFactor = (float)Math.Round(gsNotesDisplay.ZoomFactor + ZoomStep, 2);
            }
        }

        private void tsbZoomOut_Click(object sender, EventArgs e)
        {
            if (gsNotesDisplay.ZoomFactor > MinZoom)
            {
                // From 1.0, eight clicks give 0.6, and after that the check stops further clicks.
                gsNotesDisplay.ZoomFactor = (float)Math.Round(gsNotesDisplay.ZoomFactor - ZoomStep, 2);
            }
        }
    }
}
