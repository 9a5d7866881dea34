/*
 * Loads GamePluginBase plugins once at construction through the inherited LoadPlugins, and keeps
 * the plugins and the errors it reports in read-only lists.
 */
using Common.Plugins;
using System;
using System.Collections.Generic;

namespace Crossfire.GamePlugins {
    public class GamePluginLoader : Common.Plugins.PluginLoader {
        public GamePluginLoader() {
            List<Exception> Exceptions;
            GamePlugins = this.LoadPlugins<GamePluginBase>(out Exceptions);
            PluginErrors = Exceptions;
        }

        public List<GamePluginBase> GamePlugins { get; }
        public List<Exception> PluginErrors { get; }
    }
}
