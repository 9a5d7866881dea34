/*
 * A server player entry whose every setter passes its backing field, new value and property name
 * to DataObject.SetProperty. Update events then carry that name, which handlers test with
 * WasUpdated. AutoCompleteManager reloads its player name list when PlayerName is reported.
 */
using RenmeFen.ServerInterface.Managers;
using System;

namespace RenmeFen.DockClient.Core.Managers.ServerPlayerManagement {
    public class ServerPlayer : DataObject {
        /// <summary>
        /// Strings start empty rather than null. Active starts true and the other flags start
        /// false.
        /// </summary>
        private string _PlayerName = "";
        private bool _Active = true;
        private string _PartyName = "";
        /// <summary>
        /// With no initializer, Action starts at the enum's default value.
        /// </summary>
        private ServerPlayerActions _Action;
        private string _ActionDetails = "";
        private bool _AFK = false;
        private bool _DungeonMaster = false;
        private bool _Bot = false;
        private bool _Hostile = false;
        /// <summary>
        /// Taken from local time when the object is constructed. It changes only when LastUpdate is
        /// set.
        /// </summary>
        private DateTime _LastUpdate = DateTime.Now;

        public string PlayerName {
            get {
                return this._PlayerName;
            }
            set {
                // nameof keeps the reported name equal to the property name, which
                // AutoCompleteManager matches with nameof(ServerPlayer.PlayerName).
                this.SetProperty(ref this._PlayerName, value, nameof(this.PlayerName));
            }
        }
        
        public bool Active {
            get {
                return this._Active;
            }
            set {
                this.SetProperty(ref this._Active, value, nameof(this.Active));
            }
        }
        
        public string PartyName {
            get {
                return this._PartyName;
            }
            set {
                this.SetProperty(ref this._PartyName, value, nameof(this.PartyName));
            }
        }

        public ServerPlayerActions Action {
            get {
                return this._Action;
            }
            set {
                this.SetProperty(ref this._Action, value, nameof(this.Action));
            }
        }

        public string ActionDetails {
            get {
                return this._ActionDetails;
            }
            set {
                this.SetProperty(ref this._ActionDetails, value, nameof(this.ActionDetails));
            }
        }
        
        public bool AFK {
            get {
                return this._AFK;
            }
            set {
                this.SetProperty(ref this._AFK, value, nameof(this.AFK));
            }
        }

        public bool DungeonMaster {
            get {
                return this._DungeonMaster;
            }
            set {
                this.SetProperty(ref this._DungeonMaster, value, nameof(this.DungeonMaster));
            }
        }

        public bool Bot {
            get {
                return this._Bot;
            }
            set {
                this.SetProperty(ref this._Bot, value, nameof(this.Bot));
            }
        }

        public bool Hostile {
            get {
                return this._Hostile;
            }
            set {
                this.SetProperty(ref this._Hostile, value, nameof(this.Hostile));
            }
        }

        public DateTime LastUpdate {
            get {
                return this._LastUpdate;
            }
            set {
                this.SetProperty(ref this._LastUpdate, value, nameof(this.LastUpdate));
            }
        }

        /// <summary>
        /// Name and action are separated by one space, so with default values the text begins with
        /// a space because PlayerName starts empty.
        /// </summary>
        public override string ToString() {
            return String.Format("{0} {1}", this.PlayerName, this.Action);
        }
    }
}
