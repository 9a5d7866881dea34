using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility
{
    public static class Globals
    {
        /// <summary>
        /// The key data of the key press being handled, as FormMain's keyboard filter adjusted it;
        /// panels read it instead of the key data the message carries.
        /// </summary>
        public static Keys AdjustedKeyData { get; set; }
    }
}
