using System.Collections.Generic;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Data
{
	/// <summary>
	/// Name of the item group whose client type numbers start at Type (e.g. 100 weapons).
	/// </summary>
	public class ClientType
	{
		[XmlAttribute]
		public int Type { get; set; }
		[XmlAttribute]
		public string Name { get; set; }
	}

	public static class ClientDataLoader
	{
		public static List<ClientType> ClientTypes { get; } = new List<ClientType>();

		public static bool LoadClientDataFile(string fileName)
		{
			return GameDataLoader.LoadFile<List<ClientType>>(fileName,
				new XmlSerializer(typeof(List<ClientType>), new XmlRootAttribute("ClientTypes")), "client data", ClientTypes.AddRange);
		}
	}
}
