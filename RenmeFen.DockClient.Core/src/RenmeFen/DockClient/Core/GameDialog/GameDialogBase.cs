using System;
using System.ComponentModel;
using System.Windows.Forms;

using Common.Settings;
using Common.WinForms;

namespace RenmeFen.DockClient.Core.GameDialog
{
    /// <summary>
    /// Borderless dialog shown with ShowDialog(owner, callback); settings pages are loaded when
    /// the settings manager is set and unloaded when the dialog closes.
    /// </summary>
    public class GameDialogBase : ModalForm
    {
        public GameDialogBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GameInstance gameInstance { get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager settingsManager
        {
            get { return _settingsManager; }
            set
            {
                // Setting the same manager again does nothing, so its pages are never loaded
                // twice.
                if (_settingsManager == value)
                    return;

                // The old manager is unloaded before the field changes, so each override receives
                // the manager it is loading or unloading.
                if (_settingsManager != null)
                    UnloadSettings(_settingsManager);

                _settingsManager = value;

                if (_settingsManager != null)
                    LoadSettings(_settingsManager);
            }
        }
        private SettingsManager _settingsManager;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public SettingsManager themeManager { get; set; }

        /// <summary>
        /// Called only with a non-null manager, once per assignment.
        /// </summary>
        protected virtual void LoadSettings(SettingsManager settingsManager) { }

        protected virtual void UnloadSettings(SettingsManager settingsManager) { }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Setting null unloads the pages of the current manager before the base handler runs.
            settingsManager = null;
            base.OnFormClosed(e);
        }
    }
}
