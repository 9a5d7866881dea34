using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.Settings;
using RenmeFen.DockClient.Core.GamePanels.Settings;

namespace RenmeFen.DockClient.Core.GamePanels
{
    /// <summary>
    /// Base of the game panels that have settings pages, toolbars linked to a toolbar settings
    /// page, and an action menu. The tab menu gets entries that open the panel's settings and
    /// theme pages.
    /// </summary>
    public class GamePanel : GamePanelBase
    {
        private class RegisteredToolbar
        {
            public ToolStrip Strip;
            public bool ApplyLocation;
            public string SettingName;
        }

        private readonly List<RegisteredToolbar> _Toolbars = new List<RegisteredToolbar>();
        private ToolbarSettingsPage _ToolbarSettings;
        private ContextMenuStrip _GamePanelActionMenu;

        public GamePanel()
        {
            SettingsManagerChanged += GamePanel_SettingsManagerChanged;
        }

        /// <summary>
        /// Keys for a control that DefaultKeyboardHandling exempts from the game stay here while
        /// the dock panel tracks no active panel (as under Mono), which would make the main window
        /// take them as game keys.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (DockPanel?.ActiveContent == null && DefaultKeyboardHandling?.Any(x => x.ContainsFocus) == true)
                return false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Pages listed by the tab menu's Settings entry; they come from the settings manager.
        /// </summary>
        protected virtual IEnumerable<SettingsPage> SettingsPages => Enumerable.Empty<SettingsPage>();

        /// <summary>
        /// Pages listed by the tab menu's Theme entry; they come from the theme manager.
        /// </summary>
        protected virtual IEnumerable<SettingsPage> ThemePages => Enumerable.Empty<SettingsPage>();

        /// <summary>
        /// The type of page that holds this panel's toolbar settings; null for none. The page
        /// itself is requested from the settings manager (one per panel name), so a fresh instance
        /// only tells its type.
        /// </summary>
        protected virtual ToolbarSettingsPage CustomToolbarSettingsPage => null;

        /// <summary>
        /// Context menu of the panel's content area.
        /// </summary>
        protected ContextMenuStrip GamePanelActionMenu
        {
            get => _GamePanelActionMenu;
            set => _GamePanelActionMenu = gwContent.ContextMenuStrip = value;
        }

        /// <summary>
        /// Links a toolbar to the ToolbarDisplayStyles property named toolbarSettingName of the
        /// toolbar settings page; with applyLocation it also docks at the page's ToolbarLocation.
        /// </summary>
        protected void RegisterToolbar(ToolStrip toolStrip, bool applyLocation, string toolbarSettingName)
        {
            var toolbar = new RegisteredToolbar() { Strip = toolStrip, ApplyLocation = applyLocation, SettingName = toolbarSettingName };
            _Toolbars.Add(toolbar);

            // Active and inactive buttons show differently in that style.
            foreach (var button in toolStrip.Items.OfType<ToolStripButton>())
                button.CheckedChanged += (s, e) => ApplyToolbar(toolbar);

            ApplyToolbar(toolbar);
        }

        /// <summary>
        /// A view toolbar keeps its own display style and only follows the page's location.
        /// </summary>
        protected void RegisterViewToolbar(ToolStrip toolStrip, bool applyLocation = true)
        {
            RegisterToolbar(toolStrip, applyLocation, null);
        }

        protected override ContextMenuStrip CreateTabPageMenu()
        {
            var menu = base.CreateTabPageMenu();

            if (SettingsPages.Any() || CustomToolbarSettingsPage != null)
                AddSettingsMenuItem(menu, "Settings...", () => settingsManager, () => SettingsPages.Concat(new SettingsPage[] { _ToolbarSettings }));
            if (ThemePages.Any())
                AddSettingsMenuItem(menu, "Theme...", () => themeManager, () => ThemePages);

            return menu;
        }

