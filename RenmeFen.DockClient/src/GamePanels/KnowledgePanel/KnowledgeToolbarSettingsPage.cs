/*
 * Adds the Knowledge panel's two toolbar display-style choices to a toolbar settings page, each an
 * enum shown through EnumDescriptionConverter. Both sit in the Game Panel Toolbars category with
 * sort value 7, and each setter hands its field by ref to the inherited UpdateSetting.
 */
using Common.WinForms;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using System.ComponentModel;

namespace RenmeFen.DockClient.GamePanels.KnowledgePanel
{
    public class KnowledgeToolbarSettingsPage : ToolbarSettingsPage
    {

		[TypeConverterAttribute(typeof(EnumDescriptionConverter))]        
        [DefaultValueAttribute(ToolbarDisplayStyles.IconAndText)]
        [SortedCategoryAttribute("Game Panel Toolbars", 7)]
        [DisplayNameAttribute("Knowledge Toolbar")]
        [DescriptionAttribute("Display style of Knowledge toolbar buttons")]
        public ToolbarDisplayStyles KnowledgeToolbar
        {
            get
            {
                return _KnowledgeToolbar;
            }
            set
            {
                UpdateSetting(ref _KnowledgeToolbar, value);
            }
        }
        /// <summary>
        /// Starts at IconAndText, matching its DefaultValue, so an untouched setting reads as the
        /// default.
        /// </summary>
        private ToolbarDisplayStyles _KnowledgeToolbar = ToolbarDisplayStyles.IconAndText;

		[TypeConverterAttribute(typeof(EnumDescriptionConverter))]        
        [DefaultValueAttribute(ToolbarDisplayStyles.Icon)]
        [SortedCategoryAttribute("Game Panel Toolbars", 7)]
        [DisplayNameAttribute("Search Toolbar")]
        [DescriptionAttribute("Display style of Search toolbar buttons")]
        public ToolbarDisplayStyles SearchToolbar
        {
            get
            {
                return _SearchToolbar;
            }
            set
            {
                UpdateSetting(ref _SearchToolbar, value);
            }
        }
        /// <summary>
        /// Search buttons default to icon only, unlike the Knowledge toolbar's icon and text; this
        /// initializer and the DefaultValue must change together.
        /// </summary>
        private ToolbarDisplayStyles _SearchToolbar = ToolbarDisplayStyles.Icon;
    }
}
