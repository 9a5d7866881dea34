/*
 * Holds the quest panel's general settings as properties for a property grid. Each public property
 * reads a private backing field and writes it only through the base page's UpdateSetting, while
 * its attributes set the grid category, label, help text and default. ZoomFactor is the only
 * property that changes its input, clamping it before it is stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using RenmeFen.DockClient.Core;
using Common.Settings;
using Common.WinForms;

namespace RenmeFen.DockClient.GamePanels.QuestPanel
{
    [DefaultProperty(nameof(DisplaySize))]
    public class GameSettingsQuestDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName => "Quest Panel";
        public override string SettingsDefaultDisplayName => "General";

        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(GameSettings.RowDisplayHeights.Large32)]
        [SortedCategory("Quest Display", 1)]
        [DisplayName("Quest Display Size")]
        [Description("Size of quest list rows and images")]
        public GameSettings.RowDisplayHeights DisplaySize
        {
            get => _DisplaySize;
            set => UpdateSetting(ref _DisplaySize, value);
        }
        /// <summary>
        /// The initializer matches the DefaultValue attribute above, so a new page starts at the
        /// value the grid treats as the default.
        /// </summary>
        private GameSettings.RowDisplayHeights _DisplaySize = GameSettings.RowDisplayHeights.Large32;

        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(QuestDisplayTypes.TitleStep)]
        [SortedCategory("Quest Display", 1)]
        [DisplayName("Quest Information Display")]
        [Description("Information displayed in the quest list")]
        public QuestDisplayTypes QuestDisplayType
        {
            get => _QuestDisplayType;
            set => UpdateSetting(ref _QuestDisplayType, value);
        }
        private QuestDisplayTypes _QuestDisplayType = QuestDisplayTypes.TitleStep;

        [DefaultValue(1f)]
        [SortedCategory("Quest Details", 2)]
        [DisplayName("Zoom Factor")]
        [Description("Zoom level of quest details panel")]
        [TypeConverter(typeof(PercentConverter))]
        public float ZoomFactor
        {
            get => _ZoomFactor;
            // Clamps to the range 0.02 to 63.75 before storing. For example, 100 becomes 63.75, 0
            // becomes 0.02, and 1.5 passes through unchanged.
            set => UpdateSetting(ref _ZoomFactor, Math.Min(63.75f, Math.Max(0.02f, value)));
        }
        /// <summary>
        /// Starts at 1, which matches DefaultValue(1f) and lies inside the clamp range.
        /// </summary>
        private float _ZoomFactor = 1;



        public enum QuestDisplayTypes
        {
            [Description("Quest Title Only")]
            Title,
            [Description("Title + Current Objective")]
            TitleStep
        }
    }
}
