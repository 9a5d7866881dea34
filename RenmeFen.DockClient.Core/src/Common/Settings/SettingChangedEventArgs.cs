using System;

namespace Common.Settings
{
	public class SettingChangedEventArgs : EventArgs
	{
		public SettingChangedEventArgs(string settingName, object oldValue, bool replay)
		{
			SettingName = settingName;
			OldValue = oldValue;
			Replay = replay;
		}

		public string SettingName { get; }
		public object OldValue { get; }

		/// <summary>
		/// True when the event only replays the current value (ManuallyTriggerSettingChanged),
		/// so the manager has nothing new to save.
		/// </summary>
		public bool Replay { get; }
	}
}
