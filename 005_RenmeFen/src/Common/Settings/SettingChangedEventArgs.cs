using System;

namespace Common.Settings
{
	public class SettingChangedEventArgs : EventArgs
	{
		public SettingChangedEventArgs(string settingName, object oldValue, object newValue, bool replay)
		{
			SettingName = settingName;
			OldValue = oldValue;
			NewValue = newValue;
			Replay = replay;
		}

		public string SettingName { get; }
		public object OldValue { get; }
		public object NewValue { get; }

		/// <summary>
		/// True when the event only replays the current value (ManuallyTriggerSettingChanged),
		/// so the manager has nothing new to save.
		/// </summary>
		public bool Replay { get; }
	}
}
