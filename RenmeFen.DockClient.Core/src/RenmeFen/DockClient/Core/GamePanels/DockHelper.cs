using WeifenLuo.WinFormsUI.Docking;

namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// DockPanelSuite's DockHelper plus setting and clearing the auto-hide state; this one is
    /// found first inside the GamePanels namespace.
    /// </summary>
    public static class DockHelper
    {
        public static bool IsDockStateAutoHide(DockState dockState) => WeifenLuo.WinFormsUI.Docking.DockHelper.IsDockStateAutoHide(dockState);

        public static DockState ToggleAutoHideState(DockState state) => WeifenLuo.WinFormsUI.Docking.DockHelper.ToggleAutoHideState(state);

        /// <summary>
        /// Docked states become their auto-hide twin; other states are returned as they are.
        /// </summary>
        public static DockState SetAutoHideState(DockState state) => IsDockStateAutoHide(state) ? state : ToggleAutoHideState(state);

        /// <summary>
        /// Auto-hide states become their docked twin; other states are returned as they are.
        /// </summary>
        public static DockState ClearAutoHideState(DockState state) => IsDockStateAutoHide(state) ? ToggleAutoHideState(state) : state;
    }
}
