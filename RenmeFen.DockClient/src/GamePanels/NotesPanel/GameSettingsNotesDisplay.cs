/*
 * Holds the four persisted options of the notes panel: wheel scroll amount, Ctrl+wheel zoom,
 * auto-save and zoom factor. Each setter passes its value to UpdateSetting. GamePanelNotes
 * subscribes to this page's SettingChanged event, and this is how a ZoomFactor change reaches its
 * text box.
 */
using System;
using System.ComponentModel;

using Common.Settings;
using Common.WinForms;

using TheBlackRoom.WinForms.Helpers.RichTextBoxHelpers;

namespace RenmeFen.DockClient.GamePanels.NotesPanel
{
    /// <summary>
    /// Makes AutoSaveNotes the property selected first in a property grid.
    /// </summary>
    [DefaultProperty(nameof(AutoSaveNotes))]
    public class GameSettingsNotesDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName => "Notes Panel";
        public override string SettingsDefaultDisplayName => "General";

        RichTextBoxMouseWheelScrollAmounts _MouseWheelScrollAmount;
        bool _MouseWheelZoom;
        /// <summary>
        /// These initial values match the DefaultValue attributes below: auto-save on and zoom 1.0.
        /// </summary>
        bool _AutoSaveNotes = true;
        float _ZoomFactor = 1.0f;

        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(RichTextBoxMouseWheelScrollAmounts.Character)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("Mouse Wheel Scroll")]
        [Description("Amount to scroll the messages when using the mouse scroll wheel")]
        public RichTextBoxMouseWheelScrollAmounts MouseWheelScrollAmount
        {
            get
            {
                return _MouseWheelScrollAmount;
            }
            set
            {
                UpdateSetting(ref _MouseWheelScrollAmount, value);
            }
        }

        [DefaultValue(false)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("Mouse Wheel Zoom")]
        [Description("Allow holding Control and moving Mouse Wheel to change the font zoom")]
        public bool MouseWheelZoom
        {
            get
            {
                return _MouseWheelZoom;
            }
            set
            {
                UpdateSetting(ref _MouseWheelZoom, value);
            }
        }

        [DefaultValue(true)]
        [SortedCategory("Behaviour", 1)]
        [DisplayName("Auto Save Notes")]
        [Description("Automatically save notes")]
        public bool AutoSaveNotes
        {
            get
            {
                return _AutoSaveNotes;
            }
            set
            {
                UpdateSetting(ref _AutoSaveNotes, value);
            }
        }

        [DefaultValue(1.0f)]
        [SortedCategory("Display", 2)]
        [DisplayName("Zoom Factor")]
        [Description("Zoom level of notes panel")]
        [TypeConverter(typeof(PercentConverter))]
        public float ZoomFactor
        {
            get
            {
                return _ZoomFactor;
            }
            set
            {
                // The value is clamped before it is stored, so it always stays within 0.02 to
                // 63.75: 100 is stored as 63.75 and 0 as 0.02. This is wider than the 0.6–2 range
                // of the panel's buttons.
                UpdateSetting(ref _ZoomFactor, Math.Min(63.75f, Math.Max(0.02f, value)));
            }
        }
    }
}
