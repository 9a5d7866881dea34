namespace Common.Settings
{
	/// <summary>
	/// One entry of a settings window: a page with the group and name it is listed under.
	/// </summary>
	public class SettingsPageDisplay
	{
		public SettingsPageDisplay(SettingsPage page, string groupName, string displayName)
		{
			Page = page;
			GroupName = groupName;
			DisplayName = displayName;
		}

		public SettingsPage Page { get; }
		public string GroupName { get; }
		public string DisplayName { get; }
	}
}
