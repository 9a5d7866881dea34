/*
 * Builds the sorted, de-duplicated list of command strings offered for auto-completion. It starts
 * from the game command definitions in GameDataLoader.GameData.Commands, drops commands whose tags
 * match a disabled Include flag, and expands each "{id}" placeholder with every combination of
 * values stored for that parameter ID. Handlers on the skill, spell, server player and info
 * managers keep the per-ID values (skill, spell and player names) current. Changes to the store,
 * the flags or the base class's clear step trigger a full rebuild, which replaces
 * AutoCompleteCommands and then raises AutoCompleteCommandsChanged.
 */
using System.Collections.Generic;
using System.Linq;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.SkillManagement;
using RenmeFen.ServerInterface.Managers.SpellManagement;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System;
using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.DockClient.Core.Managers.ServerPlayerManagement;
using RenmeFen.ServerInterface.Managers.InfoManagement;
using RenmeFen.DockClient.Data;

namespace RenmeFen.DockClient.Core.Managers {
    public class AutoCompleteManager : DataManager {
        /// <summary>
        /// Tag filter switches read by RebuildAutoCompleteCommands: help and local commands start
        /// enabled, emotes and DM commands start disabled.
        /// </summary>
        private bool _IncludeHelpCommands = true;
        private bool _IncludeEmotes;
        private bool _IncludeLocalCommands = true;
        private bool _IncludeDMCommands;
        /// <summary>
        /// Every source is optional. A null manager leaves its handler unsubscribed, so commands
        /// that need its parameter ID are left out, and a null user command manager only drops the
        /// local aliases.
        /// </summary>
        private UserCommandManager _userCommandManager = null;
        private InfoManager _infoManager = null;
        private SkillManager _skillManager = null;
        private SpellManager _spellManager = null;
        private ServerPlayerManager _serverPlayerManager = null;

        /// <summary>
        /// A new sorted list is assigned here at the end of each rebuild. A reference taken earlier
        /// is cleared and refilled unsorted during the rebuild and then no longer updated, so read
        /// the property again after AutoCompleteCommandsChanged.
        /// </summary>
        public List<string> AutoCompleteCommands { get; private set; } = new List<string>();
        /// <summary>
        /// Maps a parameter ID such as "skill:name" to the values put in for "{skill:name}" in
        /// command strings. Values keep insertion order and are compared case-sensitively.
        /// </summary>
        private Dictionary<string, List<string>> GameCommandParameters { get; } = new Dictionary<string, List<string>>();

        /// <summary>
        /// These IDs must match GameParameter.ParameterID in the command definitions, because the
        /// rebuild looks values up and builds placeholders from that ID.
        /// </summary>
        private const string parameterSkillName = "skill:name";
        private const string parameterSpellName = "spell:name";
        private const string parameterPlayerName = "player:name";

        /// <summary>
        /// Raised at the end of every rebuild, even when the list contents did not change.
        /// </summary>
        public event EventHandler<EventArgs> AutoCompleteCommandsChanged;

        /// <summary>
        /// Subscribes to each non-null source and then builds once. The store is empty at that
        /// point, so only parameterless commands and local aliases appear until the sources report
        /// data.
        /// </summary>
        public AutoCompleteManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler, InfoManager infoManager, UserCommandManager userCommandManager, SkillManager skillManager, SpellManager spellManager, ServerPlayerManager serverPlayerManager)
            : base(Connection, Builder, Handler) {
            this._userCommandManager = userCommandManager;

            /* Find New Information Sources */
            if (infoManager != null) {
                this._infoManager = infoManager;
                this._infoManager.InfoAvailable += this._infoManager_InfoAvailable;
            }

            /* Setup The Skill Manager */
            if (skillManager != null) {
                this._skillManager = skillManager;
                this._skillManager.DataChanged += this.SkillManager_DataChanged;
            }

            /* Setup The Spell Manager */
            if (spellManager != null) {
                this._spellManager = spellManager;
                this._spellManager.DataChanged += this.SpellManager_DataChanged;
            }

            /* Setup The Server Player Manager */
            if (serverPlayerManager != null) {
                this._serverPlayerManager = serverPlayerManager;
                this._serverPlayerManager.DataChanged += this.ServerPlayerManager_DataChanged;
            }

            /* Build Initial Data */
            this.RebuildAutoCompleteCommands();
        }

        /// <summary>
        /// Each of the four flag setters rebuilds the whole list, even when the value is unchanged.
        /// </summary>
        public bool IncludeHelpCommands {
            get {
                return this._IncludeHelpCommands;
            }
            set {
                this._IncludeHelpCommands = value;
                this.RebuildAutoCompleteCommands();
            }
        }

