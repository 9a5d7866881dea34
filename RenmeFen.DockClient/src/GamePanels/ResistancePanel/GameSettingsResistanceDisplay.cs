/*
 * Settings page for the resistances panel with one option, ShowAllResistances, which decides
 * whether zero-value resistances stay listed.
 */
using System.ComponentModel;
using RenmeFen.DockClient.Core.GameSettings;
using Common.Settings;

namespace RenmeFen.DockClient.GamePanels.ResistancePanel
{
    [DefaultProperty("ShowAllResistances")]
    public class GameSettingsResistanceDisplay : SettingsPage
    {
        public override string SettingsDefaultGroupName
        {
            get { return "Resistances Panel"; }
        }

        public override string SettingsDefaultDisplayName
        {
            get { return "General"; }
        }

        private bool _ShowAllResistances;
        [SortedCategory("Behaviour", 1),
        DefaultValue(false),
        DisplayName("Show All Resistances"),
        Description("Show all avalable resistances, even if resistance is at 0%")]
        public bool ShowAllResistances
        {
            get { return _ShowAllResistances; }
            // UpdateSetting stores the value; the panel refills its list when it sees a
            // SettingChanged named ShowAllResistances.
            set { UpdateSetting(ref _ShowAllResistances, value); }
        }
    }
}
