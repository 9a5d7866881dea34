using System.Drawing;

namespace RenmeFen.DockClient.Properties
{
    /// <summary>
    /// The images the client names. The artwork is not part of the sources, so each is a blank
    /// (transparent) 16x16 placeholder, a new one on every read as a resource lookup would give.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// This is a property, not a cached field, so each read allocates a new Bitmap. Callers own
        /// what they get and may dispose of it or draw on it without touching other users.
        /// </summary>
        private static Bitmap Blank => new Bitmap(16, 16);

        /// <summary>
        /// Every image below is this same blank. Giving one real artwork means changing only its
        /// own expression.
        /// </summary>
        internal static Bitmap Animation_16x => Blank;
        internal static Bitmap AutoSizeStretch => Blank;
        internal static Bitmap Cancel_16x => Blank;
        internal static Bitmap CheckBoxChecked_16x => Blank;
        internal static Bitmap CheckBoxMixed_16x => Blank;
        internal static Bitmap CheckBoxUnchecked_16x => Blank;
        internal static Bitmap CollapseLeft_16x => Blank;
        internal static Bitmap ColorPalette => Blank;
        internal static Bitmap ColumnGroup_16x => Blank;
        internal static Bitmap ColumnOption_16x => Blank;
        internal static Bitmap Connect_16x => Blank;
        internal static Bitmap DataMining_16x => Blank;
        internal static Bitmap DecreaseFontSize_16x => Blank;
        internal static Bitmap Delegate_16x => Blank;
        internal static Bitmap DetailDataView_16x => Blank;
        internal static Bitmap Disconnect_16x => Blank;
        internal static Bitmap Edit_16x => Blank;
        internal static Bitmap Ellipsis_16x => Blank;
        internal static Bitmap Event_turquoise_16x => Blank;
        internal static Bitmap ExpandDown_16x => Blank;
        internal static Bitmap ExpandRight_16x => Blank;
        internal static Bitmap Flower_16x => Blank;
        internal static Bitmap GlobalOffset_16x => Blank;
        internal static Bitmap Group => Blank;
        internal static Bitmap GroupSortAscending_16x => Blank;
        internal static Bitmap GroupSortClear_16x => Blank;
        internal static Bitmap GroupSortDescending_16x => Blank;
        /// <summary>
        /// Despite the name, this is 16x16 like the rest.
        /// </summary>
        internal static Bitmap IconViewLarge => Blank;
        internal static Bitmap IconView_16x => Blank;
        internal static Bitmap IncreaseFontSize_16x => Blank;
        internal static Bitmap JSWeb_16x => Blank;
        internal static Bitmap ListMembers => Blank;
        internal static Bitmap ListView_16x => Blank;
        internal static Bitmap Lock_16x => Blank;
        internal static Bitmap MessageQueue => Blank;
        internal static Bitmap MessageQueueWarning => Blank;
        internal static Bitmap MessageType => Blank;
        internal static Bitmap Next_16x => Blank;
        internal static Bitmap Note_16x => Blank;
        internal static Bitmap OpenFile_16x => Blank;
        internal static Bitmap OpenProjectFolder => Blank;
        internal static Bitmap OpenfileDialog => Blank;
        internal static Bitmap SaveFileDialog => Blank;
        internal static Bitmap SaveStatusBar1_16x => Blank;
        internal static Bitmap SettingsOutline_16x => Blank;
        internal static Bitmap Shield_16x => Blank;
        internal static Bitmap Sort => Blank;
        internal static Bitmap SortAscending_16x => Blank;
        internal static Bitmap SortDescending_16x => Blank;
        internal static Bitmap StorageContainer_16x => Blank;
        internal static Bitmap TaskList_16x => Blank;
        internal static Bitmap ToggleOfficeKeyboardScheme_16x => Blank;
        internal static Bitmap Treemap_16x => Blank;
        internal static Bitmap UseCaseDiagram_16x => Blank;
        internal static Bitmap Web_blue_16x => Blank;
        /// <summary>
        /// This is also a 16x16 blank, so anything sized from this image gets 16 by 16 pixels.
        /// </summary>
        internal static Bitmap crossfirebanner => Blank;
    }
}
