using System;

namespace RenmeFen.DockClient.Core
{
	public class LoginEventArgs : EventArgs
	{
		/// <summary>
		/// 0 or none if not available
		/// </summary>
		public int LoginMethod { get; set; }
	}
}
