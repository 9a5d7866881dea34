/*
 * Holds the inventory item display settings that are edited in a property grid: row size, name
 * zoom, which extra details follow an item name, and four custom format strings. Each property
 * wraps a private field whose initializer equals its DefaultValue attribute. Every setter passes
 * that field by reference to UpdateSetting, and only the zoom setter alters the value before doing
 * so.
 */
using RenmeFen.DockClient.Core;
using Common.Settings;
using System;
using System.ComponentModel;
using System.Linq;
using Common.WinForms;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    /// <summary>
    /// Makes DisplaySize the property a property grid selects first when this page is shown.
    /// </summary>
    [DefaultProperty(nameof(DisplaySize))]
    public class GameSettingsInventoryItems : SettingsPage
    {
        /// <summary>
        /// The choices for DisplayProperties: item flags shown as icons, shown as text, or left off
        /// the name.
        /// </summary>
        public enum ItemPropertyStyles
        {
            Icons,
            Text,
            Hidden,
        }

        /// <summary>
        /// These initializers must stay equal to the matching DefaultValue attributes. If they
        /// differ, a property grid shows a fresh setting as changed, and Reset gives a value other
        /// than the starting one.
        /// </summary>
        private GameSettings.RowDisplayHeights _DisplaySize = GameSettings.RowDisplayHeights.Large32;
        private float _ZoomFactor = 1.0f;
        private bool _DisplayWeight = true;
        private ItemPropertyStyles _DisplayProperties = ItemPropertyStyles.Icons;
        private bool _DisplayClientType = false;
        /// <summary>
        /// All four custom formats default to an empty string.
        /// </summary>
        private string _ItemNameFormat = "";
        private string _ItemPluralFormat = "";
        private string _WeightFormat = "";
        private string _FlagsFormat = "";

        public override string SettingsDefaultGroupName => "Inventory Panel";
        public override string SettingsDefaultDisplayName => "Item Display";

        /// <summary>
        /// Shares the Display category name and its order number 2 with ZoomFactor, so both appear
        /// in one group.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(GameSettings.RowDisplayHeights.Large32)]
        [SortedCategory("Display", 2)]
        [DisplayName("Item Row Size"), Description("Size of inventory item rows and images")]
        public GameSettings.RowDisplayHeights DisplaySize
        {
            get { return _DisplaySize; }
            set
            {
                UpdateSetting(ref _DisplaySize, value);
            }
        }

        [DefaultValue(1.0f)]
        [SortedCategory("Display", 2)]
        [DisplayName("Item Zoom Factor"), Description("Zoom level of inventory item names")]
        [TypeConverter(typeof(PercentConverter))]
        public float ZoomFactor
        {
            get { return _ZoomFactor; }
            set
            {
                // The zoom is clamped to the range 0.1 to 500 before it is stored. For example, 0
                // becomes 0.1, 600 becomes 500, and 1.5 is kept as it is.
                UpdateSetting(ref _ZoomFactor, Math.Min(500.0f, Math.Max(.1f, value)));
            }
        }

        /// <summary>
        /// Opens the Item Display group, number 3, which DisplayProperties and DisplayClientType
        /// share.
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Item Display", 3)]
        [DisplayName("Display Item Weight"), Description("Display item weight along with item name")]
        public bool DisplayWeight
        {
            get { return _DisplayWeight; }
            set
            {
                UpdateSetting(ref _DisplayWeight, value);
            }
        }

        /// <summary>
        /// Defaults to Icons, and Hidden shows no flags at all. The three choices come from
        /// ItemPropertyStyles above.
        /// </summary>
        [DefaultValue(ItemPropertyStyles.Icons)]
        [SortedCategory("Item Display", 3)]
        [DisplayName("Display Item Properties"), Description("Display item properties (flags) along with item name (Locked, Applied, etc...)")]
        public ItemPropertyStyles DisplayProperties
        {
            get { return _DisplayProperties; }
            set
            {
                UpdateSetting(ref _DisplayProperties, value);
            }
        }

        [DefaultValue(false)]
        [SortedCategory("Item Display", 3)]
        [DisplayName("Display Item Type"), Description("Display item type (client type) along with item name")]
        public bool DisplayClientType
        {
            get { return _DisplayClientType; }
            set
            {
                UpdateSetting(ref _DisplayClientType, value);
            }
        }

        /// <summary>
        /// Any string is stored as given. The placeholder list in this description is the same one
        /// used by all four format properties in the Custom Item Display group.
        /// </summary>
        [DefaultValue("")]
        [SortedCategory("Custom Item Display", 4)]
        [DisplayName("Item Name Format"), Description("Text Format of Item Name {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=FlagsNoApply {13}=FlagsNoApplyNoPick")]
        public string ItemNameFormat
        {
            get { return _ItemNameFormat; }
            set
            {
                UpdateSetting(ref _ItemNameFormat, value);
            }
        }

        /// <summary>
        /// Same placeholders as ItemNameFormat; this is the format used for the plural form of an
        /// item name.
        /// </summary>
        [DefaultValue("")]
        [SortedCategory("Custom Item Display", 4)]
        [DisplayName("Plural Name Format"), Description("Text Format of Item Name {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=FlagsNoApply {13}=FlagsNoApplyNoPick")]
        public string ItemPluralFormat
        {
            get { return _ItemPluralFormat; }
            set
            {
                UpdateSetting(ref _ItemPluralFormat, value);
            }
        }

        /// <summary>
        /// Shares the full placeholder list, so a weight format can also pull in the name, count or
        /// flags.
        /// </summary>
        [DefaultValue("")]
        [SortedCategory("Custom Item Display", 4)]
        [DisplayName("Weight Format"), Description("Text Format of Weight {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=FlagsNoApply {13}=FlagsNoApplyNoPick")]
        public string WeightFormat
        {
            get { return _WeightFormat; }
            set
            {
                UpdateSetting(ref _WeightFormat, value);
            }
        }

        /// <summary>
        /// Flags format; the placeholder list includes the three filtered flag variants, {11} to
        /// {13}.
        /// </summary>
        [DefaultValue("")]
        [SortedCategory("Custom Item Display", 4)]
        [DisplayName("Flags Format"), Description("Text Format of Flags {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=FlagsNoApply {13}=FlagsNoApplyNoPick")]
        public string FlagsFormat
        {
            get { return _FlagsFormat; }
            set
            {
                UpdateSetting(ref _FlagsFormat, value);
            }
        }
    }
}
