/*
 * Holds the key-binding configuration as three lists, each left out of serialized output when null
 * or empty.
 */
using System.Collections.Generic;
using RenmeFen.DockClient.Core.Keybinding;

namespace RenmeFen.DockClient.Core.Managers {
    public class Bindings {
        /// <summary>
        /// XmlSerializer and Json.NET check the ShouldSerialize&lt;Property&gt; pattern. A null
        /// list gives null?.Count &gt; 0, which is false, so null and empty lists are skipped
        /// alike.
        /// </summary>
        public bool ShouldSerializeModifierMappings() {
            return this.ModifierMappings?.Count > 0;
        }

        public bool ShouldSerializeModifierBindings() {
            return this.ModifierBindings?.Count > 0;
        }

        public bool ShouldSerializeKeyBindings() {
            return this.KeyBindings?.Count > 0;
        }

        public List<ModifierMapping> ModifierMappings { get; set; } = new List<ModifierMapping>();
        
        public List<ModifierBinding> ModifierBindings { get; set; } = new List<ModifierBinding>();
        public List<KeyBind> KeyBindings { get; set; } = new List<KeyBind>();
    }
}
