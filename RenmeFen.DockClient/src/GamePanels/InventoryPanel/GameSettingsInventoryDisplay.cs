/*
 * Holds the inventory panel's mouse, display and find options as a settings page in the "Inventory
 * Panel" group, shown as "General". Each property returns its private field and writes through
 * UpdateSetting with that field passed by ref. Its attributes give the grid its category, sort
 * index, label, description and default. The sort indexes place Mouse Behaviour (0) first, then
 * Behaviour (1), then Find (5).
 */
using RenmeFen.DockClient.Core;
using Common.Settings;
using System.ComponentModel;
using System.Linq;
using RenmeFen.DockClient.Core.GamePanels;
using Common.WinForms;
using ListBoxHelpers = TheBlackRoom.WinForms.Helpers.ListBoxHelpers;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    /// <summary>
    /// The mouse binding option is selected first when this page opens.
    /// </summary>
    [DefaultProperty(nameof(AlternateMouseBindings))]
    public class GameSettingsInventoryDisplay : SettingsPage
    {
        /// <summary>
        /// Each initializer equals the DefaultValue on its property (true, false, Single, false,
        /// true, 10, false). A new page therefore starts at the values the property grid treats as
        /// defaults.
        /// </summary>
        private bool _UseContainerPanel = true;
        private bool _AlternateMouseBindings;
        /// <summary>
        /// The enum is reached through the ListBoxHelpers alias, so this field, its DefaultValue
        /// and the property all name the same nested type.
        /// </summary>
        private ListBoxHelpers.ListBoxMouseWheelScrollAmounts _MouseWheelScrollAmount = ListBoxHelpers.ListBoxMouseWheelScrollAmounts.Single;
        private bool _InlineContainedItems;
        private bool _ShowItemToolTips = true;
        /// <summary>
        /// Default is ten saved searches. The setter applies no range check, so zero or negative
        /// values are stored as given.
        /// </summary>
        private int _SavedFindRecents = 10;
        private bool _RegexSearch;

        public override string SettingsDefaultGroupName => "Inventory Panel";
        public override string SettingsDefaultDisplayName => "General";

        [DefaultValue(false)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("GTK Mouse Bindings")]
        [Description("Use alternate mouse bindings - examine is left click, take/drop is right click, context menu is shift right click")]
        public bool AlternateMouseBindings
        {
            get { return _AlternateMouseBindings; }
            set
            {
                // The setter does not assign the field itself. It hands the field by ref to
                // UpdateSetting, and every setter on this page works the same way.
                UpdateSetting(ref _AlternateMouseBindings, value);
            }
        }

        /// <summary>
        /// The TypeConverter decides how the enum value is shown and parsed in the property grid,
        /// in place of the default enum text.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(ListBoxHelpers.ListBoxMouseWheelScrollAmounts.Single)]
        [SortedCategory("Mouse Behaviour", 0)]
        [DisplayName("Mouse Wheel Scroll")]
        [Description("Amount to scroll the listbox when using the mouse scroll wheel")]
        public ListBoxHelpers.ListBoxMouseWheelScrollAmounts MouseWheelScrollAmount
        {
            get { return _MouseWheelScrollAmount; }
            set
            {
                UpdateSetting(ref _MouseWheelScrollAmount, value);
            }
        }

        /// <summary>
        /// This uses the same Behaviour category index as UseContainerPanel and ShowItemToolTips,
        /// so the three are grouped together in the grid.
        /// </summary>
        [DefaultValue(false)]
        [SortedCategory("Behaviour", 1)]
        [DisplayName("Inline Contained Items")]
        [Description("Display container items underneath and inset from open container")]
        public bool InlineContainedItems
        {
            get { return _InlineContainedItems; }
            set
            {
                UpdateSetting(ref _InlineContainedItems, value);
            }
        }

        /// <summary>
        /// Defaults to true, so an opened container appears in its own panel unless the user turns
        /// this off.
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Behaviour", 1)]
        [DisplayName("Use Container Panel")]
        [Description("Use a separate container panel for opened container. Note that when closing the panel, the container will be also be closed.")]
        public bool UseContainerPanel
        {
            get { return _UseContainerPanel; }
            set
            {
                UpdateSetting(ref _UseContainerPanel, value);
            }
        }

        [DefaultValue(true)]
        [SortedCategory("Behaviour", 1)]
        [DisplayName("Show Item ToolTips")]
        [Description("Show ToolTip containing detailed item information when hovering over an item in an inventory panel")]
        public bool ShowItemToolTips
        {
            get { return _ShowItemToolTips; }
            set
            {
                UpdateSetting(ref _ShowItemToolTips, value);
            }
        }

        /// <summary>
        /// The setter passes the value straight to UpdateSetting, so any int the grid accepts is
        /// kept as given.
        /// </summary>
        [DefaultValue(10)]
        [SortedCategory("Find", 5)]
        [DisplayName("Saved Find Recents")]
        [Description("Number of recent searches to save")]
        public int SavedFindRecents
        {
            get { return _SavedFindRecents; }
            set { UpdateSetting(ref _SavedFindRecents, value); }
        }

        /// <summary>
        /// Sorted under Find with SavedFindRecents, this defaults to false, matching its field
        /// initializer.
        /// </summary>
        [DefaultValue(false)]
        [SortedCategory("Find", 5)]
        [DisplayName("Regex Search")]
        [Description("Find using Regular Expressions")]
        public bool RegexSearch
        {
            get { return _RegexSearch; }
            set { UpdateSetting(ref _RegexSearch, value); }
        }
    }
}
