using System.Resources;

namespace RenmeFen.DockClient.Core.Properties
{
    /// <summary>
    /// The library's embedded resources (Resources.resx): images that game data can name when the
    /// game resource folders lack them. Unknown names give null.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The build names the embedded Resources.resx by root namespace and path.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager(
            "RenmeFen.DockClient.Core.src.RenmeFen.DockClient.Core.Properties.Resources", typeof(Resources).Assembly));
    }
}
