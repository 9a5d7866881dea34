/*
 * Defines two property-grid settings pages for the message panel. GameSettingsMessageFilter
 * exposes one Show/Hide style FilterType per message category; it keeps no fields of its own and
 * forwards each get and set to the base class, keyed by a MsgTypes member.
 * GameSettingsMessagesPanelInput keeps its own backing fields for the auto-complete options and an
 * experimental completion mode, and every setter writes through UpdateSetting by reference. The
 * System.ComponentModel attributes decide how each value is labelled, grouped, described and reset
 * in the grid.
 */
using Common.Settings;
using Common.WinForms;
using RenmeFen.ServerInterface.Definitions.NewClient;
using System.ComponentModel;

namespace RenmeFen.DockClient.GamePanels.MessagePanel
{
    /// <summary>
    /// The DefaultProperty name is matched by string against a property of this class, so renaming
    /// MessageTypeBook without updating this text leaves the grid with no initial selection.
    /// </summary>
    [DefaultProperty("MessageTypeBook")]
    public class GameSettingsMessageFilter : GameSettingsMessageFilterBase
    {
        /// <summary>
        /// Only the display name is overridden here; the group name comes from the base class.
        /// </summary>
        public override string SettingsDefaultDisplayName => "Message Filters";
        /// <summary>
        /// Set to Show, the same value as the DefaultValue attribute on every property below, so
        /// the base default and the grid's reset value agree.
        /// </summary>
        protected override FilterType DefaultFilterType => FilterType.Show;

