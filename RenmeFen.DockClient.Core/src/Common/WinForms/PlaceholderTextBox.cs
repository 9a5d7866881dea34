/*
 * A TextBox that shows cue text while empty by sending the edit control's EM_SETCUEBANNER message.
 * The placeholder text and the focused-display flag are kept in fields. They are sent again
 * whenever either one changes and whenever a handle is created, so values set before the handle
 * exists still take effect.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Common.WinForms {
  public class PlaceholderTextBox : TextBox {
    private const uint EM_SETCUEBANNER = 0x1501;

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, string lParam);

    private string _PlaceholderText = "";

    [Category("Behaviour")]
    [DisplayName("Placeholder Text")]
    [Description("The text that is displayed when the control has no text and does not have the focus")]
    [DefaultValue("")]
    [Localizable(true)]
    public string PlaceholderText {
        get { return _PlaceholderText; }
        set {
          if (_PlaceholderText == value) {
            return;
          }
          _PlaceholderText = value;
          SetCueBanner();
        }
    }

    private bool _ShowPlaceholderWhenFocused;

    [Category("Behaviour")]
    [DisplayName("Show Placeholder When Focused")]
    [Description("Show placeholder text when textbox has focus")]
    [DefaultValue(false)]
    public bool ShowPlaceholderWhenFocused {
        get { return _ShowPlaceholderWhenFocused; }
        set {
          if (_ShowPlaceholderWhenFocused == value) {
            return;
          }
          _ShowPlaceholderWhenFocused = value;
          SetCueBanner();
        }
    }
    protected override void OnHandleCreated(EventArgs e) {
      base.OnHandleCreated(e);
      // A recreated handle starts without a cue banner, so the banner is sent again here.
      SetCueBanner();
    }

    private void SetCueBanner() {
      if (!IsHandleCreated || PlaceholderText == null) {
        return;
      }
      // A wParam of 1 keeps the cue visible while the box has focus; 0 hides it on focus. A null
      // PlaceholderText is not sent, which leaves the last banner in place.
      SendMessage(Handle, EM_SETCUEBANNER, ShowPlaceholderWhenFocused ? (IntPtr)1 : IntPtr.Zero, PlaceholderText);
    }
  }
}
