/*
 * XML-serialisable setting that ties a game modifier and a keypress type to a command string.
 * XmlSerializer needs the parameterless constructor.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Core.Keybinding
{
	public class ModifierBinding
	{
		#region Constructors

		public ModifierBinding()
		{
		}

		public ModifierBinding(ModifierKeys ModifierKey, ModifierKeypressTypes KeypressType, string Command)
		{
			this.Modifier = ModifierKey;
			this.KeypressType = KeypressType;
			this.Command = Command;
		}

		#endregion Constructors

		#region Properties

		[XmlAttribute]
		public ModifierKeys Modifier { get; set; }

		[XmlAttribute]
		public ModifierKeypressTypes KeypressType { get; set; }

		/// <summary>
		/// Command starts empty, and the matching DefaultValue lets XmlSerializer omit the
		/// attribute while it stays empty.
		/// </summary>
		[DefaultValue(""), XmlAttribute]
		public string Command { get; set; } = string.Empty;

		#endregion Properties
	}
}
