using System.Drawing;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.GameSettings
{
    /// <summary>
    /// Owner-draws a ListView's details view with the theme's selection colours and style; the
    /// other views, and every view before a theme is set, draw as usual.
    /// </summary>
    public class GameSettingsThemeListViewThemeHelper
    {
        private readonly ListView _listView;
        private GameSettingsThemeWindow _Theme;

        public GameSettingsThemeListViewThemeHelper(ListView listView)
        {
            _listView = listView;
            // OwnerDraw raises all three events, so each needs a handler. Headers always draw by
            // default.
            listView.OwnerDraw = true;
            listView.DrawColumnHeader += (s, e) => e.DrawDefault = true;
            // In details view with a theme, the item is drawn sub-item by sub-item in
            // ListView_DrawSubItem.
            listView.DrawItem += (s, e) => e.DrawDefault = Theme == null || _listView.View != View.Details;
            listView.DrawSubItem += ListView_DrawSubItem;
        }

        public GameSettingsThemeWindow Theme
        {
            get => _Theme;
            set
            {
                _Theme = value;
                // Repaints at once, so setting or clearing the theme shows straight away.
                _listView.Invalidate();
            }
        }

        private void ListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (Theme == null)
            {
                e.DrawDefault = true;
                return;
            }

            Theme.DrawThemedBackground(_listView, e);

            var bounds = e.Bounds;
            var images = _listView.SmallImageList;
            if (e.ColumnIndex == 0 && images != null)
            {
                // ImageIndex wins over ImageKey. An unknown key gives -1, so no image is drawn.
                int index = e.Item.ImageIndex >= 0 ? e.Item.ImageIndex : images.Images.IndexOfKey(e.Item.ImageKey);
                if (index >= 0)
                    images.Draw(e.Graphics, bounds.X, bounds.Y + (bounds.Height - images.ImageSize.Height) / 2, index);
                // The image width is reserved even when the item has no image, so the first-column
                // text stays aligned.
                bounds.X += images.ImageSize.Width;
                bounds.Width -= images.ImageSize.Width;
            }

            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            // Without a header, text aligns left.
            var align = e.Header?.TextAlign ?? HorizontalAlignment.Left;
            if (align == HorizontalAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
            else if (align == HorizontalAlignment.Right) flags |= TextFormatFlags.Right;

            // Sub-item fonts are used only when the item does not impose its own style.
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.Item.UseItemStyleForSubItems ? e.Item.Font : e.SubItem.Font,
                bounds, Theme.GetThemedForegroundColour(_listView, e), flags);
        }
    }
}
