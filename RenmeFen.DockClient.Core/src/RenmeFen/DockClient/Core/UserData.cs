using System.IO;

namespace RenmeFen.DockClient.Core
{
	public static class UserData
	{
		/// <summary>
		/// User data scope
		/// </summary>
		public enum Scopes
		{
			/// <summary>
			/// Data is associated with no specific scope.
			/// </summary>
			Unknown,
			/// <summary>
			/// Data is stored for all servers and all players.
			/// </summary>
			Global,
			/// <summary>
			/// Data is stored for all players on the server.
			/// </summary>
			Server,
			/// <summary>
			/// Data is stored for a specific player on a given server.
			/// </summary>
			Character
		}

		/// <summary>
		/// While this is null or empty every file name builder returns null.
		/// </summary>
		public static string DataFolder { get; set; } = null;

		/// <summary>
		/// The prefix used for all global scoped files
		/// </summary>
		public static string GlobalPrefix { get; set; } = "crossfireclient";

		#region FileNames

		/// <summary>
		/// Create a specifically formatted file name.
		/// <para>scope and extension will always be used. Valid non-empty parameters are also used.
		/// Parameters are prepended in order: playerName, serverName, scope</para>
		/// <para>e.g., BuildDataFileName(scope: Character, extension: "ini", serverName: "server.example", playerName: "player");</para>
		/// <para>Will produce: server.example.player.ini</para>
		/// <para></para>
		/// <para>e.g., BuildDataFileName(scope: Global, extension: "ini", serverName: "server.example", playerName: "player");</para>
		/// <para>Will produce: crossfireclient.ini</para>
		/// </summary>
		/// <param name="scope"></param>
		/// <param name="extension"></param>
		/// <param name="playerName"></param>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public static string BuildDataFileName(Scopes scope, string extension, string serverName, string playerName)
		{
			string FileNameFormat = null;
			// Unknown leaves the format null, so it always yields null below.
			switch(scope)
			{
			case Scopes.Global:
				FileNameFormat = GlobalPrefix;
				break;
			case Scopes.Server:
				// Server scope with no server name falls through to the null check and returns
				// null.
				FileNameFormat = serverName;
				break;
			case Scopes.Character:
				if(string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(playerName))
					return null;
				FileNameFormat = $"{serverName}.{playerName}";
				break;
			}

			// Null means no usable name; callers must handle it rather than expect a path.
			if(string.IsNullOrEmpty(FileNameFormat) || string.IsNullOrEmpty(extension))
				return null;

			//Format filename
			return BuildDataFileName($"{FileNameFormat}.{extension}");
		}

		/// <summary>
		/// Builds a new file name for the specified global scoped file using the specified extension.
		/// </summary>
		/// <param name="extension"></param>
		/// <returns></returns>
		public static string BuildGlobalDataFileName(string extension)
		{
			return BuildDataFileName(Scopes.Global, extension, null, null);
		}

		/// <summary>
		/// Builds/translates a relative file name into an absolute client data file name.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string BuildDataFileName(string fileName)
		{
			if(string.IsNullOrEmpty(fileName))
				return null;

			if(string.IsNullOrEmpty(DataFolder))
				return null;

			// Only the last path part is kept, so a name containing folders cannot point outside
			// DataFolder; "a/b.ini" becomes DataFolder\b.ini.
			return Path.Combine(DataFolder, Path.GetFileName(fileName));
		}
		#endregion
	}
}
