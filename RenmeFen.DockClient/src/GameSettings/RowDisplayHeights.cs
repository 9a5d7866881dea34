using System.ComponentModel;

namespace RenmeFen.DockClient.GameSettings
{
	/// <summary>
	/// Row heights of list displays; each value is the height in pixels.
	/// </summary>
	public enum RowDisplayHeights
	{
		[Description("Small (16px)")]
		Small16 = 16,
		[Description("Medium (24px)")]
		Medium24 = 24,
		[Description("Large (32px)")]
		Large32 = 32,
		[Description("Huge (48px)")]
		Huge48 = 48,
		[Description("Massive (64px)")]
		Massive64 = 64,
	}
}