        public bool IncludeEmotes {
            get {
                return this._IncludeEmotes;
            }
            set {
                this._IncludeEmotes = value;
                this.RebuildAutoCompleteCommands();
            }
        }

        public bool IncludeLocalCommands {
            get {
                return this._IncludeLocalCommands;
            }
            set {
                this._IncludeLocalCommands = value;
                this.RebuildAutoCompleteCommands();
            }
        }

        public bool IncludeDMCommands {
            get {
                return this._IncludeDMCommands;
            }
            set {
                this._IncludeDMCommands = value;
                this.RebuildAutoCompleteCommands();
            }
        }

        protected override bool ClearDataOnConnectionDisconnect => true;
        protected override bool ClearDataOnNewPlayer => true;

        /// <summary>
        /// Drops every stored value, including values added through the public Add methods, and
        /// leaves only parameterless commands and local aliases until the sources fill the store
        /// again.
        /// </summary>
        protected override void ClearData(bool disconnected) {
            /* Remove All Game Command Parameters */
            this.GameCommandParameters.Clear();

            /* Rebuild Available Commands */
            this.RebuildAutoCompleteCommands();
        }

        /// <summary>
        /// Only "skill_info" is handled. Skill names resolve through the info manager's Skills
        /// table, and the skill handler ignores skills missing from that table, so this handler
        /// replaces the whole lowercased skill name list once the table is available.
        /// </summary>
        private void _infoManager_InfoAvailable(object sender, InfoManager.InfoAvailableEventArgs e) {
            if (e.InfoType == "skill_info" && this._skillManager != null) {
                this.ClearGameCommandParameters(parameterSkillName);
                this.AddGameCommandParameters(parameterSkillName, this._skillManager.Where(x => this._infoManager.Skills.ContainsKey(x.SkillID)).Select(x => this._infoManager.Skills[x.SkillID].Name.ToLower()));
            }
        }

        /// <summary>
        /// Skill names are stored lowercased. The handler does nothing when the event has no data,
        /// the info table is absent or the skill ID has no info entry.
        /// </summary>
        private void SkillManager_DataChanged(object sender, DataUpdatedEventArgs<Skill> e) {
            if (e.Data == null) { return; }
            if (this._infoManager == null || this._infoManager.Skills == null) { return; }
            if (!this._infoManager.Skills.TryGetValue(e.Data.SkillID, out InfoManager.SkillInfo skillInfo)) { return; }

            switch (e.Modification) {
                case DataModificationTypes.Added:
                    this.AddGameCommandParameter(parameterSkillName, skillInfo.Name.ToLower());
                    break;
                case DataModificationTypes.Removed:
                    this.RemoveGameCommandParameter(parameterSkillName, skillInfo.Name.ToLower());
                    break;
                case DataModificationTypes.Updated:
                    // A changed SkillID can map the skill to a different name, so the full name
                    // list is rebuilt from the skill manager instead of patching one entry.
                    if (e.WasUpdated(nameof(Skill.SkillID))) {
                        this.ClearGameCommandParameters(parameterSkillName);
                        this.AddGameCommandParameters(parameterSkillName, this._skillManager.Where(x => this._infoManager.Skills.ContainsKey(x.SkillID)).Select(x => this._infoManager.Skills[x.SkillID].Name.ToLower()));
                    }
                    break;
                case DataModificationTypes.Cleared:
                    this.ClearGameCommandParameters(parameterSkillName);
                    break;
            }
        }

        /// <summary>
        /// Spell names are stored with their case as it is, unlike skill names. A name change leads
        /// to a full reload from the spell manager.
        /// </summary>
        private void SpellManager_DataChanged(object sender, DataUpdatedEventArgs<Spell> e) {
            switch (e.Modification) {
                case DataModificationTypes.Added:
                    this.AddGameCommandParameter(parameterSpellName, e.Data.Name);
                    break;
                case DataModificationTypes.Removed:
                    this.RemoveGameCommandParameter(parameterSpellName, e.Data.Name);
                    break;
                case DataModificationTypes.Updated:
                    if (e.WasUpdated(nameof(Spell.Name))) {
                        this.ClearGameCommandParameters(parameterSpellName);
                        this.AddGameCommandParameters(parameterSpellName, this._spellManager.Select(x => x.Name));
                    }
                    break;
                case DataModificationTypes.Cleared:
                    this.ClearGameCommandParameters(parameterSpellName);
                    break;
            }
        }