        /// <summary>
        /// All twenty filter properties use the same category text and number, which keeps them
        /// together in one grid section; a new filter needs the same pair to join it.
        /// </summary>
        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Books")]
        [Description("Shows or hides book related messages from the message panel")]
        public FilterType MessageTypeBook
        {
            // The value lives in the base class under the MsgTypes.Book key, not in a field here,
            // so this property only reads and writes that key.
            get => GetFilterType(MsgTypes.Book);
            // Each property passes its own distinct MsgTypes member; copying a block without
            // changing the key would make two grid rows edit the same filter.
            set => UpdateFilterType(MsgTypes.Book, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Cards")]
        [Description("Shows or hides card related messages from the message panel")]
        public FilterType MessageTypeCard
        {
            get => GetFilterType(MsgTypes.Card);
            set => UpdateFilterType(MsgTypes.Card, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Paper")]
        [Description("Shows or hides paper related messages from the message panel")]
        public FilterType MessageTypePaper
        {
            get => GetFilterType(MsgTypes.Paper);
            set => UpdateFilterType(MsgTypes.Paper, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Signs / Magic Mouths")]
        [Description("Shows or hides signs and magic mouth messages from the message panel")]
        public FilterType MessageTypeSign
        {
            get => GetFilterType(MsgTypes.Sign);
            set => UpdateFilterType(MsgTypes.Sign, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Monuments")]
        [Description("Shows or hides monument messages from the message panel")]
        public FilterType MessageTypeMonument
        {
            get => GetFilterType(MsgTypes.Monument);
            set => UpdateFilterType(MsgTypes.Monument, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Dialogs (Altar/NPC/Magic Ear)")]
        [Description("Shows or hides dialog messages from the message panel")]
        public FilterType MessageTypeDialog
        {
            get => GetFilterType(MsgTypes.Dialog);
            set => UpdateFilterType(MsgTypes.Dialog, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Message of the Day")]
        [Description("Shows or hides messages of the day from the message panel")]
        public FilterType MessageTypeMOTD
        {
            get => GetFilterType(MsgTypes.MOTD);
            set => UpdateFilterType(MsgTypes.MOTD, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Administrative")]
        [Description("Shows or hides administrative messages from the message panel")]
        public FilterType MessageTypeAdmin
        {
            get => GetFilterType(MsgTypes.Admin);
            set => UpdateFilterType(MsgTypes.Admin, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Shops")]
        [Description("Shows or hides shop messages from the message panel")]
        public FilterType MessageTypeShop
        {
            get => GetFilterType(MsgTypes.Shop);
            set => UpdateFilterType(MsgTypes.Shop, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Command Responses")]
        [Description("Shows or hides command responses from the message panel")]
        public FilterType MessageTypeCommand
        {
            get => GetFilterType(MsgTypes.Command);
            set => UpdateFilterType(MsgTypes.Command, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Attribute Notifications")]
        [Description("Shows or hides attribute related messages from the message panel")]
        public FilterType MessageTypeAttribute
        {
            get => GetFilterType(MsgTypes.Attribute);
            set => UpdateFilterType(MsgTypes.Attribute, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Skill Notifications")]
        [Description("Shows or hides skill related messages from the message panel")]
        public FilterType MessageTypeSkill
        {
            get => GetFilterType(MsgTypes.Skill);
            set => UpdateFilterType(MsgTypes.Skill, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Apply Results")]
        [Description("Shows or hides apply result messages from the message panel")]
        public FilterType MessageTypeApply
        {
            get => GetFilterType(MsgTypes.Apply);
            set => UpdateFilterType(MsgTypes.Apply, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Attack Results")]
        [Description("Shows or hides attack result messages from the message panel")]
        public FilterType MessageTypeAttack
        {
            get => GetFilterType(MsgTypes.Attack);
            set => UpdateFilterType(MsgTypes.Attack, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Player Communication")]
        [Description("Shows or hides player communication from the message panel")]
        public FilterType MessageTypeCommunication
        {
            get => GetFilterType(MsgTypes.Communication);
            set => UpdateFilterType(MsgTypes.Communication, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Spell Results")]
        [Description("Shows or hides spell result messages from the message panel")]
        public FilterType MessageTypeSpell
        {
            get => GetFilterType(MsgTypes.Spell);
            set => UpdateFilterType(MsgTypes.Spell, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Item Information")]
        [Description("Shows or hides item information messages from the message panel")]
        public FilterType MessageTypeItem
        {
            get => GetFilterType(MsgTypes.Item);
            set => UpdateFilterType(MsgTypes.Item, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Miscellaneous")]
        [Description("Shows or hides miscellaneous messages from the message panel")]
        public FilterType MessageTypeMisc
        {
            get => GetFilterType(MsgTypes.Misc);
            set => UpdateFilterType(MsgTypes.Misc, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Victim Notifications")]
        [Description("Shows or hides victim notifications from the message panel")]
        public FilterType MessageTypeVictim
        {
            // Victim and Client follow the same pattern, and adding a message category means
            // adding one more property with its own key and all four attributes.
            get => GetFilterType(MsgTypes.Victim);
            set => UpdateFilterType(MsgTypes.Victim, value);
        }

        [DefaultValue(FilterType.Show)]
        [SortedCategory("Message Filters", 2)]
        [DisplayName("Client Messages")]
        [Description("Shows or hides client generated messages from the message panel")]
        public FilterType MessageTypeClient
        {
            get => GetFilterType(MsgTypes.Client);
            set => UpdateFilterType(MsgTypes.Client, value);
        }
    }

    /// <summary>
    /// Unlike the filter page, this page keeps its values in private fields and passes them to
    /// UpdateSetting by reference.
    /// </summary>
    [DefaultProperty("IncludeHelpCommands")]
    public class GameSettingsMessagesPanelInput : SettingsPage
    {
        /// <summary>
        /// DefaultValue attributes do not assign anything; they only tell the grid which value
        /// counts as the default. The field initializers have to match them, as these two true
        /// values match the true on their properties.
        /// </summary>
        private bool _IncludeHelpCommands = true;
        private bool _IncludeLocalCommands = true;
        /// <summary>
        /// Left at the bool default of false, which matches DefaultValue(false) on IncludeEmotes
        /// and IncludeDMCommands.
        /// </summary>
        private bool _IncludeEmotes;
        private bool _IncludeDMCommands;
        /// <summary>
        /// Starts at None (0), the enum's zero value, which is also the property's DefaultValue.
        /// </summary>
        private AutoCompleteModeDesc _AutoCompletionMode;

        /// <summary>
        /// This page sets its own group, Messages Panel, so the Input page is shown under it.
        /// </summary>
        public override string SettingsDefaultGroupName => "Messages Panel";
        public override string SettingsDefaultDisplayName => "Input";

        /// <summary>
        /// The four auto-complete toggles share the category text "Auto Complelete" exactly as
        /// written; a different spelling on one of them would split it into a separate grid
        /// section.
        /// </summary>
        [DefaultValue(true)]
        [SortedCategory("Auto Complelete", 3)]
        [DisplayName("Include Help Commands")]
        [Description("Include Help Commands in auto-complete")]
        public bool IncludeHelpCommands
        {
            get => _IncludeHelpCommands;
            // The field goes by reference so UpdateSetting can assign it, and the getter reads the
            // same field back. Setters should not assign the field directly, or UpdateSetting is
            // bypassed.
            set => UpdateSetting(ref _IncludeHelpCommands, value);
        }

        [DefaultValue(false)]
        [SortedCategory("Auto Complelete", 3)]
        [DisplayName("Include Emotes")]
        [Description("Include Emotes in auto-complete")]
        public bool IncludeEmotes
        {
            get => _IncludeEmotes;
            set => UpdateSetting(ref _IncludeEmotes, value);
        }

        [DefaultValue(true)]
        [SortedCategory("Auto Complelete", 3)]
        [DisplayName("Include Local Commands")]
        [Description("Include Local Commands in auto-complete")]
        public bool IncludeLocalCommands
        {
            get => _IncludeLocalCommands;
            set => UpdateSetting(ref _IncludeLocalCommands, value);
        }

        [DefaultValue(false)]
        [SortedCategory("Auto Complelete", 3)]
        [DisplayName("Include DM Commands")]
        [Description("Include DM Commands in auto-complete")]
        public bool IncludeDMCommands
        {
            get => _IncludeDMCommands;
            set => UpdateSetting(ref _IncludeDMCommands, value);
        }

        /// <summary>
        /// Nested in the settings page, so code outside refers to it as
        /// GameSettingsMessagesPanelInput.AutoCompleteModeDesc.
        /// </summary>
        public enum AutoCompleteModeDesc
        {
            [Description("Default")]
            None = 0,

            [Description("Suggestion List")]
            Suggest = 1,

            /// <summary>
            /// Values are fixed explicitly, and their numbering matches WinForms AutoCompleteMode:
            /// None 0, Suggest 1, Append 2, SuggestAppend 3.
            /// </summary>
            [Description("Auto-Fill")]
            Append = 2,

            /// <summary>
            /// Numerically 3 is Suggest (1) and Append (2) combined bitwise, like the WinForms
            /// value of the same name.
            /// </summary>
            [Description("Suggestion + Auto-Fill")]
            SuggestAppend = 3,
        }

        /// <summary>
        /// This TypeConverter makes the grid convert this value to and from text through
        /// EnumDescriptionConverter; the Description labels on the enum members give text for each
        /// value.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionConverter))]
        [DefaultValue(AutoCompleteModeDesc.None)]
        [SortedCategory("Experimental", 9)]
        [DisplayName("Auto Complete Mode")]
        [Description("Enable experimental auto completion modes for messages typed in the command area " +
            "Note: A restart is required to re-enable default tab completion")]
        public AutoCompleteModeDesc AutoCompletionMode
        {
            get => _AutoCompletionMode;
            // This is stored through the same UpdateSetting path as the toggles, and per its
            // description a restart is needed before default tab completion comes back.
            set => UpdateSetting(ref _AutoCompletionMode, value);
        }
    }
}
