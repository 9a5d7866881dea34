/*
 * A form that is shown modeless but reports its result like a dialog. ShowDialog with a callback
 * stores the callback and calls Show, and setting DialogResult to anything but None closes the
 * form on its UI thread. OnClosed then passes the final DialogResult to the stored callback once.
 * The blocking ShowDialog overloads are hidden and marked obsolete, so callers use the callback
 * form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static TheBlackRoom.WinForms.Extensions.Control_UIThread;

namespace Common.WinForms {
  public class ModalForm : System.Windows.Forms.Form {
    private Action<DialogResult> _DialogResultAction;

    /// <summary>
    /// The form is shown with Show rather than modally, so setting a result has to close it
    /// explicitly here.
    /// </summary>
    public new DialogResult DialogResult {
      get {
        return base.DialogResult;
      }
      set {
        base.DialogResult = value;
        if (value != DialogResult.None) {
          this.UIThread(() => {
            Close();
          });
        }
      }
    }

    [Description("DialogResult to return when the Escape Key has been pressed and the CancelButton property is not set")]
    public DialogResult EscapeKeyDialogResult { get; set; }

    /// <summary>
    /// Escape with no modifier uses the cancel button's result, else, with no cancel button,
    /// EscapeKeyDialogResult; if both give nothing, normal handling goes on (it clicks the cancel
    /// button).
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData) {
      if (ModifierKeys == Keys.None && keyData == Keys.Escape) {
        if (CancelButton != null && CancelButton.DialogResult != DialogResult.None) {
          this.DialogResult = CancelButton.DialogResult;
          return true;
        }
        if (CancelButton == null && EscapeKeyDialogResult != DialogResult.None) {
          this.DialogResult = EscapeKeyDialogResult;
          return true;
        }
      }
      return base.ProcessDialogKey(keyData);
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      // CenterParent takes effect for modal display, so the form is centred on its owner by hand
      // when it is shown with Show.
      if (Owner != null && StartPosition == FormStartPosition.CenterParent) {
        CenterToParent();
      }
    }

    protected override void OnClosed(EventArgs e) {
      base.OnClosed(e);
      if (_DialogResultAction == null) {
        return;
      }
      // The callback is cleared before it runs, so a second close, or a close from inside the
      // callback, cannot fire it again.
      var act = _DialogResultAction;
      _DialogResultAction = null;
      act.Invoke(this.DialogResult);
    }

    public void ShowDialog(IWin32Window Owner, Action<DialogResult> DialogResultAction) {
      _DialogResultAction = DialogResultAction;
      Show(Owner);
    }

    /// <summary>
    /// Because error is set to true, calls through a ModalForm reference fail to compile. The new
    /// keyword hides the base method rather than overriding it, so calls through a Form reference
    /// still reach the base method.
    /// </summary>
    [Obsolete("Use ShowDialog(IWin32Window Owner, Action<DialogResult> DialogResultAction)", true)]
    new public void ShowDialog() {
      throw new System.NotSupportedException("Use ShowDialog(IWin32Window Owner, Action<DialogResult> DialogResultAction)");
    }

    [Obsolete("Use ShowDialog(IWin32Window Owner, Action<DialogResult> DialogResultAction)", true)]
    new public void ShowDialog(IWin32Window Owner) {
      throw new System.NotSupportedException("Use ShowDialog(IWin32Window Owner, Action<DialogResult> DialogResultAction)");
    }
  }
}
