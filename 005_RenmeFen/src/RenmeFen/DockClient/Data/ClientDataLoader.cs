using RenmeFen.DockClient.Core;
using System;
using System.Collections.Generic;
using System.IO;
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
			try
			{
				using (var stream = File.OpenRead(fileName))
					ClientTypes.AddRange((List<ClientType>)new XmlSerializer(typeof(List<ClientType>), new XmlRootAttribute("ClientTypes")).Deserialize(stream));
				return true;
			}
			catch (Exception ex)
			{
				GameInstance.Logger.Error("Failed to load client data {0}: {1}", fileName, ex.Message);
				return false;
			}
		}
	}
}
