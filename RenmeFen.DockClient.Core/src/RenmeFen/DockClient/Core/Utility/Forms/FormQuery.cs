using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility.Forms
{
    /// <summary>
    /// Asks the player the server's query.
    /// </summary>
    public static class FormQuery
    {
        /// <summary>
        /// hidden = 1 masks the input (passwords); isOk takes a single character. Returns the
        /// answer, or null with cancelled set when the player cancels.
        /// </summary>
        public static string Query(IWin32Window owner, string text, int hidden, bool isOk, out bool cancelled)
        {
            return FormPromptString.Prompt(owner, text, string.Empty, isOk ? 1 : 0, hidden != 0, out cancelled);
        }
    }
}
