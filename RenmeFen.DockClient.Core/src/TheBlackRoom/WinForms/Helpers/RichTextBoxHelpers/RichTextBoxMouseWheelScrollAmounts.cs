namespace TheBlackRoom.WinForms.Helpers.RichTextBoxHelpers
{
    using System.ComponentModel;

    /// <summary>
    /// How far a rich text box scrolls for one notch of the mouse wheel.
    /// </summary>
    public enum RichTextBoxMouseWheelScrollAmounts
    {
        [Description("System Default")]
        Default = 0,
        [Description("One Line")]
        Character = 1,
    }
}
