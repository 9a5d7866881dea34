using System.IO;
using System.Xml.Serialization;

namespace Common.Utility
{
	public static class XmlHelper
	{
		/// <summary>
		/// Reads an object written by ObjectToXml; throws when the file is missing or not valid.
		/// </summary>
		public static T XmlToObject<T>(string path)
		{
			using (var stream = File.OpenRead(path))
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}

		public static void ObjectToXml<T>(T obj, string path)
		{
			using (var stream = File.Create(path))
				new XmlSerializer(typeof(T)).Serialize(stream, obj);
		}
	}
}
