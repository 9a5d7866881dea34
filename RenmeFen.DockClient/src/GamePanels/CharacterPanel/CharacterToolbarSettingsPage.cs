using RenmeFen.DockClient.Core.GamePanels;
using Common.Settings;
using System.ComponentModel;

namespace RenmeFen.DockClient.GamePanels.CharacterPanel
{ 
    ///<summary>
    /// ToolbarSettingsPage - Settings for toolbar (owner needs to handle the events that show the actual toolbar)
    /// </summary>
    public class CharacterToolbarSettingsPage : ToolbarSettingsPage
    {
        #region ToolbarSettingsPage members

        /// <summary>
        /// Hidden is the start value and must match the DefaultValue attribute below; the owner
        /// must apply this value itself, since this page does not show the toolbar.
        /// </summary>
        private ToolbarDisplayStyles _PanelToolbar = ToolbarDisplayStyles.Hidden;
        /// <summary>
        /// Display style forPanel toolbar
        /// </summary>
        /// <value>display style</value>
        [TypeConverter(typeof(Common.WinForms.EnumDescriptionConverter))]
        [System.ComponentModel.DefaultValueAttribute(typeof(ToolbarDisplayStyles), "Hidden")]
        [SortedCategory("Game Panel Toolbars", 7)]
        [DisplayName("Panel Toolbar")]
        [Description("Display style of Panel toolbar buttons")]
        public ToolbarDisplayStyles PanelToolbar
        {
            get
            {
                return this._PanelToolbar;
            } // get

            set
            {
                // UpdateSetting stores the value and is the one path by which owners learn of a
                // change.
                UpdateSetting(ref this._PanelToolbar, value);
            } // set
        } // PanelToolbar

        #endregion ToolbarSettingsPage members

    } // CharacterToolbarSettingsPage

} // RenmeFen.DockClient.GamePanels.CharacterPanel
