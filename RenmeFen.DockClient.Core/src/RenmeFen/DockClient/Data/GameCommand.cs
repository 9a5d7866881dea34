using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Data
{
	/// <summary>
	/// A command sent to the server as it stands; "{ParameterID}" placeholders in CommandString
	/// are filled in before sending.
	/// </summary>
	public class GameCommand : GameCommandBase
	{
		[XmlAttribute]
		public string CommandString { get; set; } = string.Empty;
		/// <summary>
		/// Space, comma or semicolon separated, e.g. "help", "dm", "local", "emote".
		/// </summary>
		[XmlAttribute]
		public string Tags { get; set; }
		[XmlElement("Parameter")]
		public List<GameParameter> CommandParameters { get; set; } = new List<GameParameter>();

		public string ParameteredTitle => AppendParameters(Title);
		public string ParameteredToolTip => AppendParameters(ToolTip);

		private string AppendParameters(string text)
		{
			if (CommandParameters.Count == 0)
				return text;
			return $"{text} <{string.Join("> <", CommandParameters.Select(x => x.Title ?? x.ParameterID))}>";
		}

		public class GameParameter
		{
			[XmlAttribute("ID")]
			public string ParameterID { get; set; }
			[XmlAttribute]
			public string Title { get; set; }
		}
	}
}
