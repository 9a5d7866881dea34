using Common.Plugins;
using System;
using System.Collections.Generic;

namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// Loads every exported GamePanelBase found; errors from panels that failed to load are kept
    /// in PluginErrors instead of being thrown. Which kinds of panel are used is the caller's
    /// choice (GameSettingsAdvancedGamePanelConfig).
    /// </summary>
    public class GamePanelLoader : PluginLoader
    {
        public List<GamePanelBase> GamePanels { get; }
        public List<Exception> PluginErrors { get; }

        public GamePanelLoader()
        {
            GamePanels = LoadPlugins<GamePanelBase>(out List<Exception> pluginErrors);
            PluginErrors = pluginErrors;
        }
    }
}
