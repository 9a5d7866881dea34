using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace RenmeFen.DockClient.Core.Managers
{
    /// <summary>
    /// Holds the default bindings (game data), the global ones (data folder) and those of the
    /// current character (data folder, per host and player). Character bindings win over global
    /// ones, global over default.
    /// </summary>
    public class KeybindManager : DataManager
    {
        public enum KeybindLocations
        {
            Default,
            Global,
            Character,
        }

        private const string FileExtension = "keybinds";
        private static readonly KeybindLocations[] Priority = { KeybindLocations.Character, KeybindLocations.Global, KeybindLocations.Default };
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Bindings));
        private string _CharacterFileName;

        public KeybindManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler)
        {
            BindingStore[KeybindLocations.Default] = new Bindings();
            BindingStore[KeybindLocations.Global] = LoadBindings(UserData.BuildGlobalDataFileName(FileExtension));
            BindingStore[KeybindLocations.Character] = new Bindings();

            // Runs after the base clears the character bindings of a previous player.
            Handler.Player += (s, e) =>
            {
                if (e.tag == 0)
                    return;
                _CharacterFileName = UserData.BuildDataFileName(UserData.Scopes.Character, FileExtension, Connection.Host, e.PlayerName);
                BindingStore[KeybindLocations.Character] = LoadBindings(_CharacterFileName);
                KeybindsChanged?.Invoke(this, new KeybindsChangedEventArgs());
            };
        }

        public IDictionary<KeybindLocations, Bindings> BindingStore { get; } = new Dictionary<KeybindLocations, Bindings>();

        public event EventHandler<KeybindsChangedEventArgs> KeybindsChanged;

        private IEnumerable<ModifierMapping> ModifierMappings => Priority.SelectMany(x => BindingStore[x].ModifierMappings);

        protected override bool ClearDataOnConnectionDisconnect => true;
        protected override bool ClearDataOnNewPlayer => true;

        protected override void ClearData(bool disconnected)
        {
            _CharacterFileName = null;
            BindingStore[KeybindLocations.Character] = new Bindings();
            KeybindsChanged?.Invoke(this, new KeybindsChangedEventArgs());
        }

        public void LoadDefaultBindings(string fileName)
        {
            BindingStore[KeybindLocations.Default] = LoadBindings(fileName);
            KeybindsChanged?.Invoke(this, new KeybindsChangedEventArgs());
        }

        /// <summary>
        /// Writes the bindings of a global or character location to the data folder; false for the
        /// default location, without a character or on a write error.
        /// </summary>
        public bool SaveBindings(KeybindLocations location)
        {
            var fileName = location == KeybindLocations.Global ? UserData.BuildGlobalDataFileName(FileExtension)
                : location == KeybindLocations.Character ? _CharacterFileName : null;
            if (fileName == null)
                return false;

            try
            {
                using (var stream = File.Create(fileName))
                    Serializer.Serialize(stream, BindingStore[location]);
                return true;
            }
            catch (Exception ex)
            {
                GameInstance.Logger.Error("Failed to save keybinds {0}: {1}", fileName, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A missing file gives empty bindings.
        /// </summary>
        private static Bindings LoadBindings(string fileName)
        {
            if (fileName == null || !File.Exists(fileName))
                return new Bindings();

            try
            {
                using (var stream = File.OpenRead(fileName))
                    return (Bindings)Serializer.Deserialize(stream);
            }
            catch (Exception ex)
            {
                GameInstance.Logger.Error("Failed to load keybinds {0}: {1}", fileName, ex.Message);
                return new Bindings();
            }
        }

        /// <summary>
        /// The binding for the key with its modifiers; one with an empty command disables the
        /// bindings below it.
        /// </summary>
        public KeyBind GetKeyBinding(Keys keyData)
        {
            var mappings = ModifierMappings.ToList();
            return Priority.Select(x => KeybindLookup.GetKeybind(BindingStore[x].KeyBindings, mappings, keyData)).FirstOrDefault(x => x != null);
        }

        public ModifierBinding GetModifierBinding(Keys keyData, ModifierKeypressTypes keypressType)
        {
            var mappings = ModifierMappings.ToList();
            return Priority.Select(x => KeybindLookup.GetModifierBinding(BindingStore[x].ModifierBindings, mappings, keyData, keypressType)).FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// The first binding that runs exactly this command.
        /// </summary>
        public KeyBind LookupBinding(string command)
        {
            return Priority.SelectMany(x => BindingStore[x].KeyBindings).FirstOrDefault(x => x.Command == command);
        }
    }
}
