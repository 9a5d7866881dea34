namespace TheBlackRoom.WinForms.Keyboard
{
    using System;
    using System.Windows.Forms;

    public static class KeyboardUtility
    {
        /// <summary>
        /// The keystroke flags in bits 24-31 of a key message's lParam, shifted down.
        /// </summary>
        [Flags]
        public enum KeystrokeFlags
        {
            ExtendedKey = 0x01,
        }

        /// <summary>
        /// Reads a WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN or WM_SYSKEYUP message: the key (its
        /// virtual key code with the given modifiers added), repeat count, keystroke flags and
        /// scan code. Returns false for any other message.
        /// </summary>
        public static bool ParseKeyboardMessage(Message msg, Keys modifiers, out Keys keyData, out int repeatCount, out KeystrokeFlags flags, out int scanCode)
        {
            keyData = Keys.None;
            repeatCount = scanCode = 0;
            flags = 0;

            if (msg.Msg != 0x100 && msg.Msg != 0x101 && msg.Msg != 0x104 && msg.Msg != 0x105)
                return false;

            long lParam = msg.LParam.ToInt64();
            keyData = (Keys)(msg.WParam.ToInt64() & 0xFFFF) | modifiers;
            repeatCount = (int)(lParam & 0xFFFF);
            scanCode = (int)((lParam >> 16) & 0xFF);
            flags = (KeystrokeFlags)((lParam >> 24) & 0xFF);
            return true;
        }
    }
}
