/*
 * Tests whether a key's code, ignoring modifier bits, is Shift, Control or Alt itself.
 */
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility
{
	public static class FormHelper
	{
		public static bool CheckOnlyModifier(Keys keyData)
		{
			return (keyData & Keys.KeyCode) == Keys.ShiftKey
				|| (keyData & Keys.KeyCode) == Keys.ControlKey
				|| (keyData & Keys.KeyCode) == Keys.Menu;
		}
	}
}
