using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Common.WinForms.ActionMenuHelper
{
	/// <summary>
	/// The low bits hold the mouse button (1, 2, 4); 0x0100 adds double-click and the high bits add
	/// modifiers. For example ShiftDoubleRightClick = 0x1000 + 0x0100 + 2 = 0x1102.
	/// Bits 16-23 hold a key (Keys value), so Control | C is Ctrl+C. A value with a mouse and a
	/// key part (InfoSelected | Modify) is triggered by either.
	/// </summary>
	public enum ActionShortcuts
	{
		/// <summary>
		/// The Flag members are bit parts for building combinations and have no Description.
		/// </summary>
		None = 0x0000,
		FlagMouseDoubleClick = 0x0100,
		FlagShiftKey = 0x1000,
		FlagControlKey = 0x2000,
		FlagAltKey = 0x4000,

		[Description("Left-Click")]
		LeftMouseClick = 1, //  0x0001	
		[Description("Right-Click")]
		RightMouseClick = 2, //  0x0002	
		[Description("Middle-Click")]
		MiddleMouseClick = 4, //  0x0004	

		[Description("Double Left-Click")]
		DoubleLeftClick = FlagMouseDoubleClick + 1,
		[Description("Double Right-Click")]
		DoubleRightClick = FlagMouseDoubleClick + 2,
		[Description("Double Middle-Click")]
		DoubleMiddleClick = FlagMouseDoubleClick + 4,

		[Description("Shift Left-Click")]
		ShiftLeftClick = FlagShiftKey + 1,
		[Description("Shift Right-Click")]
		ShiftRightClick = FlagShiftKey + 2,
		[Description("Shift Middle-Click")]
		ShiftMiddleClick = FlagShiftKey + 4,
		[Description("Shift Double Left-Click")]
		ShiftDoubleLeftClick = FlagShiftKey + FlagMouseDoubleClick + 1,
		[Description("Shift Double Right-Click")]
		ShiftDoubleRightClick = FlagShiftKey + FlagMouseDoubleClick + 2,
		[Description("Shift Double Middle-Click")]
		ShiftDoubleMiddleClick = FlagShiftKey + FlagMouseDoubleClick + 4,

		[Description("Control Left-Click")]
		ControlLeftClick = FlagControlKey + 1,
		[Description("Control Right-Click")]
		ControlRightClick = FlagControlKey + 2,
		[Description("Control Middle-Click")]
		ControlMiddleClick = FlagControlKey + 4,
		[Description("Control Double Left-Click")]
		ControlDoubleLeftClick = FlagControlKey + FlagMouseDoubleClick + 1,
		[Description("Control Double Right-Click")]
		ControlDoubleRightClick = FlagControlKey + FlagMouseDoubleClick + 2,
		[Description("Control Double Middle-Click")]
		ControlDoubleMiddleClick = FlagControlKey + FlagMouseDoubleClick + 4,

		[Description("Alt Left-Click")]
		AltLeftClick = FlagAltKey + 1,
		[Description("Alt Right-Click")]
		AltRightClick = FlagAltKey + 2,
		[Description("Alt Middle-Click")]
		AltMiddleClick = FlagAltKey + 4,
		[Description("Alt Double Left-Click")]
		AltDoubleLeftClick = FlagAltKey + FlagMouseDoubleClick + 1,
		[Description("Alt Double Right-Click")]
		AltDoubleRightClick = FlagAltKey + FlagMouseDoubleClick + 2,
		[Description("Alt Double Middle-Click")]
		AltDoubleMiddleClick = FlagAltKey + FlagMouseDoubleClick + 4,

		Shift = FlagShiftKey,
		Control = FlagControlKey,
		Alt = FlagAltKey,
		Enter = (int)Keys.Enter << 16,
		Delete = (int)Keys.Delete << 16,
		C = (int)Keys.C << 16,
		X = (int)Keys.X << 16,
		F1 = (int)Keys.F1 << 16,
		F2 = (int)Keys.F2 << 16,
		F8 = (int)Keys.F8 << 16,
		ALT_ENTER = Alt | Enter,
		Ctrl_C = Control | C,
		Shift_F1 = Shift | F1,
		/// <summary>
		/// The gesture that opens an item (double-click), and the edit key (F2).
		/// </summary>
		InfoSelected = DoubleLeftClick,
		Modify = F2,
	}
}
