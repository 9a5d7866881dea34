using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeFen.DockClient.Core.Managers
{
    /// <summary>
    /// Sends user commands with ncom, runs the client's local commands instead of sending them and
    /// tracks which sent commands the server has not yet completed (comc).
    /// </summary>
    public class UserCommandManager : DataManager
    {
        private readonly Dictionary<string, (List<Action<string, string>> Handlers, string Description)> _LocalCommands =
            new Dictionary<string, (List<Action<string, string>>, string)>();
        private readonly HashSet<ushort> _PendingCommands = new HashSet<ushort>();

        public UserCommandManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            Handler.ComC += (s, e) =>
            {
                lock (_PendingCommands)
                    _PendingCommands.Remove(e.Packet);
            };
        }

        /// <summary>
        /// Raised for each command before it is sent; handlers may cancel it or change it.
        /// </summary>
        public event EventHandler<UserCommandEventArgs> OnUserCommand;

        public IEnumerable<string> LocalCommands => _LocalCommands.Keys.OrderBy(x => x);

        public IEnumerable<KeyValuePair<string, string>> LocalCommandDescriptions =>
            _LocalCommands.OrderBy(x => x.Key).Select(x => new KeyValuePair<string, string>(x.Key, x.Value.Description));

        protected override bool ClearDataOnConnectionDisconnect => true;
        protected override bool ClearDataOnNewPlayer => false;

        protected override void ClearData(bool disconnected)
        {
            lock (_PendingCommands)
                _PendingCommands.Clear();
        }

        /// <summary>
        /// The handler gets the command name and the text after it. A name can hold several
        /// handlers (every panel registers the same panel commands); each one is called, and the
        /// first registration's description is kept.
        /// </summary>
        public void RegisterLocalCommand(string name, Action<string, string> handler, string description)
        {
            if (!_LocalCommands.TryGetValue(name, out var local))
                _LocalCommands[name] = local = (new List<Action<string, string>>(), description);
            local.Handlers.Add(handler);
        }

        /// <summary>
        /// Removes the name with every handler registered under it.
        /// </summary>
        public void UnregisterLocalCommand(string name)
        {
            _LocalCommands.Remove(name);
        }

        /// <summary>
        /// True while the server has not completed the command with this ID (0 is never waited for).
        /// </summary>
        public bool WaitingForCommand(ushort commandID)
        {
            lock (_PendingCommands)
                return _PendingCommands.Contains(commandID);
        }

        public ushort SendUserCommand(string format, params object[] args)
        {
            return SendUserCommand(string.Format(format, args), 0);
        }

        /// <summary>
        /// Runs or sends each ';'-separated command; returns the ID of the last one sent, 0 if none
        /// was sent.
        /// </summary>
        public ushort SendUserCommand(string command, int repeat = 0)
        {
            ushort commandID = 0;
            foreach (var part in (command ?? string.Empty).Split(';'))
            {
                var text = part.Trim();
                if (text.Length == 0)
                    continue;

                var split = text.IndexOf(' ');
                var name = split < 0 ? text : text.Substring(0, split);
                var parameters = split < 0 ? string.Empty : text.Substring(split + 1).Trim();

                if (_LocalCommands.TryGetValue(name, out var local))
                {
                    foreach (var handler in local.Handlers)
                        handler(name, parameters);
                    continue;
                }

                var e = new UserCommandEventArgs(name, parameters, repeat);
                OnUserCommand?.Invoke(this, e);
                if (e.Cancel || Connection.ConnectionStatus != ConnectionStatuses.Connected)
                    continue;

                // Sent under the lock, so that a quick comc can't come before the ID is kept.
                lock (_PendingCommands)
                {
                    commandID = Builder.SendProtocolNewCommand(string.IsNullOrEmpty(e.Parameters) ? e.Command : e.Command + " " + e.Parameters, e.Repeat);
                    _PendingCommands.Add(commandID);
                }
            }
            return commandID;
        }

        public ushort SendUseSkill(string skill) => SendUserCommand("use_skill " + skill);
        public ushort SendReadySkill(string skill) => SendUserCommand("ready_skill " + skill);
        public ushort SendApplyUnapply(string item) => SendUserCommand("apply -u " + item);
        public ushort SendPickup(uint pickupMode) => SendUserCommand("pickup " + pickupMode);
    }
}
