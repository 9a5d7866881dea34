using System.Collections.Generic;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Data
{
	/// <summary>
	/// An entry of a menu, toolbar or group in the game data files; Image names a game resource or
	/// embedded image.
	/// </summary>
	public abstract class GameCommandBase
	{
		[XmlAttribute]
		public string ID { get; set; }
		[XmlAttribute]
		public string Title { get; set; }
		[XmlAttribute]
		public string ToolTip { get; set; }
		[XmlAttribute]
		public string Image { get; set; }
	}

	/// <summary>
	/// A list of entries; the menus and toolbars of the game data are of this type.
	/// </summary>
	public class GameCommandGroupBase : GameCommandBase
	{
		[XmlElement("Command", typeof(GameCommand))]
		[XmlElement("CommandRef", typeof(GameCommandRef))]
		[XmlElement("Group", typeof(GameCommandGroup))]
		[XmlElement("GroupRef", typeof(GameGroupRef))]
		[XmlElement("Custom", typeof(GameCommandCustom))]
		[XmlElement("Seperator", typeof(GameCommandSeperator))]
		public List<GameCommandBase> SubItems { get; set; } = new List<GameCommandBase>();
	}

	/// <summary>
	/// A titled group, shown as a drop-down.
	/// </summary>
	public class GameCommandGroup : GameCommandGroupBase
	{
	}

	/// <summary>
	/// Refers by ID to a group of GameData.CommandGroups.
	/// </summary>
	public class GameGroupRef : GameCommandBase
	{
	}

	/// <summary>
	/// Refers by ID to a command of GameData.Commands.
	/// </summary>
	public class GameCommandRef : GameCommandBase
	{
	}

	/// <summary>
	/// An entry filled in by the builder that meets it, e.g. a game panel whose Name is the ID.
	/// </summary>
	public class GameCommandCustom : GameCommandBase
	{
	}

	public class GameCommandSeperator : GameCommandBase
	{
	}
}
