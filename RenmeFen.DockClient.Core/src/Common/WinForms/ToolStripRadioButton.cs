/*
 * A tool strip button that acts as a radio button among the ToolStripRadioButton siblings that
 * have the same RadioGroup in its current parent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms {
  [DefaultEvent("CheckedChanged")]
  public class ToolStripRadioButton : ToolStripButton {
    public const int DefaultRadioGroup = 1;

    [Category("Data")]
    [DefaultValue(DefaultRadioGroup)]
    [Description("Unique identifier for group")]
    public int RadioGroup { get; set; } = DefaultRadioGroup;

    /// <summary>
    /// Checked is updated before base.OnClick raises Click, so Click handlers see the new state.
    /// With no current parent the group is empty, and even this button's Checked stays unchanged.
    /// </summary>
    protected override void OnClick(System.EventArgs e) {
      foreach (var x in RadioGroupItems) {
        x.Checked = x == this;
      }
      base.OnClick(e);
    }

    public IEnumerable<ToolStripRadioButton> RadioGroupItems {
      get {
        var items = this.GetCurrentParent()?.Items;
        if (items == null) {
          return Enumerable.Empty<ToolStripRadioButton>();
        }
        return items.OfType<ToolStripRadioButton>().Where(x => x.RadioGroup == RadioGroup);
      }
    }

    public static ToolStripRadioButton GetCheckedItem(ToolStripItemCollection Items, int RadioGroup = DefaultRadioGroup) {
      if (Items == null) {
        return null;
      }
      // Returns the first checked button of the group, or null when none is checked or Items is
      // null; other item types are ignored.
      return Items.OfType<ToolStripRadioButton>().FirstOrDefault(x => (x.RadioGroup == RadioGroup) && x.Checked);
    }
  }
}
