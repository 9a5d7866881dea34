using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Common.WinForms.Editors
{
	/// <summary>
	/// Edits a delimited string in a dialog with one entry per line.
	/// </summary>
	public abstract class DelimitedStringEditor : UITypeEditor
	{
		protected abstract char Delimiter { get; }

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without the editor service, the value comes back unchanged.
			var service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (service == null)
				return value;

			using (var form = new Form())
			{
				// A null or non-string value starts as one empty line. Entries are not trimmed.
				var textBox = new TextBox
				{
					Multiline = true,
					AcceptsReturn = true,
					ScrollBars = ScrollBars.Both,
					WordWrap = false,
					Dock = DockStyle.Fill,
					Lines = ((value as string) ?? string.Empty).Split(Delimiter),
				};
				var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
				var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				// With right-to-left flow, Cancel, which is added first, sits rightmost.
				buttons.Controls.AddRange(new Control[] { cancel, ok });

				form.Text = context?.PropertyDescriptor?.DisplayName ?? "Edit";
				// The Fill box is added before the docked panel so that the panel is laid out
				// first and keeps its strip.
				form.Controls.Add(textBox);
				form.Controls.Add(buttons);
				form.CancelButton = cancel;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ShowInTaskbar = false;
				form.MinimizeBox = false;
				form.MaximizeBox = false;

				// Cancel, or closing the window, keeps the original value.
				if (service.ShowDialog(form) != DialogResult.OK)
					return value;

				// Empty lines are dropped, so "a,,b" comes back as "a,b". A line holding the
				// delimiter becomes several entries.
				return string.Join(Delimiter.ToString(), textBox.Lines.Where(x => x.Length > 0));
			}
		}
	}

	public class CommaDelimitedStringEditor : DelimitedStringEditor
	{
		protected override char Delimiter => ',';
	}

	public class SemicolonDelimitedStringEditor : DelimitedStringEditor
	{
		protected override char Delimiter => ';';
	}
}