        private void AddSettingsMenuItem(ContextMenuStrip menu, string text, Func<SettingsManager> manager, Func<IEnumerable<SettingsPage>> pages)
        {
            if (menu.Items.Count > 0)
                menu.Items.Add(new ToolStripSeparator());

            menu.Items.Add(text, null, (s, e) =>
            {
                if (manager() == null)
                    return;

                new GamePanelSettings()
                {
                    SettingsDisplay = manager().GetSettingsDisplay(pages().Where(x => x != null)),
                    FormBorderStyle = FormBorderStyle.SizableToolWindow,
                    Text = $"{Text} {text.TrimEnd('.')}",
                }.ShowCenterToParent(this);
            });
        }

        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            if (_ToolbarSettings != null)
            {
                _ToolbarSettings.SettingChanged -= ToolbarSettings_SettingChanged;
                _ToolbarSettings = null;
            }

            var pageType = CustomToolbarSettingsPage?.GetType();
            if (e.Type != ChangeTypes.Adding || pageType == null)
                return;

            // RequestSettingsPage<T> for the page's own type.
            _ToolbarSettings = (ToolbarSettingsPage)typeof(SettingsManager).GetMethod(nameof(SettingsManager.RequestSettingsPage))
                .MakeGenericMethod(pageType)
                .Invoke(e.Instance, new object[] { Name.ToLowerInvariant() + "toolbar", "Game Panel Toolbars", Text });
            _ToolbarSettings.SettingChanged += ToolbarSettings_SettingChanged;

            _Toolbars.ForEach(ApplyToolbar);
        }

        private void ToolbarSettings_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            _Toolbars.ForEach(ApplyToolbar);
        }

        private void ApplyToolbar(RegisteredToolbar toolbar)
        {
            if (_ToolbarSettings == null)
                return;

            // TabAlignment Top, Bottom, Left, Right are 0-3, DockStyle has them as 1-4.
            if (toolbar.ApplyLocation)
            {
                var dock = (DockStyle)((int)_ToolbarSettings.ToolbarLocation + 1);
                // Mono keeps a strip's size when it turns between horizontal and vertical, so it
                // gets its buttons' breadth here (AutoSize sets it again elsewhere).
                if ((dock <= DockStyle.Bottom) != (toolbar.Strip.Dock <= DockStyle.Bottom))
                {
                    var sizes = toolbar.Strip.Items.Cast<ToolStripItem>().Select(x => x.GetPreferredSize(Size.Empty) + toolbar.Strip.Padding.Size).DefaultIfEmpty(Size.Empty);
                    if (dock <= DockStyle.Bottom)
                        toolbar.Strip.Height = sizes.Max(x => x.Height) + 3;
                    else
                        toolbar.Strip.Width = sizes.Max(x => x.Width) + 3;
                }
                toolbar.Strip.Dock = dock;
            }

            if (!(_ToolbarSettings.GetType().GetProperty(toolbar.SettingName ?? string.Empty)?.GetValue(_ToolbarSettings)
                is ToolbarSettingsPage.ToolbarDisplayStyles style))
                return;

            toolbar.Strip.Visible = style != ToolbarSettingsPage.ToolbarDisplayStyles.Hidden;
            foreach (ToolStripItem item in toolbar.Strip.Items)
            {
                switch (style)
                {
                    case ToolbarSettingsPage.ToolbarDisplayStyles.Text: item.DisplayStyle = ToolStripItemDisplayStyle.Text; break;
                    case ToolbarSettingsPage.ToolbarDisplayStyles.Icon: item.DisplayStyle = ToolStripItemDisplayStyle.Image; break;
                    case ToolbarSettingsPage.ToolbarDisplayStyles.IconAndText: item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText; break;
                    case ToolbarSettingsPage.ToolbarDisplayStyles.ActiveAndInactive:
                        item.DisplayStyle = (item as ToolStripButton)?.Checked == true ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
                        break;
                }
            }
        }
    }
}
