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

        internal static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly));
    }
}
