using RenmeFen.DockClient.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Data
{
	/// <summary>
	/// Commands, groups, menus and toolbars of all loaded game data files.
	/// </summary>
	[XmlRoot("GameData")]
	public class GameData
	{
		[XmlArrayItem("Command")]
		public List<GameCommand> Commands { get; set; } = new List<GameCommand>();
		[XmlArrayItem("Group")]
		public List<GameCommandGroup> CommandGroups { get; set; } = new List<GameCommandGroup>();
		[XmlArrayItem("Menu")]
		public List<GameCommandGroupBase> Menus { get; set; } = new List<GameCommandGroupBase>();
		[XmlArrayItem("Toolbar")]
		public List<GameCommandGroupBase> Toolbars { get; set; } = new List<GameCommandGroupBase>();
	}

	public static class GameDataLoader
	{
		private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(GameData));

		public static GameData GameData { get; } = new GameData();

		/// <summary>
		/// Adds the content of one game data file to GameData; false if it can't be read.
		/// </summary>
		public static bool LoadGameDataFile(string fileName)
		{
			return LoadFile<GameData>(fileName, Serializer, "game data", data =>
			{
				GameData.Commands.AddRange(data.Commands);
				GameData.CommandGroups.AddRange(data.CommandGroups);
				GameData.Menus.AddRange(data.Menus);
				GameData.Toolbars.AddRange(data.Toolbars);
			});
		}

		/// <summary>
		/// Reads one XML file and hands its content to add; false (logged) if it can't be read.
		/// Game data and client data files load through it.
		/// </summary>
		internal static bool LoadFile<T>(string fileName, XmlSerializer serializer, string what, Action<T> add)
		{
			try
			{
				T data;
				using (var stream = File.OpenRead(fileName))
					data = (T)serializer.Deserialize(stream);

				add(data);
				return true;
			}
			catch (Exception ex)
			{
				GameInstance.Logger.Error("Failed to load {0} {1}: {2}", what, fileName, ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Loads every file of the folder (not its subfolders) that matches the pattern; a missing
		/// folder loads nothing.
		/// </summary>
		public static void LoadGameDataFolder(string folder, string pattern)
		{
			if (!Directory.Exists(folder))
				return;

			foreach (var fileName in Directory.GetFiles(folder, pattern))
				LoadGameDataFile(fileName);
		}
	}
}
