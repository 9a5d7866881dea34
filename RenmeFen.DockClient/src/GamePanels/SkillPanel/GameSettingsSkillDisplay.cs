using Common.Settings;
using System.ComponentModel;

namespace RenmeFen.DockClient.GamePanels.SkillPanel
{
    /// <summary>
    /// Game settings for skill panel.
    /// </summary>
    [DefaultPropertyAttribute("DisplaySkillIncreases")]
    public class GameSettingsSkillDisplay : SettingsPage
    {
        /// <summary>
        /// Gets the default group name.
        /// </summary>
        public override string SettingsDefaultGroupName => "Skills Panel";

        /// <summary>
        /// Gets the default display name.
        /// </summary>
        public override string SettingsDefaultDisplayName => "General";

        /// <summary>
        /// Starts true to agree with DefaultValue(true). The property grid compares against
        /// DefaultValue to decide whether the value shows as changed and what Reset restores.
        /// </summary>
        private bool _DisplaySkillIncreases = true;

        /// <summary>
        /// Gets or sets a value indicating whether skill increases should be
        /// displayed in the message panel.
        /// </summary>
        /// <value>
        ///   <c>true</c> if skill increases should be displayed in the message
        ///   panel otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(true)]
        [SortedCategoryAttribute("Behaviour", 1)]
        [DisplayNameAttribute("Display Skill Increases")]
        [DescriptionAttribute("Display skill increases in the message panel")]
        public bool DisplaySkillIncreases
        {
            get
            {
                return this._DisplaySkillIncreases;
            }
            set
            {
                // The field is passed by ref, so UpdateSetting performs the write. The name string
                // matches the property name, so rename both together.
                this.UpdateSetting(ref this._DisplaySkillIncreases, value, "DisplaySkillIncreases");
            }
        }

        /// <summary>
        /// As above, keep this initial value equal to the DefaultValue attribute.
        /// </summary>
        private bool _DisplaySkillDecreases = true;

        /// <summary>
        /// Gets or sets a value indicating whether skill decreases should be
        /// displayed in the message panel.
        /// </summary>
        /// <value>
        ///   <c>true</c> if skill decreases should be displayed in the message
        ///   panel otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(true)]
        [SortedCategoryAttribute("Behaviour", 1)]
        [DisplayNameAttribute("Display Skill Decreases")]
        [DescriptionAttribute("Display skill decreases in the message panel")]
        public bool DisplaySkillDecreases
        {
            get
            {
                return this._DisplaySkillDecreases;
            }
            set
            {
                // Written only through UpdateSetting. Keep the name string in step with the
                // property name.
                this.UpdateSetting(ref this._DisplaySkillDecreases, value, "DisplaySkillDecreases");
            }
        }
    }
}
