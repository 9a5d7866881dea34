using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeFen.ServerInterface.Managers
{
	public class DataUpdatedEventArgs<T> : EventArgs
	{
		public DataModificationTypes Modification { get; set; }
		public T Data { get; set; }
		/// <summary>
		/// Property names changed by an update; null when not known.
		/// </summary>
		public IReadOnlyCollection<string> UpdatedProperties { get; set; }

		/// <summary>
		/// True when the property is among the changed ones, or when the changed set is not known.
		/// </summary>
		public bool WasUpdated(string propertyName)
		{
			return UpdatedProperties == null || UpdatedProperties.Contains(propertyName);
		}
	}
}
