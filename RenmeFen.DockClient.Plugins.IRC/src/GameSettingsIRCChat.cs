/*
 * Holds the user-editable settings for the IRC chat panel: mouse wheel behaviour, message zoom,
 * server address, port and channel, and which kinds of IRC messages are shown. Each property reads
 * a private backing field and writes through the inherited UpdateSetting, passing the field by ref
 * along with its own name, so every change goes through one base-class path. The attributes
 * describe each property for a property grid: category, display name, description, default and, on
 * some, a converter that formats the value. The two overrides give the group and page name under
 * which this page is listed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common.Settings;
using Common.WinForms;
using TheBlackRoom.WinForms.Helpers.RichTextBoxHelpers;

namespace RenmeFen.DockClient.Plugins.IRC
{
	public class GameSettingsIRCChat : SettingsPage
	{
		/// <summary>
		/// Field initializers are the real starting values, and each must stay equal to its
		/// property's DefaultValue attribute, because a property grid compares against that
		/// attribute to decide what counts as default and what Reset restores.
		/// </summary>
		private float _ZoomFactor = 1.0f;
		/// <summary>
		/// Has no initializer, so it starts at the enum's zero value rather than a value chosen
		/// here.
		/// </summary>
		private RichTextBoxMouseWheelScrollAmounts _MouseWheelScrollAmount;
		private bool _MouseWheelZoom = false;
		/// <summary>
		/// This class does no checking on the address, port or channel, so any string or int passed
		/// to these setters is handed on as given.
		/// </summary>
		private string _IRCAddress = "irc.libera.chat";
		private int _IRCPort = 6667;
		private string _IRCChannel = "#crossfire";
		private bool _DisplayMOTD = true;
		private bool _DisplayTopic = true;
		#region Category - Mouse Behaviour

		[SortedCategory("Mouse Behaviour", 0)]
		[DefaultValue(RichTextBoxMouseWheelScrollAmounts.Default)]
		[TypeConverter(typeof(EnumDescriptionConverter))]
		[DisplayName("Mouse Wheel Scroll")]
		[Description("Amount to scroll the messages when using the mouse scroll wheel")]
		public RichTextBoxMouseWheelScrollAmounts MouseWheelScrollAmount
		{
			get { return _MouseWheelScrollAmount; }
			set { UpdateSetting(ref _MouseWheelScrollAmount, value, nameof(MouseWheelScrollAmount)); }
		}

		[SortedCategory("Mouse Behaviour", 0)]
		[DefaultValue(false)]
		[DisplayName("Mouse Wheel Zoom")]
		[Description("Allow holding Control and moving Mouse Wheel to change the font zoom")]
		public bool MouseWheelZoom
		{
			get { return _MouseWheelZoom; }
			set { UpdateSetting(ref _MouseWheelZoom, value, nameof(MouseWheelZoom)); }
		}

		#endregion

		#region Category - Display

		[SortedCategory("Display", 2)]
		[DefaultValue(1.0f)]
		[DisplayName("Zoom Factor")]
		[Description("Zoom level of message window")]
		[TypeConverter(typeof(PercentConverter))]
		public float ZoomFactor
		{
			get { return _ZoomFactor; }
			// The value is clamped before it is stored: Math.Max raises anything below 0.02 to
			// 0.02, then Math.Min lowers anything above 63.75, so 0 becomes 0.02, 100 becomes
			// 63.75, and 1.5 is kept unchanged.
			set { UpdateSetting(ref _ZoomFactor, Math.Min(63.75f, Math.Max(0.02f, value)), nameof(ZoomFactor)); }
		}

		#endregion

		#region Category - IRC

		[SortedCategory("IRC", 4)]
		[DefaultValue("irc.libera.chat")]
		[DisplayName("IRC Server Address")]
		[Description("IRC Server IP Address or Hostname")]
		public string IRCAddress
		{
			get { return _IRCAddress; }
			set { UpdateSetting(ref _IRCAddress, value, nameof(IRCAddress)); }
		}

		[SortedCategory("IRC", 4)]
		[DefaultValue(6667)]
		[DisplayName("IRC Server Port")]
		[Description("IRC Server Port")]
		public int IRCPort
		{
			get { return _IRCPort; }
			set { UpdateSetting(ref _IRCPort, value, nameof(IRCPort)); }
		}

		[SortedCategory("IRC", 4)]
		[DefaultValue("#crossfire")]
		[DisplayName("IRC Channel")]
		[Description("IRC Server channel: #channel")]
		public string IRCChannel
		{
			get { return _IRCChannel; }
			set { UpdateSetting(ref _IRCChannel, value, nameof(IRCChannel)); }
		}

		#endregion

		#region Category - IRC Messages

		[SortedCategory("IRC Messages", 5)]
		[DefaultValue(true)]
		[DisplayName("Display MOTD")]
		[Description("Display message of the day on connect")]
		public bool DisplayMOTD
		{
			get { return _DisplayMOTD; }
			set { UpdateSetting(ref _DisplayMOTD, value, nameof(DisplayMOTD)); }
		}

		[SortedCategory("IRC Messages", 5)]
		[DefaultValue(true)]
		[DisplayName("Display Topics")]
		[Description("Display topic on channel join or topic changes")]
		public bool DisplayTopic
		{
			get { return _DisplayTopic; }
			set { UpdateSetting(ref _DisplayTopic, value, nameof(DisplayTopic)); }
		}

		private bool _DisplayNickEvents = true;
		[SortedCategory("IRC Messages", 5)]
		[DefaultValue(true)]
		[DisplayName("Display Nick Related Events")]
		[Description("Display Join, Part, Kick, Nick Change messages")]
		public bool DisplayNickEvents
		{
			get { return _DisplayNickEvents; }
			set { UpdateSetting(ref _DisplayNickEvents, value, nameof(DisplayNickEvents)); }
		}
		private bool _DisplaySystem = true;
		[SortedCategory("IRC Messages", 5)]
		[DefaultValue(true)]
		[DisplayName("Display System")]
		[Description("Display System messages, like Notice")]
		public bool DisplaySystem
		{
			get { return _DisplaySystem; }
			set { UpdateSetting(ref _DisplaySystem, value, nameof(DisplaySystem)); }
		}

		#endregion

		public override string SettingsDefaultGroupName
		{
			// These are fixed strings, the same for every instance, so this page is always listed
			// as General under IRC Chat.
			get { return "IRC Chat"; }
		}

		public override string SettingsDefaultDisplayName
		{
			get { return "General"; }
		}
	}
}
