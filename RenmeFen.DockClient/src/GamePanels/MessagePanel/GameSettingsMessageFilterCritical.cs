/*
 * A settings page that hides every message type by default and shows only Attribute, Communication
 * and Victim messages. Each MsgTypes member it exposes gets a FilterType property for a property
 * grid, with one property per type. Getters read the base class map. Setters go through
 * UpdateFilterType, which uses the property name as the setting name and fires change events only
 * when the value differs. The DefaultValue attributes mirror the starting values set in the
 * constructor, so a property grid can tell which choices differ from the defaults.
 */
using System.ComponentModel;
using RenmeFen.ServerInterface.Definitions.NewClient;

namespace RenmeFen.DockClient.GamePanels.MessagePanel
{
	/// <summary>
	/// Makes MessageTypeBook the property a property grid selects first.
	/// </summary>
	[DefaultProperty(nameof(MessageTypeBook))]
	public class GameSettingsMessageFilterCritical : GameSettingsMessageFilterBase
	{
		public override string SettingsDefaultDisplayName => "Critical Message Filters";

		/// <summary>
		/// The base constructor reads this value to fill the whole map. Any MsgTypes member that is
		/// not switched to Show below therefore starts hidden.
		/// </summary>
		protected override FilterType DefaultFilterType => FilterType.Hide;
		
		/// <summary>
		/// Runs after the base constructor has set every type to Hide. SetFilterType is used so
		/// that construction raises no change notifications. These three entries must stay in step
		/// with the FilterType.Show DefaultValue attributes on the Attribute, Communication and
		/// Victim properties. If they drift apart, a property grid would mark a freshly built page
		/// as changed.
		/// </summary>
		public GameSettingsMessageFilterCritical()
		{
			SetFilterType(MsgTypes.Attribute, FilterType.Show);
			SetFilterType(MsgTypes.Communication, FilterType.Show);
			SetFilterType(MsgTypes.Victim, FilterType.Show);
		}
		
