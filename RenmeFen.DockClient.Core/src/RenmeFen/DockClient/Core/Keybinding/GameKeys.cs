using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.Keybinding
{
	/// <summary>
	/// Bindable keys; each value is its <see cref="Keys"/> key code. Declaration order is the
	/// display order.
	/// </summary>
	public enum GameKeys
	{
		/// <summary>
		/// Each value equals its Keys code, so casting between GameKeys and Keys keeps the key.
		/// </summary>
		None = Keys.None,
		A = Keys.A, B = Keys.B, C = Keys.C, D = Keys.D, E = Keys.E, F = Keys.F, G = Keys.G, H = Keys.H, I = Keys.I,
		J = Keys.J, K = Keys.K, L = Keys.L, M = Keys.M, N = Keys.N, O = Keys.O, P = Keys.P, Q = Keys.Q, R = Keys.R,
		S = Keys.S, T = Keys.T, U = Keys.U, V = Keys.V, W = Keys.W, X = Keys.X, Y = Keys.Y, Z = Keys.Z,
		/// <summary>
		/// Description gives the label where the member name is not the key's text.
		/// </summary>
		[Description("0")] D0 = Keys.D0, [Description("1")] D1 = Keys.D1, [Description("2")] D2 = Keys.D2,
		[Description("3")] D3 = Keys.D3, [Description("4")] D4 = Keys.D4, [Description("5")] D5 = Keys.D5,
		[Description("6")] D6 = Keys.D6, [Description("7")] D7 = Keys.D7, [Description("8")] D8 = Keys.D8,
		[Description("9")] D9 = Keys.D9,
		[Description("Num 0")] NumPad0 = Keys.NumPad0, [Description("Num 1")] NumPad1 = Keys.NumPad1,
		[Description("Num 2")] NumPad2 = Keys.NumPad2, [Description("Num 3")] NumPad3 = Keys.NumPad3,
		[Description("Num 4")] NumPad4 = Keys.NumPad4, [Description("Num 5")] NumPad5 = Keys.NumPad5,
		[Description("Num 6")] NumPad6 = Keys.NumPad6, [Description("Num 7")] NumPad7 = Keys.NumPad7,
		[Description("Num 8")] NumPad8 = Keys.NumPad8, [Description("Num 9")] NumPad9 = Keys.NumPad9,
		[Description("Num *")] Multiply = Keys.Multiply, [Description("Num +")] Add = Keys.Add,
		[Description("Num -")] Subtract = Keys.Subtract, [Description("Num .")] Decimal = Keys.Decimal,
		[Description("Num /")] Divide = Keys.Divide,
		F1 = Keys.F1, F2 = Keys.F2, F3 = Keys.F3, F4 = Keys.F4, F5 = Keys.F5, F6 = Keys.F6,
		F7 = Keys.F7, F8 = Keys.F8, F9 = Keys.F9, F10 = Keys.F10, F11 = Keys.F11, F12 = Keys.F12,
		Up = Keys.Up, Down = Keys.Down, Left = Keys.Left, Right = Keys.Right,
		Home = Keys.Home, End = Keys.End, PageUp = Keys.PageUp, PageDown = Keys.PageDown,
		Insert = Keys.Insert, Delete = Keys.Delete, Clear = Keys.Clear,
		Space = Keys.Space, Enter = Keys.Enter, Tab = Keys.Tab, Escape = Keys.Escape, Back = Keys.Back,
		/// <summary>
		/// These labels are the characters of a US layout. Other layouts may print different
		/// characters on the same Oem keys.
		/// </summary>
		[Description(",")] Oemcomma = Keys.Oemcomma, [Description(".")] OemPeriod = Keys.OemPeriod,
		[Description("-")] OemMinus = Keys.OemMinus, [Description("=")] Oemplus = Keys.Oemplus,
		[Description("/")] OemQuestion = Keys.OemQuestion, [Description(";")] OemSemicolon = Keys.OemSemicolon,
		[Description("'")] OemQuotes = Keys.OemQuotes, [Description("[")] OemOpenBrackets = Keys.OemOpenBrackets,
		[Description("]")] OemCloseBrackets = Keys.OemCloseBrackets, [Description("\\")] OemPipe = Keys.OemPipe,
		[Description("`")] Oemtilde = Keys.Oemtilde,
	}

	/// <summary>
	/// Modifiers a key binding needs; Any matches the key whatever modifiers are held.
	/// </summary>
	[Flags]
	public enum GameKeyModifiers
	{
		/// <summary>
		/// Fire, Run and Alt share their values with ModifierKeys, so masks carry over between the
		/// two enums. Any has no counterpart there and is not a key.
		/// </summary>
		None = 0,
		Fire = 1,
		Run = 2,
		Alt = 4,
		Any = 8,
	}

	/// <summary>
	/// Game modifiers, each mapped to a Windows modifier key by a <see cref="ModifierMapping"/>.
	/// </summary>
	[Flags]
	public enum ModifierKeys
	{
		None = 0,
		Fire = 1,
		Run = 2,
		Alt = 4,
	}

	/// <summary>
	/// Whether a modifier acts on key press or key release.
	/// </summary>
	public enum ModifierKeypressTypes
	{
		Down,
		Up,
	}
}
