/*
 * XML-serialisable pair that maps one game modifier to the Windows Forms key value KeybindLookup
 * compares key data against.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Core.Keybinding
{
	public class ModifierMapping
	{
		#region Constructors

		public ModifierMapping()
		{
		}

		public ModifierMapping(ModifierKeys ModifierKey, Keys Key)
		{
			this.Modifier = ModifierKey;
			this.Key = Key;
		}

		#endregion Constructors

		#region Properties

		[XmlAttribute]
		public ModifierKeys Modifier { get; set; }

		[XmlAttribute]
		public Keys Key { get; set; }

		#endregion Properties
	}
}
