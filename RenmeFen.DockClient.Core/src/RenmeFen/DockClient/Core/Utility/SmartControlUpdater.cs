using System;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Utility
{
	/// <summary>
	/// Implements a simple state-based update system for Windows Forms controls.
	/// <para>When a control visibility/layout changes, it causes flickering due to constant redraw operations.
	/// This class aims to help reduce that flickering.</para>
	/// <para>It does not help with any other kind of flickering.</para>
	/// </summary>
	public class SmartControlUpdater<T> where T : Control
	{
		/// <summary>
		/// None, then WaitingForUpdate after BeginUpdate, then Updating after the first
		/// NotifyUpdate, and back to None on EndUpdate.
		/// </summary>
		public enum UpdateStates { None, WaitingForUpdate, Updating }
		private T _control;
		private Action<T> _beginUpdate;
		private Action<T> _endUpdate;
		private Func<T, bool> _canUpdate;

		/// <summary>
		/// Constructs a new smart control updater.
		/// </summary>
		/// <param name="control">The control to manage updates for</param>
		/// <param name="beginUpdate">Function to call when the control is attempting to update. This function takes the control as a parameter.</param>
		/// <param name="endUpdate">Function to call when the control update is finished. This function takes the control as a parameter.</param>
		public SmartControlUpdater(T control, Action<T> beginUpdate, Action<T> endUpdate)
		{
			_control = control;
			_beginUpdate = beginUpdate;
			_endUpdate = endUpdate;
		}

		/// <summary>
		/// Constructs a new smart control updater.
		/// </summary>
		/// <param name="control">The control to manage updates for</param>
		/// <param name="beginUpdate">Function to call when the control is attempting to update. This function takes the control as a parameter.</param>
		/// <param name="endUpdate">Function to call when the control update is finished. This function takes the control as a parameter.</param>
		/// <param name="canUpdate">Function that defines whether the control actually needs an update by returning true. This function takes the control as a parameter.</param>
		public SmartControlUpdater(T control, Action<T> beginUpdate, Action<T> endUpdate, Func<T, bool> canUpdate)
			: this(control, beginUpdate, endUpdate)
		{
			// Without canUpdate, BeginUpdate always arms the update.
			_canUpdate = canUpdate;
		}

		/// <summary>
		/// Gets the installed control update state.
		/// </summary>
		public UpdateStates State { get; private set; }

		/// <summary>
		/// Determines whether the control is currently updating.
		/// </summary>
		/// <returns></returns>
		public bool Updating => State == UpdateStates.Updating;

		/// <summary>
		/// Begins the control update process with the assumption that enough information to update the control is available.
		/// </summary>
		public void BeginUpdate()
		{
			//We can always expect EndUpdate is OK
			EndUpdate();

			// Only an explicit false skips the update; no delegate is treated as allowed.
			if (_canUpdate?.Invoke(_control) == false)
				return;

			State = UpdateStates.WaitingForUpdate;
		}

		/// <summary>
		/// If this is the first time NotifyUpdate() is called after BeginUpdate():
		/// <para>Allows the control to execute an expensive update routine, then unlock the control by calling EndUpdate() when the routine is complete.</para>
		/// <para>Returns true if the control is thawed and can be updated.</para>
		/// If this is not the first time NotifyUpdate() is called after BeginUpdate():
		/// <para>Determines whether an expensive update routine should no-op in anticipation of calling EndUpdate() when it is ready to continue updating given the new state.</para>
		/// </summary>
		/// <returns>Whether the update should continue if setup this is the first time calling NotifyUpdate() since BeginUpdate()</returns>
		public bool NotifyUpdate()
		{
			if (State == UpdateStates.WaitingForUpdate)
			{
				// _beginUpdate runs only on the first notify after BeginUpdate; later calls just
				// report Updating.
				State = UpdateStates.Updating;
				_beginUpdate(_control);
			}

			return Updating;
		}

		/// <summary>
		/// Ends the control update process and allows the control to render again.
		/// </summary>
		public void EndUpdate()
		{
			// _endUpdate is called only if _beginUpdate ran, so arming without notifying ends
			// quietly.
			if (State == UpdateStates.Updating)
				_endUpdate(_control);

			//Reset state
			State = UpdateStates.None;
		}
	}
}
