/*
 * Discovers GamePluginBase implementations once, at construction, through the inherited
 * LoadPlugins. It keeps the loaded plugins and any reported load errors as list properties.
 */
using Common.Plugins;
using System;
using System.Collections.Generic;

namespace RenmeFen.DockClient.Core.GamePlugins
{
	public class GamePluginLoader : PluginLoader
	{
		#region Properties

		public List<GamePluginBase> GamePlugins { get; }
		public List<Exception> PluginErrors { get; }

		#endregion Properties

		#region Constructors

		public GamePluginLoader()
		{
			GamePlugins = LoadPlugins<GamePluginBase>(out List<Exception> PluginErrors);
			this.PluginErrors = PluginErrors;
		}

		#endregion Constructors
	}
}
