using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RenmeFen.ServerInterface.Managers
{
	/// <summary>
	/// A manager holding a list of data objects, each found by a key. Every change raises
	/// DataChanged; enumerating gives a copy of the list, so it is safe while the reader thread adds.
	/// </summary>
	public abstract class DataListManager<TDataKey, TDataObject, TDataList> : DataManager, IEnumerable<TDataObject>
		where TDataObject : DataObject
		where TDataList : IList<TDataObject>, new()
	{
		private readonly Dictionary<TDataKey, TDataObject> _Keys = new Dictionary<TDataKey, TDataObject>();

		protected DataListManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
		}

		public event EventHandler<DataUpdatedEventArgs<TDataObject>> DataChanged;

		protected TDataList DataObjects { get; } = new TDataList();
		private readonly object SyncRoot = new object();

		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes |
			DataModificationTypes.MultiCommandStart | DataModificationTypes.MultiCommandEnd;

		public bool GetDataObject(TDataKey key, out TDataObject dataObject, out int index)
		{
			lock (SyncRoot)
			{
				// IndexOf is a linear search. The result is -1 when the key is unknown.
				index = _Keys.TryGetValue(key, out dataObject) ? DataObjects.IndexOf(dataObject) : -1;
				return index >= 0;
			}
		}

		public TDataObject GetDataObject(TDataKey key)
		{
			return GetDataObject(key, out TDataObject dataObject, out int index) ? dataObject : null;
		}

		protected int AddDataObject(TDataKey key, TDataObject dataObject)
		{
			int index;
			lock (SyncRoot)
			{
				_Keys[key] = dataObject;
				DataObjects.Add(dataObject);
				// This is the index at the moment of the append. The list may change once the lock
				// is released.
				index = DataObjects.Count - 1;
			}
			// The event is raised outside the lock, so handlers may call back into the manager.
			// Handlers run on the caller's thread.
			OnDataChanged(DataModificationTypes.Added, dataObject);
			return index;
		}

		protected int UpdateDataObject(TDataObject dataObject, IReadOnlyCollection<string> updatedProperties)
		{
			int index;
			// Only the index is looked up and the list is left as is. The event fires even when
			// the index is -1.
			lock (SyncRoot)
				index = DataObjects.IndexOf(dataObject);
			OnDataChanged(DataModificationTypes.Updated, dataObject, updatedProperties);
			return index;
		}

		protected int RemoveDataObject(TDataKey key)
		{
			TDataObject dataObject;
			int index;
			lock (SyncRoot)
			{
				// An unknown key returns -1 and raises no event.
				if (!_Keys.TryGetValue(key, out dataObject))
					return -1;
				_Keys.Remove(key);
				index = DataObjects.IndexOf(dataObject);
				DataObjects.RemoveAt(index);
			}
			OnDataChanged(DataModificationTypes.Removed, dataObject);
			return index;
		}

		protected void StartMultiCommand()
		{
			// Start and end bracket a batch of changes, and both carry null Data.
			OnDataChanged(DataModificationTypes.MultiCommandStart, null);
		}

		protected void EndMultiCommand()
		{
			OnDataChanged(DataModificationTypes.MultiCommandEnd, null);
		}

		protected override void ClearData(bool disconnected)
		{
			lock (SyncRoot)
			{
				_Keys.Clear();
				DataObjects.Clear();
			}
			// Raised with null Data after the lists are emptied, on disconnect too.
			OnDataChanged(DataModificationTypes.Cleared, null);
		}

		protected void OnDataChanged(DataModificationTypes modification, TDataObject dataObject, IReadOnlyCollection<string> updatedProperties = null)
		{
			// ?. reads the delegate once, so a handler removed between the check and the call is
			// still invoked once rather than failing.
			DataChanged?.Invoke(this, new DataUpdatedEventArgs<TDataObject>()
			{
				Modification = modification,
				Data = dataObject,
				UpdatedProperties = updatedProperties,
			});
		}

		public IEnumerator<TDataObject> GetEnumerator()
		{
			// The copy is taken under the lock, so later changes do not affect an enumeration in
			// progress. The objects themselves are still shared.
			lock (SyncRoot)
				return DataObjects.ToList().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
