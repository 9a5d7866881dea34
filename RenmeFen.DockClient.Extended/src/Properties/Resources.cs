using System.Drawing;

namespace RenmeFen.DockClient.Extended.Properties
{
    /// <summary>
    /// The images the plugin names. The artwork is not part of the sources, so each is a blank
    /// (transparent) 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap LookupGroupMembers => new Bitmap(16, 16);
        internal static Bitmap Feedback => new Bitmap(16, 16);
    }
}
