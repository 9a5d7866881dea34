using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers
{
	/// <summary>
	/// A manager holding one data object; clearing replaces it with a fresh one.
	/// </summary>
	public abstract class DataObjectManager<T> : DataManager where T : DataObject, new()
	{
		protected DataObjectManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
		}

		public event EventHandler<DataUpdatedEventArgs<T>> DataChanged;

		protected T DataObject { get; private set; } = new T();

		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes | DataModificationTypes.Updated;

		protected override void ClearData(bool disconnected)
		{
			DataObject = new T();
			OnDataChanged(DataModificationTypes.Cleared, null);
		}

		/// <summary>
		/// Raises Updated for the properties changed since BeginPropertiesChanged, if any changed.
		/// </summary>
		protected void EndUpdate()
		{
			var changed = DataObject.EndPropertiesChanged();
			if (changed.Count > 0)
				OnDataChanged(DataModificationTypes.Updated, changed);
		}

		protected void OnDataChanged(DataModificationTypes modification, IReadOnlyCollection<string> updatedProperties)
		{
			DataChanged?.Invoke(this, new DataUpdatedEventArgs<T>()
			{
				Modification = modification,
				Data = DataObject,
				UpdatedProperties = updatedProperties,
			});
		}
	}
}
