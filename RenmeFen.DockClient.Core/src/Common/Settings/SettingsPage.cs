using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.Settings
{
	/// <summary>
	/// Base of every settings page. Pages are stored with XmlSerializer, so subclasses keep a public
	/// parameterless constructor and mark properties that are not to be stored [XmlIgnore].
	/// </summary>
	public abstract class SettingsPage : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public event EventHandler<SettingChangedEventArgs> SettingChanged;

		[Browsable(false)]
		public virtual string SettingsDefaultGroupName => "General";
		[Browsable(false)]
		public virtual string SettingsDefaultDisplayName => GetType().Name;

		/// <summary>
		/// Stores value in field; when it differs, raises PropertyChanged and then SettingChanged.
		/// </summary>
		protected void UpdateSetting<T>(ref T field, T value, [CallerMemberName] string settingName = "")
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return;

			T oldValue = field;
			field = value;
			OnPropertyChanged(settingName);
			OnSettingChanged(settingName, oldValue, value, false);
		}

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void OnSettingChanged(string settingName, object oldValue, object newValue, bool replay)
		{
			SettingChanged?.Invoke(this, new SettingChangedEventArgs(settingName, oldValue, replay));
		}

		/// <summary>
		/// Raises SettingChanged for every setting shown in the settings window, with its current
		/// value, so listeners can apply them. saveSettings false marks the events as replays,
		/// which the manager does not write to its file.
		/// </summary>
		public void ManuallyTriggerSettingChanged(bool saveSettings)
		{
			foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this))
			{
				if (!pd.IsBrowsable || pd.IsReadOnly)
					continue;

				var value = pd.GetValue(this);
				OnSettingChanged(pd.Name, value, value, !saveSettings);
			}
		}

		/// <summary>
		/// A category that the settings grid lists by order instead of by name: the grid sorts
		/// categories by text, and the leading tabs (invisible) put lower orders first.
		/// </summary>
		[AttributeUsage(AttributeTargets.Property)]
		public class SortedCategoryAttribute : CategoryAttribute
		{
			private const int MaxOrder = 10;

			public SortedCategoryAttribute(string category, int order)
				: base(new string('\t', MaxOrder - order) + category)
			{
				Order = order;
			}

			public int Order { get; }
		}
	}
}