		/// <summary>
		/// Every property below follows this pattern. For example, setting Show while Book is Hide
		/// stores Show, then raises OnPropertyChanged("MessageTypeBook") and OnSettingChanged with
		/// old value Hide and new value Show. Setting Hide again returns early.
		/// </summary>
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Books")]
		[Description("Shows or hides book related messages from the message panel")]
		public FilterType MessageTypeBook
		{
			get => GetFilterType(MsgTypes.Book);
			// The property name, not the MsgTypes value, becomes the setting name, so renaming a
			// property changes the name sent with change events.
			set => UpdateFilterType(MsgTypes.Book, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Cards")]
		[Description("Shows or hides card related messages from the message panel")]
		public FilterType MessageTypeCard
		{
			get => GetFilterType(MsgTypes.Card);
			set => UpdateFilterType(MsgTypes.Card, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Paper")]
		[Description("Shows or hides paper related messages from the message panel")]
		public FilterType MessageTypePaper
		{
			get => GetFilterType(MsgTypes.Paper);
			set => UpdateFilterType(MsgTypes.Paper, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Signs / Magic Mouths")]
		[Description("Shows or hides signs and magic mouth messages from the message panel")]
		public FilterType MessageTypeSign
		{
			get => GetFilterType(MsgTypes.Sign);
			set => UpdateFilterType(MsgTypes.Sign, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Monuments")]
		[Description("Shows or hides monument messages from the message panel")]
		public FilterType MessageTypeMonument
		{
			get => GetFilterType(MsgTypes.Monument);
			set => UpdateFilterType(MsgTypes.Monument, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Dialogs (Altar/NPC/Magic Ear)")]
		[Description("Shows or hides dialog messages from the message panel")]
		public FilterType MessageTypeDialog
		{
			get => GetFilterType(MsgTypes.Dialog);
			set => UpdateFilterType(MsgTypes.Dialog, value);
		}
		
		/// <summary>
		/// Starts hidden like the other non-Show types, because the constructor does not override
		/// MOTD.
		/// </summary>
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Message of the Day")]
		[Description("Shows or hides messages of the day from the message panel")]
		public FilterType MessageTypeMOTD
		{
			get => GetFilterType(MsgTypes.MOTD);
			set => UpdateFilterType(MsgTypes.MOTD, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Administrative")]
		[Description("Shows or hides administrative messages from the message panel")]
		public FilterType MessageTypeAdmin
		{
			get => GetFilterType(MsgTypes.Admin);
			set => UpdateFilterType(MsgTypes.Admin, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Shops")]
		[Description("Shows or hides shop messages from the message panel")]
		public FilterType MessageTypeShop
		{
			get => GetFilterType(MsgTypes.Shop);
			set => UpdateFilterType(MsgTypes.Shop, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Command Responses")]
		[Description("Shows or hides command responses from the message panel")]
		public FilterType MessageTypeCommand
		{
			get => GetFilterType(MsgTypes.Command);
			set => UpdateFilterType(MsgTypes.Command, value);
		}
		
		/// <summary>
		/// This is the first property here whose default is Show. It matches the Attribute override
		/// in the constructor.
		/// </summary>
		[DefaultValue(FilterType.Show)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Attribute Notifications")]
		[Description("Shows or hides attribute related messages from the message panel")]
		public FilterType MessageTypeAttribute
		{
			get => GetFilterType(MsgTypes.Attribute);
			set => UpdateFilterType(MsgTypes.Attribute, value);
		}
		
		/// <summary>
		/// Skill messages stay hidden by default even though Attribute notifications are shown.
		/// </summary>
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Skill Notifications")]
		[Description("Shows or hides skill related messages from the message panel")]
		public FilterType MessageTypeSkill
		{
			get => GetFilterType(MsgTypes.Skill);
			set => UpdateFilterType(MsgTypes.Skill, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Apply Results")]
		[Description("Shows or hides apply result messages from the message panel")]
		public FilterType MessageTypeApply
		{
			get => GetFilterType(MsgTypes.Apply);
			set => UpdateFilterType(MsgTypes.Apply, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Attack Results")]
		[Description("Shows or hides attack result messages from the message panel")]
		public FilterType MessageTypeAttack
		{
			get => GetFilterType(MsgTypes.Attack);
			set => UpdateFilterType(MsgTypes.Attack, value);
		}
		
		/// <summary>
		/// Communication defaults to Show, matching the constructor.
		/// </summary>
		[DefaultValue(FilterType.Show)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Player Communication")]
		[Description("Shows or hides player communication from the message panel")]
		public FilterType MessageTypeCommunication
		{
			get => GetFilterType(MsgTypes.Communication);
			set => UpdateFilterType(MsgTypes.Communication, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Spell Results")]
		[Description("Shows or hides spell result messages from the message panel")]
		public FilterType MessageTypeSpell
		{
			get => GetFilterType(MsgTypes.Spell);
			set => UpdateFilterType(MsgTypes.Spell, value);
		}
		
		/// <summary>
		/// Item information starts hidden, taken from DefaultFilterType.
		/// </summary>
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Item Information")]
		[Description("Shows or hides item information messages from the message panel")]
		public FilterType MessageTypeItem
		{
			get => GetFilterType(MsgTypes.Item);
			set => UpdateFilterType(MsgTypes.Item, value);
		}
		
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Miscellaneous")]
		[Description("Shows or hides miscellaneous messages from the message panel")]
		public FilterType MessageTypeMisc
		{
			get => GetFilterType(MsgTypes.Misc);
			set => UpdateFilterType(MsgTypes.Misc, value);
		}
		
		/// <summary>
		/// Victim defaults to Show, the third of the constructor's overrides.
		/// </summary>
		[DefaultValue(FilterType.Show)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Victim Notifications")]
		[Description("Shows or hides victim notifications from the message panel")]
		public FilterType MessageTypeVictim
		{
			get => GetFilterType(MsgTypes.Victim);
			set => UpdateFilterType(MsgTypes.Victim, value);
		}

		/// <summary>
		/// Client messages start hidden. As with every property here, the getter uses
		/// GetFilterType, which would return Show if Client were ever missing from the map.
		/// </summary>
		[DefaultValue(FilterType.Hide)]
		[SortedCategory("Message Filters", 2)]
		[DisplayName("Client Messages")]
		[Description("Shows or hides client generated messages from the message panel")]
		public FilterType MessageTypeClient
		{
			get => GetFilterType(MsgTypes.Client);
			set => UpdateFilterType(MsgTypes.Client, value);
		}
	}
}
