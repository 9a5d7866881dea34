namespace TheBlackRoom.WinForms.Keyboard
{
    using System;
    using System.Windows.Forms;

    public enum RawInputKeyStates
    {
        Up,
        Down,
    }

    /// <summary>
    /// One keyboard event as raw input reports it (RAWKEYBOARD).
    /// </summary>
    public class RawInputKeyboardEventArgs : EventArgs
    {
        public RawInputKeyboardEventArgs(Keys key, int scanCode, RawInputKeyStates keyState, bool flagsKeyBreak)
        {
            Key = key;
            ScanCode = scanCode;
            KeyState = keyState;
            FlagsKeyBreak = flagsKeyBreak;
        }

        /// <summary>
        /// The virtual key code.
        /// </summary>
        public Keys Key { get; }

        /// <summary>
        /// The hardware scan code (make code), e.g. 0x2A for Left Shift.
        /// </summary>
        public int ScanCode { get; }

        /// <summary>
        /// Up or Down, read from the window message the key stands for.
        /// </summary>
        public RawInputKeyStates KeyState { get; }

        /// <summary>
        /// The RI_KEY_BREAK flag: set when the key went up.
        /// </summary>
        public bool FlagsKeyBreak { get; }
    }
}
