/*
 * Lazily walks every item in a tool strip or item collection, going depth first into each
 * drop-down's items. A drop-down item is yielded after all of its descendants: a File menu holding
 * Open and Save gives Open, Save, File. Null collections yield nothing and null items are skipped.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.WinForms {
  public static class ToolStripItemIterator {
    public static IEnumerable<ToolStripItem> GetAllToolStripItems(this ToolStrip toolStrip) {
      if (toolStrip != null) {
        foreach (var x in toolStrip.Items.GetAllToolStripItems()) {
          yield return x;
        }
      }
    }

    public static IEnumerable<ToolStripItem> GetAllToolStripItems(this ToolStripItemCollection items) {
      if (items != null) {
        foreach (ToolStripItem item in items) {
          if (item == null) {
            continue;
          }
          switch (item) {
          case ToolStripDropDownItem dropDownItem:
            foreach (var x in GetAllToolStripItems(dropDownItem.DropDownItems)) {
              yield return x;
            }
            yield return item;
            break;
          default:
            yield return item;
            break;
          }
        }
      }
    }
  }
}
