using System;

namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// Kinds of GamePanel; GameSettingsAdvancedGamePanelConfig hides panels of the kinds that are
    /// switched off (DungeonMaster to Obsolete), the others are always loaded.
    /// </summary>
    [Flags]
    public enum GamePanelTypeFlags
    {
        Other = 0,
        Utility = 1,
        Inventory = 2,
        Equipment = 4,
        Optional = 8,
        DungeonMaster = 16,
        SecondaryType = 32,
        External = 64,
        Experimental = 128,
        Debug = 256,
        Obsolete = 512,
    }
}
