/*
 * A menu item that acts as a radio button among the ToolStripRadioMenuItem siblings with the same
 * RadioGroup in its current parent, plus helpers that find the checked item and step to the next
 * one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms {
  [DefaultEvent("CheckedChanged")]
  public class ToolStripRadioMenuItem : ToolStripMenuItem {
    public const int DefaultRadioGroup = 1;

    [Category("Data")]
    [DefaultValue(DefaultRadioGroup)]
    [Description("Unique identifier for group")]
    public int RadioGroup { get; set; } = DefaultRadioGroup;

    public ToolStripRadioMenuItem() : base() {
      // Keeps the base class from toggling Checked on click, so clicking the checked item leaves
      // it checked and only OnClick sets the state.
      CheckOnClick = false;
    }

    protected override void OnClick(System.EventArgs e) {
      // Only items in the same parent collection are considered; items with the same group in
      // other menus are left alone.
      foreach (var x in RadioGroupItems) {
        x.Checked = x == this;
      }
      base.OnClick(e);
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IEnumerable<ToolStripRadioMenuItem> RadioGroupItems {
      get {
        var items = this.GetCurrentParent()?.Items;
        if (items == null) {
          return Enumerable.Empty<ToolStripRadioMenuItem>();
        }
        return items.OfType<ToolStripRadioMenuItem>().Where(x => x.RadioGroup == RadioGroup);
      }
    }

    public static ToolStripRadioMenuItem GetCheckedItem(ToolStripItemCollection Items, int RadioGroup = DefaultRadioGroup) {
      if (Items == null) {
        return null;
      }
      return Items.OfType<ToolStripRadioMenuItem>().FirstOrDefault(x => (x.RadioGroup == RadioGroup) && x.Checked);
    }

    public static ToolStripRadioMenuItem PerformClickNext(ToolStripItemCollection Items, int RadioGroup = DefaultRadioGroup) {
      List<ToolStripRadioMenuItem> radios = Items?.OfType<ToolStripRadioMenuItem>().Where(x => x.RadioGroup == RadioGroup).ToList();
      if (radios == null || radios.Count == 0) {
        return null;
      }
      // FindIndex gives -1 when no item is checked, so the first item is clicked. Otherwise the
      // index wraps: with 3 items and the third checked, (2 + 1) % 3 = 0.
      int next = (radios.FindIndex(x => x.Checked) + 1) % radios.Count;
      // PerformClick goes through OnClick, which updates the group's Checked states and raises
      // Click.
      radios[next].PerformClick();
      return radios[next];
    }
  }
}
