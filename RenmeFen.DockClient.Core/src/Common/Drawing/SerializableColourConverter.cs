using System.Drawing;
using System.Globalization;

namespace Common.Drawing
{
	/// <summary>
	/// Colours as text for XML: known and system colours by name ("White", "Highlight"), others as
	/// "#AARRGGBB".
	/// </summary>
	public static class SerializableColourConverter
	{
		public static string ToString(Color colour)
		{
			return colour.IsNamedColor ? colour.Name : "#" + colour.ToArgb().ToString("X8");
		}

		public static Color FromString(string text)
		{
			if (text.StartsWith("#"))
				return Color.FromArgb(int.Parse(text.Substring(1), NumberStyles.HexNumber));

			return Color.FromName(text);
		}
	}
}
