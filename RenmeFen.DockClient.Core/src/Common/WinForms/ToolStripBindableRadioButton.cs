/*
 * Lets a ToolStripRadioButton, which is not a Control, take part in Windows Forms data binding by
 * implementing IBindableComponent. The binding collection is created on first use, and so is the
 * BindingContext unless one has been assigned. Disposing clears the bindings and drops both
 * references.
 */
using System.Windows.Forms;

namespace Common.WinForms {
  public class ToolStripBindableRadioButton : ToolStripRadioButton, IBindableComponent {
    ControlBindingsCollection dataBindings;
    public ControlBindingsCollection DataBindings {
      get {
        if (dataBindings == null) {
          dataBindings = new ControlBindingsCollection(this);
        }
        return dataBindings;
      }
    }
    BindingContext bindingContext;
    public BindingContext BindingContext {
      get {
        if (bindingContext == null) {
          bindingContext = new BindingContext();
        }
        return bindingContext;
      }
      set {
        bindingContext = value;
      }
    }

    protected override void Dispose(bool disposing) {
      base.Dispose(disposing);
      if (disposing) {
        if (dataBindings != null) {
          dataBindings.Clear();
        }
      }
      dataBindings = null;
      bindingContext = null;
    }
  }
}
