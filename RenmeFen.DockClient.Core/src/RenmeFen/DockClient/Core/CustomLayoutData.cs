using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeFen.DockClient.Core
{
	/// <summary>
	/// A structure to save custom layout data to.
	/// Saves as string in the form of "key=value", with items separated by ';'.
	/// Internally, :, ;, and = are replaced by _SEPX_.
	/// </summary>
	public class CustomLayoutData
	{
		public const char PersistSeparator = ':';
		private const char ItemSep = ';';
		private const char KeyValueSep = '=';

		private Dictionary<string, string> _LayoutData = new Dictionary<string, string>();

		public CustomLayoutData() { }
		public CustomLayoutData(string LayoutData)
		{
			if(string.IsNullOrWhiteSpace(LayoutData))
				return;

			// Split on ';' first, then '='; any item without exactly one '=' is dropped silently,
			// e.g. "a=b=c" or an empty trailing item.
			var Items = LayoutData.Split(ItemSep);
			foreach(var Item in Items)
			{
				var KeyValue = Item.Split(KeyValueSep);
				if(KeyValue.Length != 2)
					continue;

				var Key = KeyValue[0];
				var Value = KeyValue[1];

				//Fix Keys

				Key = Key.Replace("_SEP0_", PersistSeparator.ToString());
				Key = Key.Replace("_SEP1_", ItemSep.ToString());
				Key = Key.Replace("_SEP2_", KeyValueSep.ToString());

				Value = Value.Replace("_SEP0_", PersistSeparator.ToString());
				Value = Value.Replace("_SEP1_", ItemSep.ToString());
				Value = Value.Replace("_SEP2_", KeyValueSep.ToString());

				//Save, encoded again as Save keeps it, so Load and GetPersistString find it

				Save(Key, Value);
			}
		}

		/// <summary>
		/// Save key as value                
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns>Returns true on success</returns>
		public bool Save(string key, string value)
		{
			// An empty value is refused, since it could not be told apart from a missing key after
			// a round trip.
			if(string.IsNullOrWhiteSpace(key) || string.IsNullOrEmpty(value))
				return false;

			// Keys are case-insensitive in effect: "Panel" and "panel" map to the same entry.
			key = key.Trim().ToLower();
			key = key.Replace(PersistSeparator.ToString(), "_SEP0_");
			key = key.Replace(ItemSep.ToString(), "_SEP1_");
			key = key.Replace(KeyValueSep.ToString(), "_SEP2_");

			value = value.Replace(PersistSeparator.ToString(), "_SEP0_");
			value = value.Replace(ItemSep.ToString(), "_SEP1_");
			value = value.Replace(KeyValueSep.ToString(), "_SEP2_");

			// First write wins; call Clear before saving a new layout, or later Saves of the same
			// key return false.
			if(_LayoutData.ContainsKey(key))
				return false;//Key already exists

			_LayoutData[key] = value;
			return true;
		}

		/// <summary>
		/// Save key as value
		/// </summary>
		/// <param name="key">key to find data in</param>
		/// <param name="count">Number of ints to save</param>
		/// <param name="values">Values to save</param>
		/// <returns>Returns true on success</returns>
		public bool Save(string key, int count, params int[] values)
		{
			//Sanity Check Input
			if(count <= 0 || values == null || values.Length != count)
				return false;

			// Stored as the count followed by the values, e.g. count 3 with 10,20,30 gives
			// "3|10|20|30".
			string ListItems = string.Join("|", values);
			return Save(key, $"{count}|{ListItems}");
		}

		/// <summary>
		/// Load value of key
		/// </summary>
		/// <param name="key">key to load</param>
		/// <param name="value">The data loaded</param>
		/// <returns>Returns true on success</returns>
		public bool Load(string key, out string value)
		{
			if(string.IsNullOrWhiteSpace(key))
			{
				value = null;
				return false;
			}

			key = key.Trim().ToLower();
			key = key.Replace(PersistSeparator.ToString(), "_SEP0_");
			key = key.Replace(ItemSep.ToString(), "_SEP1_");
			key = key.Replace(KeyValueSep.ToString(), "_SEP2_");

			if(!_LayoutData.TryGetValue(key, out value))
				return false;

			value = value.Replace("_SEP0_", PersistSeparator.ToString());
			value = value.Replace("_SEP1_", ItemSep.ToString());
			value = value.Replace("_SEP2_", KeyValueSep.ToString());
			return true;
		}

		/// <summary>
		/// Load data of key
		/// </summary>
		/// <param name="key">key to find data in</param>
		/// <param name="count">Number of ints to find</param>
		/// <param name="value">The data loaded</param>
		/// <returns>Returns true on success</returns>
		public bool Load(string key, int count, out int[] value)
		{
			value = null;
			//Sanity Check Input
			if(count <= 0)
				return false;

			if(!Load(key, out string ListString))
				return false;

			// "3|10|20|30" splits into 4 parts, matching count + 1; a different count is a
			// mismatch.
			var ListItemsPlus = ListString.Split('|');
			if(ListItemsPlus.Length != count + 1)
				return false;//Invalid number of items

			//Convert
			int[] ConvertedData;
			try
			{
				// Any non-numeric or out-of-range part makes int.Parse throw, which is reported as
				// a failed load.
				ConvertedData = Array.ConvertAll(ListItemsPlus, s => int.Parse(s));
			}
			catch(Exception)
			{
				return false;
			}
			//Sanity check
			if(ConvertedData[0] != count)
				return false;

			//finished
			value = ConvertedData.Skip(1).ToArray();
			return true;
		}

		/// <summary>
		/// Erase all internal values
		/// </summary>
		public void Clear()
		{
			_LayoutData.Clear();
		}

		/// <summary>
		/// Get the string that was last saved.
		/// </summary>
		/// <returns></returns>
		public string GetPersistString()
		{
			// Null rather than an empty string when nothing is stored; ToString maps this to
			// empty.
			if(_LayoutData.Count == 0)
				return null;

			// Values are already encoded, so ':' never appears and the caller may use
			// PersistSeparator to join several layouts.
			return string.Join(ItemSep.ToString(), _LayoutData.Select(x => x.Key + KeyValueSep + x.Value));
		}

		/// <summary>
		/// Get the string that was last saved.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return GetPersistString() ?? string.Empty;
		}
	}
}
