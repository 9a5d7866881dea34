namespace RenmeFen.DockClient.Core.Managers.ServerPlayerManagement {
    /// <summary>
    /// The last thing a server message reported a player doing.
    /// </summary>
    public enum ServerPlayerActions {
        None,
        LoggedIn,
        LoggedOut,
        PartyJoin,
        PartyLeave,
        PartySay,
        Say,
        Shout,
        Tell,
        Emote,
        Chat,
    }
}
