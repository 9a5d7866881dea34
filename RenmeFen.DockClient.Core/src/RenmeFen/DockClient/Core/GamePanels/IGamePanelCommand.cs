namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// A panel that holds the command entry box (GameInstance.CommandPanel).
    /// </summary>
    public interface IGamePanelCommand
    {
        void SetCommandText(string text, bool append);
    }

    /// <summary>
    /// The panel that takes focus back after a command is sent (GameInstance.FocusPanel).
    /// </summary>
    public interface IGamePanelFocus
    {
        void Focus();
    }
}
