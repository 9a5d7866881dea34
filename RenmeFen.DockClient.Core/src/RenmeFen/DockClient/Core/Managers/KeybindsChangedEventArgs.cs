/*
 * Event data that carries the one KeyBind a keybinding change refers to.
 */
using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.DockClient.Data;
using System;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Managers {
    public class KeybindsChangedEventArgs : EventArgs {
        public KeyBind KeyBind { get; set; }
    }
}
