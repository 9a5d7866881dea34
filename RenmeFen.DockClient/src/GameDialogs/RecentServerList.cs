using System.Collections.Generic;

using Common.Utility;

using RenmeFen.DockClient.Core;

namespace RenmeFen.DockClient.GameDialogs
{
	/// <summary>
	/// A list of recently viewed servers.
	/// </summary>
    /// <remarks>
    /// A list instead of a fixed set of number of most recent, in case we want to shrink the list later we don't have to shrink the file.
    /// </remarks>
    public class RecentServerList
    {
        
        //This is the maximum that we'll keep in a list, we might shrink the list later, but this is to prevent ever growing file size
        private const int MaxRecents = 100;

        public List<RecentServerInfo> Servers { get; } = new List<RecentServerInfo>();

		/// <summary>
		/// Loads the list of recent servers.
		/// </summary>
		/// <returns>The recents.</returns>
        public static RecentServerList LoadRecents()
        {
			RecentServerList recentServerList = null;
            string filename = UserData.BuildGlobalDataFileName("serverlist");
            try
            {
				// A missing, unreadable or malformed file gives an empty list rather than an
				// error.
				if (System.IO.File.Exists(filename))
				{
                    recentServerList = XmlHelper.XmlToObject<RecentServerList>(filename);
                }
            }
			catch { }
			
            // A null result from the XML helper also falls back to an empty list.
            if (recentServerList == null)
            {
                recentServerList = new RecentServerList();
            }

            return recentServerList;
        }
        
        /// <summary>
        /// Saves the recent servers list.
        /// </summary>
        public void SaveRecents()
        {
			// Newest entries sit at index 0, so trimming from MaxRecents onward drops the oldest.
			// With 105 entries, RemoveRange(100, 5) keeps the first 100.
			if (this.Servers.Count > MaxRecents)
			{
                this.Servers.RemoveRange(MaxRecents, this.Servers.Count - MaxRecents);
			}

            string filename = UserData.BuildGlobalDataFileName("serverlist");
            // Save failures are swallowed, so the in-memory list can differ from the file.
            try
            {
                XmlHelper.ObjectToXml(this, filename);
            }
			catch { }
        }
		
		/// <summary>
		/// Moves an existing recentServer to the top of the list.
		/// </summary>
		/// <param name="recentServer">Recent server.</param>
		public void MoveRecentToTop(RecentServerInfo recentServer)
		{
            // With zero or one entries the order cannot change, but the list is still saved.
            if (this.Servers.Count > 1)
            {
                this.Servers.Remove(recentServer);
                this.Servers.Insert(0, recentServer);
            }
			this.SaveRecents();
		}
		
		/// <summary>
		/// Adds the recent to the top of the list.
		/// </summary>
		/// <param name="recentServer">Recent server.</param>
		public void AddRecent(RecentServerInfo recentServer)
		{
            // New servers always go to the top, ahead of older entries.
            if (this.Servers.Count > 0)
            {
                this.Servers.Insert(0, recentServer);
            }
            else
            {
                this.Servers.Add(recentServer);
            }
			this.SaveRecents();
		}

		
		/// <summary>
		/// Removes the recent.
		/// </summary>
		/// <param name="recentServer">Recent server.</param>
		public void RemoveRecent(RecentServerInfo recentServer)
		{
            // Nothing changes for an unknown server, but the list is still saved.
            if (this.Servers.Contains(recentServer))
            {
                this.Servers.Remove(recentServer);
            }
			this.SaveRecents();
		}
    }
}
