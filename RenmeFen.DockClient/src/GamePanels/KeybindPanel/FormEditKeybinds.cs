using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.DockClient.Core.Managers;

using TheBlackRoom.Core.Extensions;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
	/// <summary>
	/// Dialog to edit one keybind: key (picked from the list or by pressing it), modifiers,
	/// command, edit mode and where it is stored. The Character location is offered only with a
	/// valid player.
	/// </summary>
	public class FormEditKeybinds : Form
	{
		private readonly ComboBox cbKey = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
		private readonly Button btnPressKey = new Button() { Text = "Press Key...", AutoSize = true };
		/// <summary>
		/// Each box keeps its flag in Tag, and Modifier reads and writes through these tags, so Tag
		/// must stay a GameKeyModifiers.
		/// </summary>
		private readonly CheckBox[] chkModifiers = new[] { GameKeyModifiers.Fire, GameKeyModifiers.Run, GameKeyModifiers.Alt, GameKeyModifiers.Any }
			.Select(x => new CheckBox() { Text = x.GetDescription(), Tag = x, AutoSize = true }).ToArray();
		private readonly TextBox tbCommand = new TextBox() { Width = 300 };
		private readonly CheckBox chkEditMode = new CheckBox() { Text = "Put the command in the command box instead of sending it", AutoSize = true };
		private readonly ComboBox cbLocation = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
		private readonly Button btnOK = new Button() { Text = "OK" };
		/// <summary>
		/// Cancel closes through its own DialogResult. OK has none, so btnOK_Click can keep the
		/// dialog open.
		/// </summary>
		private readonly Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
		private bool _CapturingKey;

		public FormEditKeybinds()
		{
			Text = "Edit Keybind";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;

			// Distinct drops members that share a value with an earlier one, so each key is listed
			// once.
			cbKey.Items.AddRange(Enum.GetValues(typeof(GameKeys)).Cast<object>().Distinct().ToArray());
			// Default bindings are read-only, so only the stores that are saved are offered.
			cbLocation.Items.AddRange(new object[] { KeybindManager.KeybindLocations.Global, KeybindManager.KeybindLocations.Character });
			// Only the shown text changes. The items stay enum values, so the casts in Key and
			// BindLocation hold.
			cbKey.Format += (s, e) => e.Value = ((Enum)e.ListItem).GetDescription();
			cbLocation.Format += (s, e) => e.Value = ((Enum)e.ListItem).GetDescription();
			// Both lists start with a selection, so the getters never unbox a null SelectedItem.
			cbKey.SelectedIndex = 0;
			cbLocation.SelectedIndex = 0;

			var layout = new TableLayoutPanel() { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			AddRow(layout, "Key:", Flow(cbKey, btnPressKey));
			AddRow(layout, "Modifiers:", Flow(chkModifiers));
			AddRow(layout, "Command:", tbCommand);
			AddRow(layout, "", chkEditMode);
			AddRow(layout, "Location:", cbLocation);
			AddRow(layout, "", Flow(btnOK, btnCancel));
			Controls.Add(layout);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			btnPressKey.Click += (s, e) => CaptureKey(true);
			btnOK.Click += btnOK_Click;
		}

		public GameKeys Key
		{
			get => (GameKeys)cbKey.SelectedItem;
			set => cbKey.SelectedItem = value;
		}

		public GameKeyModifiers Modifier
		{
			// ORs the checked flags. With nothing checked this gives None; with Fire and Alt
			// checked it gives Fire | Alt.
			get => chkModifiers.Where(x => x.Checked).Aggregate(GameKeyModifiers.None, (m, x) => m | (GameKeyModifiers)x.Tag);
			set { foreach (var chk in chkModifiers) chk.Checked = value.HasFlag((GameKeyModifiers)chk.Tag); }
		}

		public bool EditMode
		{
			get => chkEditMode.Checked;
			set => chkEditMode.Checked = value;
		}

		public string Command
		{
			get => tbCommand.Text.Trim();
			set => tbCommand.Text = value ?? string.Empty;
		}

		public KeybindManager.KeybindLocations BindLocation
		{
			get => (KeybindManager.KeybindLocations)cbLocation.SelectedItem;
			// Falls back to Global when the value is not offered, for example Character after
			// ValidPlayer was set false.
			set => cbLocation.SelectedItem = cbLocation.Items.Contains(value) ? value : KeybindManager.KeybindLocations.Global;
		}

		/// <summary>
		/// Without a valid player no character bindings can be stored, so that location is removed.
		/// </summary>
		public bool ValidPlayer
		{
			get => cbLocation.Items.Contains(KeybindManager.KeybindLocations.Character);
			set
			{
				// Removal is one-way: setting true never brings Character back.
				if (value || !ValidPlayer)
					return;
				// Re-applying the previous choice moves a Character selection to Global.
				var location = BindLocation;
				cbLocation.Items.Remove(KeybindManager.KeybindLocations.Character);
				BindLocation = location;
			}
		}

		public Color ButtonColor
		{
			get => btnOK.BackColor;
			set => btnOK.BackColor = btnCancel.BackColor = btnPressKey.BackColor = value;
		}

		/// <summary>
		/// Waits for a key press as soon as the dialog shows.
		/// </summary>
		public bool PromptKeyOnShow { get; set; }

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (PromptKeyOnShow)
				CaptureKey(true);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// While capturing, the next bindable key is taken, whatever it is (also Enter or Escape).
			var key = keyData & Keys.KeyCode;
			// Modifier bits are masked off first. IsDefined throws unless GameKeys is int-based.
			// Keys outside GameKeys fall through and capture stays on.
			if (_CapturingKey && Enum.IsDefined(typeof(GameKeys), (int)key))
			{
				Key = (GameKeys)key;
				CaptureKey(false);
				// Consuming the key stops Enter and Escape from reaching AcceptButton or
				// CancelButton.
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void CaptureKey(bool capture)
		{
			_CapturingKey = capture;
			btnPressKey.Text = capture ? "Press a key..." : "Press Key...";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (Key == GameKeys.None)
			{
				MessageBox.Show(this, "Choose a key for the binding", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private static FlowLayoutPanel Flow(params Control[] controls)
		{
			var flow = new FlowLayoutPanel() { AutoSize = true, Margin = Padding.Empty };
			flow.Controls.AddRange(controls);
			return flow;
		}

		private static void AddRow(TableLayoutPanel layout, string label, Control control)
		{
			// Each call fills both cells of one row in the two-column table. An empty label keeps
			// the control in the second column.
			layout.Controls.Add(new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(control);
		}
	}
}