        /// <summary>
        /// Player names are stored as given. A PlayerName change reloads every name from the server
        /// player manager.
        /// </summary>
        private void ServerPlayerManager_DataChanged(object sender, DataUpdatedEventArgs<ServerPlayer> e) {
            switch (e.Modification) {
                case DataModificationTypes.Added:
                    this.AddGameCommandParameter(parameterPlayerName, e.Data.PlayerName);
                    break;
                case DataModificationTypes.Removed:
                    this.RemoveGameCommandParameter(parameterPlayerName, e.Data.PlayerName);
                    break;
                case DataModificationTypes.Updated:
                    if (e.WasUpdated(nameof(ServerPlayer.PlayerName))) {
                        this.ClearGameCommandParameters(parameterPlayerName);
                        this.AddGameCommandParameters(parameterPlayerName, this._serverPlayerManager.Select(x => x.PlayerName));
                    }
                    break;
                case DataModificationTypes.Cleared:
                    this.ClearGameCommandParameters(parameterPlayerName);
                    break;
            }
        }

        /* Add Parameter For Command Types */
        public void AddGameCommandParameter(string ParameterID, string Parameter) {
            // Returns without change for a null or empty ID or value. The list is created on first
            // use, and an exact duplicate is ignored without a rebuild, so "Fire" and "fire" are
            // both kept.
            if (String.IsNullOrEmpty(ParameterID) || String.IsNullOrEmpty(Parameter)) { return; }

            if (!this.GameCommandParameters.TryGetValue(ParameterID, out var parameters)) {
                parameters = new List<string>();
                this.GameCommandParameters[ParameterID] = parameters;
            }
            if (parameters.Contains(Parameter)) { return; } /* Already Exists */

            parameters.Add(Parameter);
            this.RebuildAutoCompleteCommands();
        }

        /* Add Parameters For A Command Type */
        public void AddGameCommandParameters(string ParameterID, IEnumerable<string> Parameters) {
            if (String.IsNullOrEmpty(ParameterID) || Parameters == null) { return; }

            // Nulls and empties are dropped and duplicates inside the batch removed, but stored
            // values are not checked. Adding {"fire","ice"} to a stored {"fire"} gives
            // {"fire","fire","ice"}, and the Distinct in the rebuild keeps the output unique.
            List<string> cleanList = Parameters.Where(x => !String.IsNullOrEmpty(x)).Distinct().ToList();
            if (cleanList.Count == 0) { return; }

            if (!this.GameCommandParameters.TryGetValue(ParameterID, out var parameters)) {
                parameters = new List<string>();
                this.GameCommandParameters[ParameterID] = parameters;
            }
            parameters.AddRange(cleanList);
            this.RebuildAutoCompleteCommands();
        }

        /* Remove Parameter For Command Types */
        public void RemoveGameCommandParameter(string ParameterID, string Parameter) {
            if (String.IsNullOrEmpty(ParameterID) || String.IsNullOrEmpty(Parameter)) { return; }

            if (!this.GameCommandParameters.TryGetValue(ParameterID, out var parameters)) { return; }
            // Only the first exact match is removed, and the rebuild is skipped when there is
            // none.
            int index = parameters.IndexOf(Parameter);
            if (index == -1) { return; } /* Doesn't Exist */

            parameters.RemoveAt(index);
            this.RebuildAutoCompleteCommands();
        }


        /* Remove Parameters For A Command Type */
        public void RemoveGameCommandParameters(string ParameterID, IEnumerable<string> Parameters) {
            if (String.IsNullOrEmpty(ParameterID) || Parameters == null) { return; }

            List<string> cleanList = Parameters.Where(x => !String.IsNullOrEmpty(x)).Distinct().ToList();
            if (cleanList.Count == 0) { return; }

            if (!this.GameCommandParameters.TryGetValue(ParameterID, out var parameters)) { return; }
            foreach (var parameter in cleanList) {
                // List.Remove takes out the first occurrence of each value, and the rebuild runs
                // even when nothing matched.
                parameters.Remove(parameter);
            }
            this.RebuildAutoCompleteCommands();
        }

        /* Clear All Game Command Parameters For A Command */
        public void ClearGameCommandParameters(string ParameterID) {
            // Removing an absent ID is a no-op for Dictionary.Remove, but a null ID throws
            // ArgumentNullException. The rebuild always runs.
            this.GameCommandParameters.Remove(ParameterID);
            this.RebuildAutoCompleteCommands();
        }

