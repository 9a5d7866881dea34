/*
 * Builds menu items or tool strip buttons that switch a ListView between the views registered with
 * AddViewDefinition. Each Create or Add call makes fresh radio items from the current definitions,
 * in the order they were added, and wires each item's Click to set the view. The items share
 * RadioGroup, so clicking one unchecks the siblings in the same parent that have the same group.
 * Definitions added later do not reach items already made.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Common.WinForms {
  public class ListViewViewHelper {
    public class ViewDefinition {
      public string Text { get; set; }
      public Image Image { get; set; }
      public View View { get; set; }
      public bool DefaultView { get; set; }
    }

    /// <summary>
    /// Kept in insertion order; duplicates are allowed and give duplicate items.
    /// </summary>
    private List<ViewDefinition> _views = new List<ViewDefinition>();
    public ListViewViewHelper() {}

    /// <summary>
    /// Every item from one helper gets this group number. A second helper whose items share a
    /// parent with these needs a different number to stay independent.
    /// </summary>
    public int RadioGroup { get; set; } = 33;
    /// <summary>
    /// Prepended to each item's Text but not to its ToolTipText.
    /// </summary>
    public string Prefix { get; set; } = string.Empty;
    public ToolStripItemDisplayStyle MenuItemDisplayStyle { get; set; } = ToolStripItemDisplayStyle.ImageAndText;
    public ToolStripItemDisplayStyle ToolStripDisplayStyle { get; set; } = ToolStripItemDisplayStyle.Image;

    public void AddViewDefinition(string text, Image image, View view, bool defaultView = false) {
      _views.Add(new ViewDefinition { Text = text, Image = image, View = view, DefaultView = defaultView});
    }

    public void AddViewDefinition(ViewDefinition viewDefinition) {
      if (viewDefinition != null) {
        _views.Add(viewDefinition);
      }
    }

    public ToolStripMenuItem[] CreateToolStripMenuItems(ListView listView) {
      var viewItems = new List<ToolStripMenuItem>();
      foreach (var viewDef in _views) {
        var mi = new ToolStripRadioMenuItem {
          DisplayStyle = MenuItemDisplayStyle,
          Image = viewDef.Image,
          Text = Prefix + viewDef.Text,
          ToolTipText = viewDef.Text,
          RadioGroup = RadioGroup,
        };
        // The lambda captures this iteration's definition, so each item sets its own view.
        mi.Click += (s, e) => listView.View = viewDef.View;
        // A default definition checks its item and applies its view when the item is created,
        // before any click. With several defaults, each item is checked and the last one's view
        // stays.
        if (viewDef.DefaultView) {
          mi.Checked = true;
          listView.View = viewDef.View;
        }
        viewItems.Add(mi);
      }
      return viewItems.ToArray();
    }

    public ToolStripRadioButton[] CreateToolStripRadioButtons(ListView listView) {
      var viewItems = new List<ToolStripRadioButton>();
      foreach (var viewDef in _views) {
        var mi = new ToolStripRadioButton {
          DisplayStyle = ToolStripDisplayStyle,
          Image = viewDef.Image,
          Text = Prefix + viewDef.Text,
          ToolTipText = viewDef.Text,
          RadioGroup = RadioGroup,
        };
        mi.Click += (s, e) => listView.View = viewDef.View;
        if (viewDef.DefaultView) {
          mi.Checked = true;
          listView.View = viewDef.View;
        }
        viewItems.Add(mi);
      }
      return viewItems.ToArray();
    }

    public ContextMenuStrip CreateContextMenuStrip(ListView listView) {
      // The caller owns the returned strip and its items.
      var contextMenuStrip = new ContextMenuStrip();

      // Create Menu Items
      var viewMenuItems = CreateToolStripMenuItems(listView);

      // Add Items To context Strip
      contextMenuStrip.Items.AddRange(viewMenuItems);
      contextMenuStrip.PerformLayout();
      return contextMenuStrip;
    }

    public ToolStripMenuItem CreateToolStripMenuItem(string text, Image image, ListView listView) {
      var viewFiles = new ToolStripMenuItem {
        Text = text,
        Image = image,
      };

      var viewMenuItems = CreateToolStripMenuItems(listView);
      viewFiles.DropDownItems.AddRange(viewMenuItems);
      return viewFiles;
    }

    public void AddToContextMenuStrip(ContextMenuStrip contextMenuStrip, ListView listView) {
      var viewMenuItems = CreateToolStripMenuItems(listView);

      // Add Items To context Strip
      contextMenuStrip.Items.AddRange(viewMenuItems);
      contextMenuStrip.PerformLayout();
    }

    public void AddToToolStrip(ToolStrip toolStrip, ListView listView) {
      // Buttons use ToolStripDisplayStyle, while menu items use MenuItemDisplayStyle.
      var viewMenuItems = CreateToolStripRadioButtons(listView);
      toolStrip.Items.AddRange(viewMenuItems);
      toolStrip.PerformLayout();
    }
  }
}
