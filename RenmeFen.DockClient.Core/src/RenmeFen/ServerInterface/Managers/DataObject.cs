using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers
{
	/// <summary>
	/// Base of the data objects the managers keep. Between BeginPropertiesChanged and
	/// EndPropertiesChanged the names of the properties set to a new value are collected.
	/// </summary>
	public abstract class DataObject
	{
		private HashSet<string> _ChangedProperties;

		protected bool SetProperty<T>(ref T field, T value, string propertyName)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return false;

			field = value;
			_ChangedProperties?.Add(propertyName);
			return true;
		}

		public void BeginPropertiesChanged()
		{
			_ChangedProperties = new HashSet<string>();
		}

		public IReadOnlyCollection<string> EndPropertiesChanged()
		{
			var changed = _ChangedProperties ?? new HashSet<string>();
			_ChangedProperties = null;
			return changed;
		}
	}
}
