/*
 * Holds the Knowledge Panel's General settings page, with four user-editable values: mouse-wheel
 * scroll amount, row display size, alphabetical sorting and regex search. Each is a property whose
 * attributes give a property-grid style editor its category, label, description and default. Every
 * setter passes its backing field by ref, with the new value, to the inherited UpdateSetting, so
 * all writes go through the base class.
 */
using TheBlackRoom.WinForms.Helpers.ListBoxHelpers;

using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;

namespace RenmeFen.DockClient.GamePanels.KnowledgePanel
{
    using System.ComponentModel;
    using Common.WinForms;
    
    /// <summary>
    /// DisplaySize is the property a PropertyGrid selects first when it shows this page.
    /// </summary>
    [DefaultPropertyAttribute("DisplaySize")]
    public class GameSettingsKnowledgeDisplay :  SettingsPage
    {
        /// <summary>
        /// These overrides place this page under the Knowledge Panel group as its General page.
        /// </summary>
        public override string SettingsDefaultGroupName { get { return "Knowledge Panel"; } }
        public override string SettingsDefaultDisplayName { get { return "General"; } }


        private ListBoxMouseWheelScrollAmounts _MouseWheelScrollAmount;
        
		[TypeConverterAttribute(typeof(EnumDescriptionConverter))]        
        [DefaultValueAttribute(ListBoxMouseWheelScrollAmounts.Single)]
        [SortedCategoryAttribute("Mouse Behaviour", 0)]
        [DisplayNameAttribute("Mouse Wheel Scroll")]
        [DescriptionAttribute("Amount to scroll the listbox when using the mouse scroll wheel")]
        public ListBoxMouseWheelScrollAmounts MouseWheelScrollAmount
        {
            get
            {
                return _MouseWheelScrollAmount;
            }
            set
            {
                // Passing the field by ref lets UpdateSetting assign it itself; assigning the
                // field directly would skip the base class.
                UpdateSetting(ref _MouseWheelScrollAmount, value);
            }
        }

        
        
		[TypeConverterAttribute(typeof(EnumDescriptionConverter))]        
        [DefaultValueAttribute(GameSettings.RowDisplayHeights.Huge48)]
        [SortedCategoryAttribute("Display", 1)]
        [DisplayNameAttribute("Display Size")]
        public GameSettings.RowDisplayHeights DisplaySize
        {
            get
            {
                return _DisplaySize;
            }
            set
            {
                UpdateSetting(ref _DisplaySize, value);
            }
        }
        /// <summary>
        /// The initializer matches the DefaultValue of Huge48, so a fresh page shows DisplaySize as
        /// unchanged from its default.
        /// </summary>
        private GameSettings.RowDisplayHeights _DisplaySize = GameSettings.RowDisplayHeights.Huge48;

        private bool _SortKnowledge = true;
        [DefaultValueAttribute(true)]
        [SortedCategoryAttribute("Display", 1)]
        [DisplayNameAttribute("Sort Knowledge")]
        [DescriptionAttribute("Sort knowledge list alphabetically")]
        public bool SortKnowledge
        {
            get
            {
                return _SortKnowledge;
            }
            set
            {
                UpdateSetting(ref _SortKnowledge, value);
            }
        }
        
        /// <summary>
        /// Left uninitialized, so it starts false, the same as its DefaultValue.
        /// </summary>
        private bool _RegexSearch;
        [DefaultValueAttribute(false)]
        [SortedCategoryAttribute("Behaviour", 2)]
        [DisplayNameAttribute("Regex Search")]
        [DescriptionAttribute("Search with Regular Expressions in search bar")]
        public bool RegexSearch
        {
            get
            {
                return _RegexSearch;
            }
            set
            {
                UpdateSetting(ref _RegexSearch, value);
            }
        }
    }
}
