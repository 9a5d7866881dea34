using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.WinForms.ActionMenuHelper
{
	/// <summary>
	/// Actions on the selected item of a control: a context menu with one entry per action, and the
	/// action's shortcut (key or mouse gesture, see ActionShortcuts) run on the control.
	/// </summary>
	public abstract class ActionMenuHelperBase<TControl, TItem> where TControl : Control
	{
		/// <summary>
		/// Layout of an ActionShortcuts value: the mouse part is in the low 9 bits, the modifiers
		/// are in 0x7000, and the key code is in bits 16 to 23.
		/// </summary>
		private const int MouseMask = 0x01FF;
		private const int ModifierMask = 0x7000;
		private const int KeyMask = 0xFF << 16;

		private readonly List<KeyValuePair<ActionShortcuts, Action<TItem>>> _shortcuts = new List<KeyValuePair<ActionShortcuts, Action<TItem>>>();

		protected ActionMenuHelperBase(TControl control)
		{
			Control = control;
			control.ContextMenuStrip = ActionMenu;
			// The menu does not open when it has no entries or when nothing is selected.
			ActionMenu.Opening += (s, e) => e.Cancel = ActionMenu.Items.Count == 0 || !IsItemSelected;
			control.KeyDown += Control_KeyDown;
			// Clicks are tested only against the mouse part, so a key-only shortcut never fires on
			// a click.
			control.MouseClick += (s, e) => RunShortcut(MouseGesture(e.Button, false), MouseMask);
			control.MouseDoubleClick += (s, e) => RunShortcut(MouseGesture(e.Button, true), MouseMask);
		}

		protected TControl Control { get; }

		public ContextMenuStrip ActionMenu { get; } = new ContextMenuStrip();

		protected abstract bool IsItemSelected { get; }

		protected abstract TItem SelectedItem { get; }

		public void AddAction(string text, Image image, Action<TItem> action, ActionShortcuts shortcut = ActionShortcuts.None)
		{
			// Menu entries and shortcuts both go through Run, so neither acts when nothing is
			// selected.
			ActionMenu.Items.Add(new ToolStripMenuItem(text, image, (s, e) => Run(action))
			{
				ShortcutKeyDisplayString = ShortcutText((int)shortcut),
			});

			if (shortcut != ActionShortcuts.None)
				_shortcuts.Add(new KeyValuePair<ActionShortcuts, Action<TItem>>(shortcut, action));
		}

		public void AddSeparator()
		{
			ActionMenu.Items.Add(new ToolStripSeparator());
		}

		private void Run(Action<TItem> action)
		{
			if (IsItemSelected)
				action(SelectedItem);
		}

		private void Control_KeyDown(object sender, KeyEventArgs e)
		{
			// The key code is moved to bits 16 and up to match the ActionShortcuts layout. A
			// matched key is suppressed so the control does not also act on it.
			if (RunShortcut(((int)e.KeyCode << 16) | Modifiers(e.Modifiers), KeyMask))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Runs the first action whose shortcut part (mask) and modifiers equal the gesture's.
		/// </summary>
		private bool RunShortcut(int gesture, int mask)
		{
			foreach (var shortcut in _shortcuts)
			{
				int value = (int)shortcut.Key;
				// The nonzero test keeps a shortcut with no bits in this part from matching an
				// empty gesture. Modifiers must match exactly, so Ctrl+Enter does not fire on a
				// plain Enter.
				if ((value & mask) != 0 && (value & mask) == (gesture & mask) &&
					(value & ModifierMask) == (gesture & ModifierMask))
				{
					Run(shortcut.Value);
					// The first added shortcut wins. The result is true even when nothing is
					// selected and Run does nothing, so the key is still consumed.
					return true;
				}
			}

			return false;
		}

		private static int MouseGesture(MouseButtons button, bool doubleClick)
		{
			int value = button == MouseButtons.Left ? 1 : button == MouseButtons.Right ? 2 : button == MouseButtons.Middle ? 4 : 0;
			// Mouse event args carry no modifiers, so the current keyboard state is read.
			return value | (doubleClick ? (int)ActionShortcuts.FlagMouseDoubleClick : 0) | Modifiers(System.Windows.Forms.Control.ModifierKeys);
		}

		private static int Modifiers(Keys keys)
		{
			return ((keys & Keys.Shift) != 0 ? (int)ActionShortcuts.FlagShiftKey : 0) |
				((keys & Keys.Control) != 0 ? (int)ActionShortcuts.FlagControlKey : 0) |
				((keys & Keys.Alt) != 0 ? (int)ActionShortcuts.FlagAltKey : 0);
		}

		/// <summary>
		/// E.g. "Ctrl+Enter", "Double Left-Click", "F2, Double Left-Click".
		/// </summary>
		private static string ShortcutText(int value)
		{
			string modifiers = ((value & (int)ActionShortcuts.FlagControlKey) != 0 ? "Ctrl+" : "") +
				((value & (int)ActionShortcuts.FlagShiftKey) != 0 ? "Shift+" : "") +
				((value & (int)ActionShortcuts.FlagAltKey) != 0 ? "Alt+" : "");
			var parts = new List<string>();

			if ((value & KeyMask) != 0)
				parts.Add(modifiers + (Keys)((value & KeyMask) >> 16));
			// Bits 1, 2 and 4 are the buttons. If more than one is set, only the first of Left,
			// Right, Middle is named.
			if ((value & 7) != 0)
				parts.Add(modifiers + ((value & (int)ActionShortcuts.FlagMouseDoubleClick) != 0 ? "Double " : "") +
					((value & 1) != 0 ? "Left" : (value & 2) != 0 ? "Right" : "Middle") + "-Click");

			return string.Join(", ", parts);
		}
	}
}
