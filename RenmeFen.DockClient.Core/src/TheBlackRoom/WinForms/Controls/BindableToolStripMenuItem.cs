namespace TheBlackRoom.WinForms.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Menu item that takes data bindings (e.g. Checked bound to a setting), which tool strip
    /// items do not offer by themselves.
    /// </summary>
    public class BindableToolStripMenuItem : ToolStripMenuItem, IBindableComponent
    {
        ControlBindingsCollection _dataBindings;
        BindingContext _bindingContext;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBindingsCollection DataBindings => _dataBindings ?? (_dataBindings = new ControlBindingsCollection(this));

        [Browsable(false)]
        public BindingContext BindingContext
        {
            get => _bindingContext ?? (_bindingContext = new BindingContext());
            set => _bindingContext = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _dataBindings?.Clear();
            base.Dispose(disposing);
        }
    }
}
