using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Common
{
	/// <summary>
	/// Process-wide places where Common.Plugins.PluginLoader looks for plugins.
	/// </summary>
	public static class GlobalSettings
	{
		internal static List<Assembly> PluginAssemblies { get; } = new List<Assembly>();
		internal static List<string> PluginFolders { get; } = new List<string>();

		public static void AddPluginLocation(Assembly assembly)
		{
			if (!PluginAssemblies.Contains(assembly))
				PluginAssemblies.Add(assembly);
		}

		/// <summary>
		/// A folder that does not exist is skipped.
		/// </summary>
		public static void AddPluginLocation(string directory)
		{
			if (!Directory.Exists(directory))
				return;

			directory = Path.GetFullPath(directory);
			if (!PluginFolders.Contains(directory))
				PluginFolders.Add(directory);
		}
	}
}
