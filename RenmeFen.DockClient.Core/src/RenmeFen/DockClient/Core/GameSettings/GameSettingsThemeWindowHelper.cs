/*
 * Extension methods on the theme settings that owner-draw handlers of ListBox, TreeView and
 * ListView call to paint an item's background and pick its text colour. Each control has a
 * background method and a matching foreground method, and each pair uses the same test for whether
 * the selection is shown, so a handler paints the background first and then draws its text in the
 * returned colour. A shown selection is painted by SelectionStyle: Fill floods the bounds with
 * SelectionBackgroundColour, the outline styles frame the bounds with a pen of that colour whose
 * width is the enum value, and Hidden paints nothing. SelectionForegroundColour replaces the text
 * colour only when it is not Transparent.
 */
using Common.WinForms;
using System.Drawing;
using System.Windows.Forms;
using TheBlackRoom.Gfx.Extensions;

namespace RenmeFen.DockClient.Core.GameSettings
{
    public static class GameSettingsThemeWindowHelper
    {
        #region API
        /// <summary>
        /// A selected item without focus is painted in the list's own BackColor, so the selection
        /// vanishes when the list loses focus. A focused selection is painted by style, and any
        /// other item gets the event's standard background from the parameterless DrawBackground.
        /// </summary>
        public static void DrawThemedBackground(this GameSettingsThemeWindow theme, ListBox listBox, DrawItemEventArgs drawItemEventArgs)
        {
            if(drawItemEventArgs.State.HasFlag(DrawItemState.Selected))
            {
                if(!drawItemEventArgs.State.HasFlag(DrawItemState.Focus))
                {
                    drawItemEventArgs.DrawBackground(listBox.BackColor);
                }
                else
                {
                    switch(theme.SelectionStyle)
                    {
                        case GameSettingsThemeWindow.SelectionStyles.Fill:
                            {
                                // This DrawBackground overload takes a colour and comes from the
                                // imported extensions; the parameterless WinForms method is the
                                // one used for unselected items.
                                drawItemEventArgs.DrawBackground(theme.SelectionBackgroundColour);
                                break;
                            }
                        case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
                        case GameSettingsThemeWindow.SelectionStyles.Outline:
                        case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
                            {
                                // The rectangle loses 1 pixel of width and height because
                                // DrawRectangle covers width+1 by height+1 pixels. Without this,
                                // the right and bottom edges would fall outside the item. For
                                // example, bounds of 100x16 become 99x15, which covers exactly
                                // 100x16 pixels.
                                // The item is cleared first, so nothing painted before stays
                                // under the outline.
                                drawItemEventArgs.DrawBackground(listBox.BackColor);
                                Rectangle rectangle = drawItemEventArgs.Bounds;
                                rectangle.Shrink(0, 0, 1, 1);

                                // The pen width is the enum value cast to float: ThinOutline gives
                                // 1 pixel, Outline 2 and ThickOutline 3. Inset alignment keeps a
                                // wider stroke inside the rectangle instead of centring it on the
                                // edge, so a 3-pixel frame stays within the item.
                                using(Pen pen = new Pen(theme.SelectionBackgroundColour, (float)theme.SelectionStyle)
                                {
                                    Alignment = System.Drawing.Drawing2D.PenAlignment.Inset
                                })
                                {
                                    drawItemEventArgs.Graphics.DrawRectangle(pen, rectangle);
                                }
                                break;
                            }
                        // Hidden and any value outside the enum draw nothing here, so whatever
                        // already covers the item's area stays.
                        case GameSettingsThemeWindow.SelectionStyles.Hidden:
                        default:
                            {
                                //Do Default
                                break;
                            }
                    }
                }
            }
            else
            {
                drawItemEventArgs.DrawBackground();
            }
        }
        /// <summary>
        /// Starts from the event's ForeColor, which an unselected item keeps. A selected item uses
        /// the list's ForeColor instead when it is unfocused, or when it is focused and the theme
        /// colour is Transparent.
        /// </summary>
        public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, ListBox listBox, DrawItemEventArgs drawItemEventArgs)
        {
            Color colour = drawItemEventArgs.ForeColor;

            if(drawItemEventArgs.State.HasFlag(DrawItemState.Selected))
            {
                if(!drawItemEventArgs.State.HasFlag(DrawItemState.Focus))
                {
                    colour = listBox.ForeColor;
                }
                else
                {
                    // System.Drawing.Color equality compares the name and known-colour state as
                    // well as the ARGB value, so only a colour that is the named Transparent
                    // matches this test.
                    if(theme.SelectionForegroundColour == Color.Transparent)
                    {
                        colour = listBox.ForeColor;
                    }
                    else
                    {
                        colour = theme.SelectionForegroundColour;
                    }
                }
            }

            return colour;
        }
        /// <summary>
        /// Unlike the ListBox version, an unfocused selected node is drawn plain only when
        /// HideSelection is on; with HideSelection off, the selection keeps its themed look after
        /// focus moves away.
        /// </summary>
        public static void DrawThemedBackground(this GameSettingsThemeWindow theme, TreeView treeView, DrawTreeNodeEventArgs drawTreeNodeEventArgs)
        {
            if(drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Selected))
            {
                if(treeView.HideSelection && !drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Focused))
                {
                    drawTreeNodeEventArgs.DrawBackground(treeView.BackColor);
                }
                else
                {
                    switch(theme.SelectionStyle)
                    {
                        case GameSettingsThemeWindow.SelectionStyles.Fill:
                            {
                                drawTreeNodeEventArgs.DrawBackground(theme.SelectionBackgroundColour);
                                break;
                            }
                        case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
                        case GameSettingsThemeWindow.SelectionStyles.Outline:
                        case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
                            {
                                // The node is cleared to the tree's BackColor before the frame is
                                // drawn, as in the ListBox outline case.
                                drawTreeNodeEventArgs.DrawBackground(treeView.BackColor);
                                Rectangle rectangle = drawTreeNodeEventArgs.Bounds;
                                rectangle.Shrink(0, 0, 1, 1);

                                using(Pen pen = new Pen(theme.SelectionBackgroundColour, (float)theme.SelectionStyle)
                                {
                                    Alignment = System.Drawing.Drawing2D.PenAlignment.Inset
                                })
                                {
                                    drawTreeNodeEventArgs.Graphics.DrawRectangle(pen, rectangle);
                                }
                                break;
                            }
                        case GameSettingsThemeWindow.SelectionStyles.Hidden:
                        default:
                            {
                                //Do Default
                                break;
                            }
                    }
                }
            }
            else if(treeView.HideSelection)
            {
                // Unselected nodes are filled with the tree's BackColor only when HideSelection is
                // on; with it off, this method paints nothing for them.
                drawTreeNodeEventArgs.DrawBackground(treeView.BackColor);
            }
        }
        /// <summary>
        /// The node's own ForeColor wins when it is set. Color.Empty means unset, so the tree's
        /// ForeColor is used instead; for example, a node with no colour in a tree whose ForeColor
        /// is Black starts as Black.
        /// </summary>
        public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, TreeView treeView, DrawTreeNodeEventArgs drawTreeNodeEventArgs)
        {
            Color colour = drawTreeNodeEventArgs.Node.ForeColor;

            if(colour.IsEmpty)
            {
                colour = treeView.ForeColor;
            }

            // As in DrawThemedBackground, a selection that HideSelection hides while the node is
            // not focused keeps the plain colour.
            if(drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Selected) && !(treeView.HideSelection && !drawTreeNodeEventArgs.State.HasFlag(TreeNodeStates.Focused)))
            {
                // With a Transparent theme colour the node colour is worked out again by the same
                // rule as at the top, so the result equals the unselected colour.
                if(theme.SelectionForegroundColour == Color.Transparent)
                {
                    colour = drawTreeNodeEventArgs.Node.ForeColor;

                    if(colour.IsEmpty)
                    {
                        colour = treeView.ForeColor;
                    }
                }
                else
                {
                    colour = theme.SelectionForegroundColour;
                }
            }

            return colour;
        }
        /// <summary>
        /// A selection is shown when the control is focused, is disabled, or has HideSelection off;
        /// for example, an enabled, unfocused list with HideSelection on draws a selected item like
        /// an unselected one. Fill always floods the item bounds with the selection colour. Every
        /// other background fill here happens only when UseItemStyleForSubItems is set.
        /// </summary>
        public static void DrawThemedBackground(this GameSettingsThemeWindow theme, ListView listView, DrawListViewItemEventArgs drawListViewItemEventArgs)
        {
            Color backgroundColour = drawListViewItemEventArgs.Item.BackColor;

            if(drawListViewItemEventArgs.Item.Selected)
            {
                if(listView.Focused || !listView.Enabled || !listView.HideSelection)
                {
                    switch(theme.SelectionStyle)
                    {
                        case GameSettingsThemeWindow.SelectionStyles.Fill:
                            {
                                using(SolidBrush brush = new SolidBrush(theme.SelectionBackgroundColour))
                                {
                                    drawListViewItemEventArgs.Graphics.FillRectangle(brush, drawListViewItemEventArgs.Bounds);
                                }
                                break;
                            }
                        case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
                        case GameSettingsThemeWindow.SelectionStyles.Outline:
                        case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
                            {
                                Rectangle rectangle = drawListViewItemEventArgs.Bounds;
                                rectangle.Shrink(0, 0, 1, 1);

                                // The item colour goes under the frame only when sub-items share
                                // the item's style; otherwise the interior keeps whatever was
                                // drawn before. The frame is drawn in either case.
                                if(drawListViewItemEventArgs.Item.UseItemStyleForSubItems)
                                {
                                    using(SolidBrush brush = new SolidBrush(backgroundColour))
                                    {
                                        drawListViewItemEventArgs.Graphics.FillRectangle(brush, rectangle);
                                    }
                                }

                                using(Pen pen = new Pen(theme.SelectionBackgroundColour, (float)theme.SelectionStyle)
                                {
                                    Alignment = System.Drawing.Drawing2D.PenAlignment.Inset
                                })
                                {
                                    drawListViewItemEventArgs.Graphics.DrawRectangle(pen, rectangle);
                                }
                                break;
                            }
                        case GameSettingsThemeWindow.SelectionStyles.Hidden:
                        default:
                            {
                                break;
                            }
                    }
                }
                else
                {
                    // A selected item whose selection is hidden is painted like an unselected one.
                    if(drawListViewItemEventArgs.Item.UseItemStyleForSubItems)
                    {
                        using(SolidBrush brush = new SolidBrush(backgroundColour))
                        {
                            drawListViewItemEventArgs.Graphics.FillRectangle(brush, drawListViewItemEventArgs.Bounds);
                        }
                    }
                }
            }
            else
            {
                if(drawListViewItemEventArgs.Item.UseItemStyleForSubItems)
                {
                    using(SolidBrush brush = new SolidBrush(backgroundColour))
                    {
                        drawListViewItemEventArgs.Graphics.FillRectangle(brush, drawListViewItemEventArgs.Bounds);
                    }
                }
            }
        }
        /// <summary>
        /// The background is the sub-item's BackColor, unless the item imposes its style on
        /// sub-items, in which case the item's BackColor is used. The selection shows only under
        /// the same focus, enabled and HideSelection test as the item version, plus a column rule.
        /// Apart from Fill and Hidden, every path fills with this chosen colour, whatever
        /// UseItemStyleForSubItems is.
        /// </summary>
        public static void DrawThemedBackground(this GameSettingsThemeWindow theme, ListView listView, DrawListViewSubItemEventArgs drawListViewSubItemEventArgs)
        {
            Color backgroundColour = drawListViewSubItemEventArgs.SubItem.BackColor;

            if(drawListViewSubItemEventArgs.Item.UseItemStyleForSubItems)
            {
                backgroundColour = drawListViewSubItemEventArgs.Item.BackColor;
            }

            if(drawListViewSubItemEventArgs.Item.Selected)
            {
                // With FullRowSelect off, a selected row shows the selection only in column 0, and
                // columns 1 and up get the plain background from the branch below.
                if(listView.FullRowSelect || (drawListViewSubItemEventArgs.ColumnIndex == 0))
                {
                    if(listView.Focused || !listView.Enabled || !listView.HideSelection)
                    {
                        switch(theme.SelectionStyle)
                        {
                            case GameSettingsThemeWindow.SelectionStyles.Fill:
                                {
                                    using(SolidBrush brush = new SolidBrush(theme.SelectionBackgroundColour))
                                    {
                                        drawListViewSubItemEventArgs.Graphics.FillRectangle(brush, drawListViewSubItemEventArgs.Bounds);
                                    }
                                    break;
                                }
                            case GameSettingsThemeWindow.SelectionStyles.ThinOutline:
                            case GameSettingsThemeWindow.SelectionStyles.Outline:
                            case GameSettingsThemeWindow.SelectionStyles.ThickOutline:
                                {
                                    Rectangle rectangle = drawListViewSubItemEventArgs.Bounds;
                                    rectangle.Shrink(0, 0, 1, 1);

                                    using(SolidBrush brush = new SolidBrush(backgroundColour))
                                    {
                                        drawListViewSubItemEventArgs.Graphics.FillRectangle(brush, rectangle);
                                    }

                                    using(Pen pen = new Pen(theme.SelectionBackgroundColour, (float)theme.SelectionStyle)
                                    {
                                        Alignment = System.Drawing.Drawing2D.PenAlignment.Inset
                                    })
                                    {
                                        drawListViewSubItemEventArgs.Graphics.DrawRectangle(pen, rectangle);
                                    }
                                    break;
                                }
                            case GameSettingsThemeWindow.SelectionStyles.Hidden:
                            default:
                                {
                                    break;
                                }
                        }
                    }
                    else
                    {
                        using(SolidBrush brush = new SolidBrush(backgroundColour))
                        {
                            drawListViewSubItemEventArgs.Graphics.FillRectangle(brush, drawListViewSubItemEventArgs.Bounds);
                        }
                    }
                }
                else
                {
                    using(SolidBrush brush = new SolidBrush(backgroundColour))
                    {
                        drawListViewSubItemEventArgs.Graphics.FillRectangle(brush, drawListViewSubItemEventArgs.Bounds);
                    }
                }
            }
            else
            {
                using(SolidBrush brush = new SolidBrush(backgroundColour))
                {
                    drawListViewSubItemEventArgs.Graphics.FillRectangle(brush, drawListViewSubItemEventArgs.Bounds);
                }
            }
        }
        /// <summary>
        /// Uses the same visibility test as the item background method; a Transparent theme colour
        /// or a hidden selection keeps the item's own ForeColor.
        /// </summary>
        public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, ListView listView, DrawListViewItemEventArgs drawListViewItemEventArgs)
        {
            if(drawListViewItemEventArgs.Item.Selected)
            {
                if(listView.Focused || !listView.Enabled || !listView.HideSelection)
                {
                    if(theme.SelectionForegroundColour == Color.Transparent)
                    {
                        return drawListViewItemEventArgs.Item.ForeColor;
                    }
                    else
                    {
                        return theme.SelectionForegroundColour;
                    }
                }
            }

            return drawListViewItemEventArgs.Item.ForeColor;
        }
        /// <summary>
        /// Adds the column test of the sub-item background method, so text in a column that shows
        /// no selection keeps its plain colour. When the theme colour is not returned, every branch
        /// returns the parent item's ForeColor, not the sub-item's.
        /// </summary>
        public static Color GetThemedForegroundColour(this GameSettingsThemeWindow theme, ListView listView, DrawListViewSubItemEventArgs drawListViewSubItemEventArgs)
        {
            if(drawListViewSubItemEventArgs.Item.Selected)
            {
                if(listView.FullRowSelect || (drawListViewSubItemEventArgs.ColumnIndex == 0))
                {
                    if(listView.Focused || !listView.Enabled || !listView.HideSelection)
                    {
                        if(theme.SelectionForegroundColour == Color.Transparent)
                        {
                            return drawListViewSubItemEventArgs.Item.ForeColor;
                        }
                        else
                        {
                            return theme.SelectionForegroundColour;
                        }
                    }
                }
            }

            return drawListViewSubItemEventArgs.Item.ForeColor;
        }
        #endregion
    }
}
