namespace TheBlackRoom.WinForms.Helpers.ListBoxHelpers
{
    using System.ComponentModel;

    /// <summary>
    /// How far a list box scrolls for one notch of the mouse wheel.
    /// </summary>
    public enum ListBoxMouseWheelScrollAmounts
    {
        [Description("System Default")]
        Default = 0,
        [Description("One Item")]
        Single = 1,
    }
}