        /* Generate Game Commands With Filled-In Parameters */
        public void RebuildAutoCompleteCommands() {
            this.AutoCompleteCommands.Clear();
            // Tags missing from this map never filter. A command is excluded when any of its tags
            // maps to false, so tags "help, dm" with DM off drop the command even though help is
            // on.
            var tagFilters = new Dictionary<string, bool> {
                {"dm", this.IncludeDMCommands},
                {"help", this.IncludeHelpCommands},
                {"local", this.IncludeLocalCommands},
                {"emote", this.IncludeEmotes}
            };

            /* Loop Through Game Commands */
            foreach (GameCommand gameCommand in GameDataLoader.GameData.Commands.Where(cmd => {
                // Tags split on spaces, commas and semicolons and are trimmed and lowercased, so
                // "Help;Local" gives "help" and "local". Null tags means no filtering.
                foreach (var t in (cmd.Tags ?? string.Empty).Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(t => t.Trim().ToLowerInvariant())) {
                    if (tagFilters.TryGetValue(t, out var enabled) && !enabled) {
                        return false;
                    }
                }
                return true;
            })) {
                /* Plain Command String (No Parameters) */
                if (gameCommand.CommandParameters.Count == 0) {
                    this.AutoCompleteCommands.Add(gameCommand.CommandString);
                    continue;
                }

                bool canGenerate = true;
                /* We have parameters, look to see if we can get any */
                List<List<string>> paramLists = new List<List<string>>();
                foreach (GameCommand.GameParameter parameter in gameCommand.CommandParameters) {
					// If any parameter has no stored values, the whole command is skipped rather
					// than emitted with its placeholder.
					if (!this.GameCommandParameters.TryGetValue(parameter.ParameterID, out List<string> paramValues) || paramValues == null || paramValues.Count == 0) {
                        canGenerate = false;
                        break;
                    }

                    /* We can build a list of these to pass to the next function */
                    paramLists.Add(paramValues);
                }

                if (canGenerate) {
                    // Output count is the product of the list sizes: 3 skill names and 4 player
                    // names give 12 strings for a command using both.
                    var comboList = GetAllPossibleCombos(paramLists);
                    /* Rebuild Command String With All Possible Commands */
                    foreach (List<string> combo in comboList) {
                        string resultString = gameCommand.CommandString;
                        for (int i = 0; i < gameCommand.CommandParameters.Count; i++) {
                            // combo[i] lines up with CommandParameters[i] because paramLists was
                            // filled in that order. Replace swaps every occurrence of the
                            // placeholder.
                            var paramFormattingString = $"{{{gameCommand.CommandParameters[i].ParameterID}}}";
                            resultString = resultString.Replace(paramFormattingString, combo[i]);
                        }

                        this.AutoCompleteCommands.Add(resultString);
                    }
                }
            }

            /* Add Local Command Aliases */
            if (this.IncludeLocalCommands && this._userCommandManager != null) {
                // Local aliases skip the tag filter and are added only when IncludeLocalCommands
                // is set.
                this.AutoCompleteCommands.AddRange(this._userCommandManager.LocalCommands);
            }
            /* Sort, sort, sort */
            this.AutoCompleteCommands = this.AutoCompleteCommands.Distinct().OrderBy(x => x).ToList();

            /* Trigger Event */
            AutoCompleteCommandsChanged?.Invoke(this, EventArgs.Empty);
        }


        /* Generates Every Single Possible Combination From A Series Of Object Lists
         * { { 2, 3, 4, 5 }, { 6, 7 }, { 8, 9, 0 } }
         * Returns: 
         *   { { 2, 6, 8 },    { 2, 6, 9 },    { 2, 6, 0 },    { 2, 7, 8 },    { 2, 7, 9 },    { 2, 7, 0 },
         *     { 3, 6, 8 },    { 3, 6, 9 },    { 3, 6, 0 },    { 3, 7, 8 },    { 3, 7, 9 },    { 3, 7, 0 },
         *     { 4, 6, 8 },    { 4, 6, 9 },    { 4, 6, 0 },    { 4, 7, 8 },    { 4, 7, 9 },    { 4, 7, 0 },
         *     { 5, 6, 8 },    { 5, 6, 9 },    { 5, 6, 0 },    { 5, 7, 8 },    { 5, 7, 9 },    { 5, 7, 0 } }
         */
        public static List<List<string>> GetAllPossibleCombos(List<List<string>> objects) {
            // Begins with one empty combo and extends every partial combo by each value of the
            // next list, so the first list varies slowest. An empty inner list makes the result
            // empty, and a null value is skipped, which gives a shorter combo.
            IEnumerable<List<string>> result = new List<List<string>> { new List<string>() };
            foreach (List<string> inner in objects) {
                // Each step is materialised with ToList, so the nested selection is not re-run
                // every time the result is enumerated later.
                result = result.SelectMany(r => inner.Select(x => {
                    List<string> next = new List<string>();
                    next.AddRange(r);
                    if (x != null) {
                        next.Add(x);
                    }
                    return next;
                }).ToList()).ToList();
            }

            // Empty combos arise only from empty input or all-null picks. Empty input therefore
            // returns an empty list instead of one empty combo.
            return result.Where(c => c.Count > 0).ToList();
        }
    }
}
