/*
 * Event data naming an instance and whether it is being added or removed. Both values are fixed by
 * the constructor.
 */
using System;

namespace RenmeFen.DockClient.Core {
    public class InstanceChangedEventArgs<T> : EventArgs {
        public T Instance { get; private set; }
        public ChangeTypes Type { get; private set; }

        public InstanceChangedEventArgs(T Instance, ChangeTypes Type) {
            this.Instance = Instance;
            this.Type = Type;
        }
    }
}
