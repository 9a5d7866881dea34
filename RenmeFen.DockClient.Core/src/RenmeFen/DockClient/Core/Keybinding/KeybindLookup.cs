/*
 * Converts between Windows Forms key data and the game's modifier flags through a list of
 * modifier-to-key mappings. It then uses those conversions to choose the binding that matches a
 * keypress.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Keybinding
{
	public static class KeybindLookup
	{
		public static Keys BuildModifiers(GameKeyModifiers modifiers, IEnumerable<ModifierMapping> mappings)
		{
			// Any means the binding ignores modifiers, so it contributes no modifier bits.
			if (modifiers == GameKeyModifiers.Any)
				return Keys.None;

			Keys data = Keys.None;
			// Each game flag uses the first mapping found for it, and an unmapped flag adds
			// nothing. Example: Fire|Run, with Fire→Shift and Run→Control, gives Shift|Control.
			if (modifiers.HasFlag(GameKeyModifiers.Fire))
				data |= mappings.FirstOrDefault(x => x.Modifier == ModifierKeys.Fire)?.Key ?? Keys.None;
			if (modifiers.HasFlag(GameKeyModifiers.Run))
				data |= mappings.FirstOrDefault(x => x.Modifier == ModifierKeys.Run)?.Key ?? Keys.None;
			if (modifiers.HasFlag(GameKeyModifiers.Alt))
				data |= mappings.FirstOrDefault(x => x.Modifier == ModifierKeys.Alt)?.Key ?? Keys.None;
			return data;
		}

		public static ModifierKeys GetModifiers(Keys keyData, IEnumerable<ModifierMapping> mappings)
		{
			int key = (int)(keyData & Keys.KeyCode);
			ModifierKeys result = ModifierKeys.None;

			// Only a press of the modifier key itself yields a result. Mappings store the modifier
			// bit (Keys.Shift), not the key code (Keys.ShiftKey), so each key code is checked
			// against its own bit.
			if (key == (int)Keys.ShiftKey)
				result |= mappings.FirstOrDefault(x => x.Key == Keys.Shift)?.Modifier ?? ModifierKeys.None;
			if (key == (int)Keys.ControlKey)
				result |= mappings.FirstOrDefault(x => x.Key == Keys.Control)?.Modifier ?? ModifierKeys.None;
			if (key == (int)Keys.Menu)
				result |= mappings.FirstOrDefault(x => x.Key == Keys.Alt)?.Modifier ?? ModifierKeys.None;

			return result;
		}

		public static ModifierBinding GetModifierBinding(
			IEnumerable<ModifierBinding> Bindings,
			IEnumerable<ModifierMapping> Mappings,
			Keys KeyData,
			ModifierKeypressTypes KeypressType)
		{
			ModifierKeys modifiers = GetModifiers(KeyData, Mappings);
			// A key that is not a mapped modifier key can never match a modifier binding.
			if (modifiers == ModifierKeys.None)
				return null;

			return Bindings.FirstOrDefault(x => x.Modifier == modifiers && x.KeypressType == KeypressType);
		}

		public static KeyBind GetKeybind(
			IEnumerable<KeyBind> Bindings,
			IEnumerable<ModifierMapping> Mappings,
			Keys KeyData)
		{
			Keys key = KeyData & Keys.KeyCode;

			List<KeyBind> foundBinds = Bindings.Where(x => x.KeyCode == key).ToList();

			if (foundBinds.Count == 0)
				return null;

			// A binding with Any matches whatever modifiers are held, and it wins over exact
			// matches.
			KeyBind any = foundBinds.FirstOrDefault(x => x.Modifier == GameKeyModifiers.Any);
			if (any != null)
				return any;

			// Otherwise the full key data must equal the key code plus the mapped modifiers. For
			// example, A bound with Run, where Run→Control, matches only Ctrl+A.
			return foundBinds.FirstOrDefault(x => (x.KeyCode | BuildModifiers(x.Modifier, Mappings)) == KeyData);
		}
	}
}
