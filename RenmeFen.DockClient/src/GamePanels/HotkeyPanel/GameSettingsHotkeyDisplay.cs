/*
 * Defines the "Hotkey Panel" / "General" settings page, whose three attributed properties a
 * property grid groups, labels and sorts by category. Each setter hands its backing field, the new
 * value and the property name to the inherited UpdateSetting.
 */
using System;
using System.ComponentModel;

using Common.Settings;
using Common.WinForms;

using RenmeFen.DockClient.Core;

namespace RenmeFen.DockClient.GamePanels.HotkeyPanel
{
    [DefaultProperty("ImageSize")]
    public class GameSettingsHotkeyDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName { get { return "Hotkey Panel"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }

        /// <summary>
        /// The setter clamps to 1–24 before storing, so 0 is stored as 1 and 30 as 24; the
        /// DefaultValue of 6 matches this initializer.
        /// </summary>
        int _HotkeyCount = 6;
        [DefaultValue(6)]
        [SortedCategory("General", 1), DisplayName("Hotkey Count"), Description("Total number of hotkey buttons to display on hotkey bar. Note that a restart is required to change this setting.")]
        public int HotkeyCount { get => _HotkeyCount; set => UpdateSetting(ref _HotkeyCount, Math.Max(1, Math.Min(24, value)), nameof(HotkeyCount)); }

        /// <summary>
        /// Unlike HotkeyCount, this value is passed to UpdateSetting without clamping.
        /// </summary>
        int _ButtonsPerRow = 6;
        [DefaultValue(6)]
        [SortedCategory("Display", 2), DisplayName("Buttons Per Row"), Description("Number of hotkey buttons per row on the hotkey bar.")]
        public int ButtonsPerRow { get => _ButtonsPerRow; set => UpdateSetting(ref _ButtonsPerRow, value, nameof(ButtonsPerRow)); }

        /// <summary>
        /// The DefaultValue attribute names the same Huge48 member as this initializer.
        /// </summary>
        GameSettings.RowDisplayHeights _ImageSize = GameSettings.RowDisplayHeights.Huge48;
        [TypeConverter(typeof(EnumDescriptionConverter)), DefaultValue(GameSettings.RowDisplayHeights.Huge48)]
        [SortedCategory("Experimental", 9), DisplayName("Image Size"), Description("Image Size of faces within Hotkey button")]
        public GameSettings.RowDisplayHeights ImageSize { get => _ImageSize; set => UpdateSetting(ref _ImageSize, value, "ImageSize"); }
    }
}
