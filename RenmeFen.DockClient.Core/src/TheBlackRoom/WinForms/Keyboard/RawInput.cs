namespace TheBlackRoom.WinForms.Keyboard
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Registers a window for raw keyboard input and turns the WM_INPUT messages its WndProc
    /// hands to HandleWndProc into RawInputKeyboard events. Where user32 has no raw input
    /// (Mono on Linux) registering does nothing and no event is raised.
    /// </summary>
    public class RawInput
    {
        const int WM_INPUT = 0x00FF;
        const int WM_KEYUP = 0x0101;
        const int WM_SYSKEYUP = 0x0105;
        const uint RID_INPUT = 0x10000003;
        const uint RIM_TYPEKEYBOARD = 1;
        const uint RIDEV_INPUTSINK = 0x00000100;
        const ushort RI_KEY_BREAK = 1;

        [StructLayout(LayoutKind.Sequential)]
        struct RAWINPUTDEVICE
        {
            public ushort UsagePage;
            public ushort Usage;
            public uint Flags;
            public IntPtr Target;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct RAWINPUTHEADER
        {
            public uint Type;
            public uint Size;
            public IntPtr Device;
            public IntPtr WParam;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct RAWKEYBOARD
        {
            public ushort MakeCode;
            public ushort Flags;
            public ushort Reserved;
            public ushort VKey;
            public uint Message;
            public uint ExtraInformation;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] devices, uint count, uint size);

        [DllImport("user32.dll")]
        static extern uint GetRawInputData(IntPtr rawInput, uint command, IntPtr data, ref uint size, uint headerSize);

        public event EventHandler<RawInputKeyboardEventArgs> RawInputKeyboard;

        /// <summary>
        /// Registers the owner's window for keyboard raw input; with foregroundOnly false input
        /// also arrives while another application has the focus.
        /// </summary>
        public RawInput(Control owner, bool foregroundOnly)
        {
            var device = new RAWINPUTDEVICE
            {
                UsagePage = 0x01,   // generic desktop
                Usage = 0x06,       // keyboard
                Flags = foregroundOnly ? 0 : RIDEV_INPUTSINK,
                Target = owner.Handle,
            };

            try
            {
                RegisterRawInputDevices(new[] { device }, 1, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE)));
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        /// <summary>
        /// Call from the owner's WndProc with every message; WM_INPUT keyboard data raises
        /// RawInputKeyboard.
        /// </summary>
        public void HandleWndProc(Message m)
        {
            if (m.Msg != WM_INPUT)
                return;

            uint headerSize = (uint)Marshal.SizeOf(typeof(RAWINPUTHEADER));
            uint size = 0;
            GetRawInputData(m.LParam, RID_INPUT, IntPtr.Zero, ref size, headerSize);
            if (size < headerSize + Marshal.SizeOf(typeof(RAWKEYBOARD)))
                return;

            IntPtr buffer = Marshal.AllocHGlobal((int)size);
            try
            {
                if (GetRawInputData(m.LParam, RID_INPUT, buffer, ref size, headerSize) != size)
                    return;

                var header = (RAWINPUTHEADER)Marshal.PtrToStructure(buffer, typeof(RAWINPUTHEADER));
                if (header.Type != RIM_TYPEKEYBOARD)
                    return;

                var keyboard = (RAWKEYBOARD)Marshal.PtrToStructure(buffer + (int)headerSize, typeof(RAWKEYBOARD));
                bool up = keyboard.Message == WM_KEYUP || keyboard.Message == WM_SYSKEYUP;
                RawInputKeyboard?.Invoke(this, new RawInputKeyboardEventArgs((Keys)keyboard.VKey, keyboard.MakeCode,
                    up ? RawInputKeyStates.Up : RawInputKeyStates.Down, (keyboard.Flags & RI_KEY_BREAK) != 0));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
