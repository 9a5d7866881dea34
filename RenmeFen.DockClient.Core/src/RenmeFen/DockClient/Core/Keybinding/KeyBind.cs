/*
 * Holds one key binding (game key, modifier flags, command text) stored as XML attributes. KeyCode
 * exposes the key as a Windows key so lookups can compare it with pressed key data, and ToString
 * returns GetKeyDisplay's text.
 */
using RenmeFen.ServerInterface.Network;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using TheBlackRoom.Core.Extensions;

namespace RenmeFen.DockClient.Core.Keybinding
{
	public class KeyBind
	{
		#region Constructors

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create instances.
		/// </summary>
		public KeyBind()
		{
		}

		public KeyBind(GameKeys Key, GameKeyModifiers Modifier, string Command, bool EditMode = false)
		{
			this.Key = Key;
			this.Modifier = Modifier;
			this.Command = Command;
			this.EditMode = EditMode;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// XmlSerializer leaves out of the XML any property whose value equals its DefaultValue.
		/// </summary>
		[DefaultValue(GameKeys.None), XmlAttribute]
		public GameKeys Key { get; set; }

		/// <summary>
		/// The cast keeps the numeric value, so each GameKeys value is read as the Windows key with
		/// the same number; XmlIgnore keeps this derived value out of the XML.
		/// </summary>
		[XmlIgnore]
		public Keys KeyCode { get => (Keys)Key; }

		[DefaultValue(GameKeyModifiers.None), XmlAttribute]
		public GameKeyModifiers Modifier { get; set; }

		[DefaultValue(""), XmlAttribute]
		public string Command { get; set; } = string.Empty;

		[DefaultValue(""), XmlAttribute]
		public string Category { get; set; } = string.Empty;

		[DefaultValue(false), XmlAttribute]
		public bool EditMode { get; set; } = false;

		#endregion Properties

		#region Methods

		public string GetKeyDisplay()
		{
			GameKeyModifiers modifiers = this.Modifier;
			string modifierText = string.Empty;
			// None and Any show only the key name, without a modifier prefix.
			if (modifiers != GameKeyModifiers.None && modifiers != GameKeyModifiers.Any)
				modifierText = $"{modifiers.GetDescription()} + ";

			return $"{modifierText}{this.Key}";
		}

		public override string ToString()
		{
			return this.GetKeyDisplay();
		}

		#endregion Methods
	}
}
