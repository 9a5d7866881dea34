/*
 * Keeps a show/hide choice for each MsgTypes value, for settings pages to build on. The
 * constructor fills the map for every enum member with DefaultFilterType. Subclass constructors
 * then override single entries through SetFilterType, which raises no events. Public properties in
 * subclasses read through GetFilterType and write through UpdateFilterType, which notifies only on
 * a real change.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RenmeFen.ServerInterface.Definitions.NewClient;
using Common.Settings;

namespace RenmeFen.DockClient.GamePanels.MessagePanel
{
	public abstract class GameSettingsMessageFilterBase : SettingsPage
	{
		public enum FilterType
		{
			Hide,
			Show
		}

		private Dictionary<MsgTypes, FilterType> _MessageFilters;

		public override string SettingsDefaultGroupName => "Messages Panel";
		
		protected abstract FilterType DefaultFilterType { get; }
		
		/// <summary>
		/// DefaultFilterType is virtual and is called here, before the derived constructor runs.
		/// Overrides must therefore return a constant and must not read derived instance fields.
		/// </summary>
		public GameSettingsMessageFilterBase()
		{
			_MessageFilters = new Dictionary<MsgTypes, FilterType>();

			foreach (MsgTypes mt in System.Enum.GetValues(typeof(MsgTypes)))
			{
				_MessageFilters[mt] = DefaultFilterType;
			}
		}
		
		/// <summary>
		/// CallerMemberName fills SettingName with the calling property's name, such as
		/// "MessageTypeBook". If the value is unchanged the method returns early, and neither event
		/// fires.
		/// </summary>
		protected void UpdateFilterType(MsgTypes msgType, FilterType filterType, [CallerMemberName] string SettingName = "")
		{
			if (_MessageFilters[msgType] == filterType) return;

			FilterType oldFilterType = _MessageFilters[msgType];

			_MessageFilters[msgType] = filterType;

			OnPropertyChanged(SettingName);

			OnSettingChanged(SettingName, oldFilterType, filterType, false);
		}

		protected void SetFilterType(MsgTypes msgType, FilterType filterType)
		{
			_MessageFilters[msgType] = filterType;
		}
		
		public FilterType GetFilterType(MsgTypes msgType)
		{
			// Keys missing from the map fall back to Show.
			if (_MessageFilters.TryGetValue(msgType, out var filterType)) return filterType;

			return FilterType.Show;
		}
	}
}
