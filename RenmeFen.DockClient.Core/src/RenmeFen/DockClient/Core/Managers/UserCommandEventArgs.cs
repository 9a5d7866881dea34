/*
 * Carries one user command (name, parameters, repeat count) to handlers that may cancel it through
 * the inherited Cancel flag or change any part. Each setter also raises an Updated flag, so after
 * the handlers run the caller can tell which parts were changed.
 */
using System.ComponentModel;

namespace RenmeFen.DockClient.Core.Managers
{
    public class UserCommandEventArgs : CancelEventArgs
    {
        private int _Repeat;
        private string _Command = string.Empty;
        private string _Parameters = string.Empty;

        public UserCommandEventArgs(string command, string parameters, int repeat)
        {
            Command = command;
            Parameters = parameters;
            Repeat = repeat;
            // The setters above raised all three flags; they are cleared, so only a handler's
            // change raises one.
            UpdatedCommand = false;
            UpdatedParameters = false;
            UpdatedRepeat = false;
        }

        public string Command { get { return _Command; } set { _Command = value; UpdatedCommand = true; } }

        public string Parameters { get { return _Parameters; } set { _Parameters = value; UpdatedParameters = true; } }

        public int Repeat { get { return _Repeat; } set { _Repeat = value; UpdatedRepeat = true; } }

        /// <summary>
        /// Only the setters above turn these on, and a flag stays true even if a handler writes
        /// back the same value.
        /// </summary>
        public bool UpdatedCommand { get; private set; }
        public bool UpdatedParameters { get; private set; }
        public bool UpdatedRepeat { get; private set; }

    }
}
