// Stand-in for DockPanelSuite's VS2015 themes (package DockPanelSuite.ThemeVS2015), not that package:
// it is not served here, DockPanelSuite 3.1.1 holds no theme, and a DockPanel can't show without one.
// VS2015LightTheme, VS2015DarkTheme and VS2015BlueTheme are plain ThemeBase subclasses: a colour
// palette each, and one set of simple controls that draw panes' tabs, captions, auto-hide strips,
// dock indicators and the drag outline in the palette's colours.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// The package's VS2015 themes read their colours from a Visual Studio theme file; here each
    /// theme is just these eleven fixed colours, and palette entries that Initialize does not set
    /// are left unset.
    /// </summary>
    public class VS2015LightTheme : VS2015ThemeBase
    {
        public VS2015LightTheme() : base(0xEEEEF2, 0x1E1E1E, 0x007ACC, 0xFFFFFF, 0xE1E1E6, 0x444444, 0xC9DEF5, 0xCCCEDB, 0xEEEEF2, 0x1E1E1E, 0xF6F6F6) { }
    }

    public class VS2015DarkTheme : VS2015ThemeBase
    {
        public VS2015DarkTheme() : base(0x2D2D30, 0xF1F1F1, 0x007ACC, 0xFFFFFF, 0x3F3F46, 0xD0D0D0, 0x3E3E40, 0x434346, 0x2D2D30, 0xF1F1F1, 0x1B1B1C) { }
    }

    public class VS2015BlueTheme : VS2015ThemeBase
    {
        public VS2015BlueTheme() : base(0x293955, 0xFFFFFF, 0xFFF29D, 0x000000, 0x4D6082, 0xFFFFFF, 0x5B7199, 0x8E9BBC, 0xD6DBE9, 0x000000, 0xE9ECEE) { }
    }

    public abstract class VS2015ThemeBase : ThemeBase, IPaletteFactory
    {
        private readonly Color back, text, accent, accentText, inactive, inactiveText, hover, border, bar, barText, popup;

        protected VS2015ThemeBase(int back, int text, int accent, int accentText, int inactive, int inactiveText, int hover, int border, int bar, int barText, int popup)
        {
            static Color C(int rgb) => Color.FromArgb(255, Color.FromArgb(rgb));
            (this.back, this.text, this.accent, this.accentText, this.inactive, this.inactiveText) = (C(back), C(text), C(accent), C(accentText), C(inactive), C(inactiveText));
            (this.hover, this.border, this.bar, this.barText, this.popup) = (C(hover), C(border), C(bar), C(barText), C(popup));
            ColorPalette = new DockPanelColorPalette(this);
            ToolStripRenderer = new CheckRenderer(ColorPalette);
            Factories f = new Factories(this);
            Extender.AutoHideStripFactory = f;
            Extender.AutoHideWindowFactory = f;
            Extender.DockIndicatorFactory = f;
            Extender.DockOutlineFactory = f;
            Extender.DockPaneCaptionFactory = f;
            Extender.DockPaneSplitterControlFactory = f;
            Extender.DockPaneStripFactory = f;
            Extender.DockWindowFactory = f;
            Extender.PaneIndicatorFactory = f;
            Extender.PanelIndicatorFactory = f;
            Extender.WindowSplitterControlFactory = f;
        }

        void IPaletteFactory.Initialize(DockPanelColorPalette p)
        {
            static void H(HoveredButtonPalette h, Color background, Color glyph) { h.Background = h.Border = background; h.Glyph = glyph; }
            Color disabled = Color.FromArgb((text.R + popup.R) / 2, (text.G + popup.G) / 2, (text.B + popup.B) / 2);

            p.MainWindowActive.Background = back;
            var s = p.MainWindowStatusBarDefault;
            (s.Background, s.Text, s.Highlight, s.HighlightText, s.ResizeGrip, s.ResizeGripAccent) = (bar, barText, accent, accentText, border, bar);
            (p.AutoHideStripDefault.Background, p.AutoHideStripDefault.Border, p.AutoHideStripDefault.Text) = (back, border, text);
            (p.AutoHideStripHovered.Background, p.AutoHideStripHovered.Border, p.AutoHideStripHovered.Text) = (back, accent, accent);
            p.OverflowButtonDefault.Glyph = text;
            H(p.OverflowButtonHovered, hover, text);
            H(p.OverflowButtonPressed, accent, accentText);
            (p.TabSelectedActive.Background, p.TabSelectedActive.Button, p.TabSelectedActive.Text) = (accent, accentText, accentText);
            (p.TabSelectedInactive.Background, p.TabSelectedInactive.Button, p.TabSelectedInactive.Text) = (inactive, inactiveText, inactiveText);
            (p.TabUnselected.Background, p.TabUnselected.Text) = (back, text);
            (p.TabUnselectedHovered.Background, p.TabUnselectedHovered.Button, p.TabUnselectedHovered.Text) = (hover, text, text);
            H(p.TabButtonSelectedActiveHovered, hover, accentText);
            H(p.TabButtonSelectedActivePressed, hover, accentText);
            H(p.TabButtonSelectedInactiveHovered, hover, inactiveText);
            H(p.TabButtonSelectedInactivePressed, hover, inactiveText);
            H(p.TabButtonUnselectedTabHoveredButtonHovered, hover, text);
            H(p.TabButtonUnselectedTabHoveredButtonPressed, hover, text);
            var c = p.ToolWindowCaptionActive;
            (c.Background, c.Button, c.Grip, c.Text) = (accent, accentText, accentText, accentText);
            c = p.ToolWindowCaptionInactive;
            (c.Background, c.Button, c.Grip, c.Text) = (inactive, inactiveText, inactiveText, inactiveText);
            H(p.ToolWindowCaptionButtonActiveHovered, hover, accentText);
            H(p.ToolWindowCaptionButtonPressed, hover, accentText);
            H(p.ToolWindowCaptionButtonInactiveHovered, hover, inactiveText);
            (p.ToolWindowTabSelectedActive.Background, p.ToolWindowTabSelectedActive.Text) = (popup, barText);
            (p.ToolWindowTabSelectedInactive.Background, p.ToolWindowTabSelectedInactive.Text) = (popup, barText);
            (p.ToolWindowTabUnselected.Background, p.ToolWindowTabUnselected.Text) = (back, text);
            (p.ToolWindowTabUnselectedHovered.Background, p.ToolWindowTabUnselectedHovered.Text) = (hover, text);
            p.ToolWindowBorder = p.ToolWindowSeparator = border;
            var t = p.DockTarget;
            (t.Background, t.Border, t.ButtonBackground, t.ButtonBorder, t.GlyphBackground, t.GlyphArrow, t.GlyphBorder) = (back, border, popup, border, hover, accent, text);
            (p.CommandBarMenuDefault.Background, p.CommandBarMenuDefault.Text) = (bar, barText);
            var m = p.CommandBarMenuPopupDefault;
            (m.Arrow, m.BackgroundBottom, m.BackgroundTop, m.Border, m.Checkmark, m.CheckmarkBackground, m.IconBackground, m.Separator) = (barText, popup, popup, border, barText, hover, popup, border);
            (p.CommandBarMenuPopupDisabled.Checkmark, p.CommandBarMenuPopupDisabled.CheckmarkBackground, p.CommandBarMenuPopupDisabled.Text) = (disabled, popup, disabled);
            var mh = p.CommandBarMenuPopupHovered;
            (mh.Arrow, mh.Checkmark, mh.CheckmarkBackground, mh.ItemBackground, mh.Text) = (barText, barText, hover, hover, barText);
            var th = p.CommandBarMenuTopLevelHeaderHovered;
            (th.Background, th.Border, th.Text) = (hover, hover, barText);
            var b = p.CommandBarToolbarDefault;
            (b.Background, b.Border, b.Grip, b.OverflowButtonBackground, b.OverflowButtonGlyph, b.Separator, b.SeparatorAccent, b.Tray) = (bar, bar, border, bar, barText, border, bar, bar);
            (p.CommandBarToolbarButtonChecked.Background, p.CommandBarToolbarButtonChecked.Border, p.CommandBarToolbarButtonChecked.Text) = (hover, accent, barText);
            (p.CommandBarToolbarButtonCheckedHovered.Border, p.CommandBarToolbarButtonCheckedHovered.Text) = (accent, barText);
            p.CommandBarToolbarButtonDefault.Arrow = barText;
            (p.CommandBarToolbarButtonHovered.Arrow, p.CommandBarToolbarButtonHovered.Separator) = (barText, border);
            (p.CommandBarToolbarButtonPressed.Arrow, p.CommandBarToolbarButtonPressed.Background, p.CommandBarToolbarButtonPressed.Text) = (accentText, accent, accentText);
            (p.CommandBarToolbarOverflowHovered.Background, p.CommandBarToolbarOverflowHovered.Glyph) = (hover, barText);
            (p.CommandBarToolbarOverflowPressed.Background, p.CommandBarToolbarOverflowPressed.Glyph) = (accent, accentText);
        }

        /// <summary>Mono gives checked menu items without an image no check-mark image, which the
        /// renderer draws (recoloured from 4,2,4); this supplies one.</summary>
        private class CheckRenderer : VisualStudioToolStripRenderer
        {
            private static readonly Bitmap check = new Bitmap(16, 16);

            static CheckRenderer()
            {
                using Graphics g = Graphics.FromImage(check);
                using Pen pen = new Pen(Color.FromArgb(4, 2, 4), 2);
                g.DrawLines(pen, new[] { new Point(4, 8), new Point(7, 11), new Point(12, 4) });
            }

            public CheckRenderer(DockPanelColorPalette palette) : base(palette) { }

            protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e) =>
                base.OnRenderItemCheck(e.Image != null ? e : new ToolStripItemImageRenderEventArgs(e.Graphics, e.Item, check, e.ImageRectangle));
        }

        private const TextFormatFlags TextFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;

        private static DockPanelColorPalette Palette(DockPanel dockPanel) => dockPanel.Theme.ColorPalette;

        /// <summary>Every factory the dock panel asks its theme for.</summary>
        private class Factories : DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IDockIndicatorFactory,
            DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockWindowFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IWindowSplitterControlFactory
        {
            private readonly ThemeBase theme;

            public Factories(ThemeBase theme) => this.theme = theme;

            private Color Back => theme.ColorPalette.MainWindowActive.Background;

            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new AutoHideWindow(panel);
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            public DockOutlineBase CreateDockOutline() => new Outline(theme.ColorPalette.DockTarget.GlyphArrow);
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new Caption(pane);
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane) { BackColor = Back };
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new Strip(pane);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState) { BackColor = Back };
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new PaneIndicator(theme.ColorPalette.DockTarget);
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new PanelIndicator(style, theme.ColorPalette.DockTarget);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new Splitter(host) { BackColor = Back };
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        /// <summary>The splitter of a dock window or an auto-hide window: dragging it resizes the window.</summary>
        private class Splitter : SplitterBase
        {
            private readonly ISplitterHost host;

            public Splitter(ISplitterHost host) => this.host = host;

            protected override int SplitterSize => host.IsDockWindow ? host.DockPanel.Theme.Measures.SplitterSize : host.DockPanel.Theme.Measures.AutoHideSplitterSize;

            protected override void StartDrag() => host.DockPanel.BeginDrag(host, host.DragControl.RectangleToScreen(Bounds));
        }

        private class AutoHideWindow : DockPanel.AutoHideWindowControl
        {
            public AutoHideWindow(DockPanel dockPanel) : base(dockPanel) { }

            /// <summary>The splitter goes on the side facing the document area; only the active pane is shown.</summary>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                m_splitter.Dock = DockState switch
                {
                    DockState.DockLeftAutoHide => DockStyle.Right,
                    DockState.DockRightAutoHide => DockStyle.Left,
                    DockState.DockTopAutoHide => DockStyle.Bottom,
                    _ => DockStyle.Top,
                };
                Rectangle shown = DisplayingRectangle;
                foreach (Control c in Controls)
                {
                    if (c is DockPane pane)
                    {
                        pane.Bounds = pane == ActivePane ? shown : new Rectangle(-shown.Width, shown.Y, shown.Width, shown.Height);
                    }
                }
                base.OnLayout(levent);
            }
        }

        /// <summary>A flat caption with the pane's text, an auto-hide pin and a close button.</summary>
        private class Caption : DockPaneCaptionBase
        {
            private readonly GlyphButton close, pin;
            private bool closeShown, pinShown;

            /// <summary>
            /// The package's VS2015 caption also has an options button that opens the active
            /// content's tab context menu. This caption has only the pin and the close button, so
            /// that menu cannot be opened from here.
            /// </summary>
            public Caption(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
                close = new GlyphButton(true, (s, e) => DockPane.CloseActiveContent());
                pin = new GlyphButton(false, (s, e) => DockPane.DockState = DockHelper.ToggleAutoHideState(DockPane.DockState));
                Controls.Add(close);
                Controls.Add(pin);
            }

            protected override int MeasureHeight() => Math.Max(FontHeight, 16) + 6;

            protected override void OnRefreshChanges()
            {
                IDockContent content = DockPane.ActiveContent;
                close.Visible = closeShown = content != null && content.DockHandler.CloseButtonVisible;
                close.Enabled = content != null && content.DockHandler.CloseButton;
                pin.Visible = pinShown = !DockPane.IsFloat;
                PerformLayout();
                Invalidate(true);
            }

            protected override void OnLayout(LayoutEventArgs levent)
            {
                close.Location = new Point(Width - 20, (Height - 16) / 2);
                pin.Location = new Point(closeShown ? Width - 38 : Width - 20, close.Top);
                base.OnLayout(levent);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                DockPanelColorPalette p = Palette(DockPane.DockPanel);
                ToolWindowCaptionPalette c = DockPane.IsActivated ? p.ToolWindowCaptionActive : p.ToolWindowCaptionInactive;
                e.Graphics.Clear(c.Background);
                int right = pinShown ? pin.Left : closeShown ? close.Left : Width;
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 0, right - 6, Height), c.Text, TextFlags);
                foreach (Control b in Controls)
                {
                    b.BackColor = c.Background;
                    b.ForeColor = c.Button;
                }
            }
        }

        /// <summary>A 16x16 button drawing a close cross or a pin.</summary>
        private class GlyphButton : Control
        {
            private readonly bool isClose;

            public GlyphButton(bool isClose, EventHandler click)
            {
                this.isClose = isClose;
                Size = new Size(16, 16);
                Click += click;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                using Pen pen = new Pen(ForeColor, 1.5f);
                if (isClose)
                {
                    e.Graphics.DrawLine(pen, 4, 4, 11, 11);
                    e.Graphics.DrawLine(pen, 11, 4, 4, 11);
                }
                else
                {
                    e.Graphics.DrawRectangle(pen, 5, 3, 5, 6);
                    e.Graphics.DrawLine(pen, 3, 9, 12, 9);
                    e.Graphics.DrawLine(pen, 8, 9, 8, 13);
                }
            }
        }

        /// <summary>
        /// The tabs of a pane: documents on top with a close cross on the active tab, tool windows
        /// at the bottom and only when there are two or more. Tabs share out the width when it is short.
        /// </summary>
        private class Strip : DockPaneStripBase
        {
            public Strip(DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            private bool IsDocument => Appearance == DockPane.AppearanceStyle.Document;

            protected override int MeasureHeight() => !IsDocument && (Tabs.Count <= 1 || DockPane.IsAutoHide) ? 0 : FontHeight + 8;

            private Rectangle[] TabRectangles()
            {
                Rectangle[] r = new Rectangle[Tabs.Count];
                int total = 0;
                for (int i = 0; i < r.Length; i++)
                {
                    r[i].Width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText, Font).Width + (IsDocument ? 30 : 12);
                    total += r[i].Width;
                }
                for (int i = 0, x = 0; i < r.Length; x += r[i].Width, i++)
                {
                    r[i] = new Rectangle(x, 0, total > Width ? r[i].Width * Width / total : r[i].Width, Height);
                }
                return r;
            }

            private Rectangle CloseRectangle(Rectangle tab) => new Rectangle(tab.Right - 18, (tab.Height - 16) / 2, 16, 16);

            private bool OnClose(Point point)
            {
                int i = Tabs.IndexOf(DockPane.ActiveContent);
                return IsDocument && i >= 0 && DockPane.ActiveContent.DockHandler.CloseButtonVisible && CloseRectangle(TabRectangles()[i]).Contains(point);
            }

            protected override int HitTest(Point point)
            {
                if (OnClose(point))
                {
                    return -1;
                }
                return Array.FindIndex(TabRectangles(), r => r.Contains(point));
            }

            protected override Rectangle GetTabBounds(Tab tab) => TabRectangles()[Tabs.IndexOf(tab)];

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(TabRectangles()[index]));
                return path;
            }

            /// <summary>
            /// In the package, EnsureTabVisible scrolls the document tabs so the given content's
            /// tab comes into view, and an overflow button lists the tabs that do not fit. Here it
            /// only repaints: TabRectangles shrinks every tab to fit the width instead, so no tab
            /// is ever scrolled out of view.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) => Invalidate();

            protected override void OnRefreshChanges() => Invalidate();

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                if (e.Button == MouseButtons.Left && OnClose(e.Location) && DockPane.ActiveContent.DockHandler.CloseButton)
                {
                    DockPane.CloseActiveContent();
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                DockPanelColorPalette p = Palette(DockPane.DockPanel);
                e.Graphics.Clear(IsDocument ? p.MainWindowActive.Background : p.ToolWindowTabUnselected.Background);
                Rectangle[] r = TabRectangles();
                for (int i = 0; i < r.Length; i++)
                {
                    IDockContent content = Tabs[i].Content;
                    bool selected = content == DockPane.ActiveContent;
                    (Color back, Color text) = (IsDocument, selected, DockPane.IsActivated) switch
                    {
                        (true, true, true) => (p.TabSelectedActive.Background, p.TabSelectedActive.Text),
                        (true, true, false) => (p.TabSelectedInactive.Background, p.TabSelectedInactive.Text),
                        (true, false, _) => (p.TabUnselected.Background, p.TabUnselected.Text),
                        (false, true, true) => (p.ToolWindowTabSelectedActive.Background, p.ToolWindowTabSelectedActive.Text),
                        (false, true, false) => (p.ToolWindowTabSelectedInactive.Background, p.ToolWindowTabSelectedInactive.Text),
                        _ => (p.ToolWindowTabUnselected.Background, p.ToolWindowTabUnselected.Text),
                    };
                    using (SolidBrush brush = new SolidBrush(back))
                    {
                        e.Graphics.FillRectangle(brush, r[i]);
                    }
                    Rectangle textArea = new Rectangle(r[i].X + 6, 0, r[i].Width - (IsDocument ? 26 : 8), Height);
                    TextRenderer.DrawText(e.Graphics, content.DockHandler.TabText, Font, textArea, text, TextFlags);
                    if (IsDocument && selected && content.DockHandler.CloseButtonVisible)
                    {
                        using Pen pen = new Pen(text, 1.5f);
                        Rectangle c = CloseRectangle(r[i]);
                        e.Graphics.DrawLine(pen, c.X + 4, c.Y + 4, c.X + 11, c.Y + 11);
                        e.Graphics.DrawLine(pen, c.X + 11, c.Y + 4, c.X + 4, c.Y + 11);
                    }
                }
            }
        }

        /// <summary>The tabs of auto-hidden panes along the dock panel's edges.</summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            private static readonly DockState[] States = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };

            public AutoHideStrip(DockPanel panel) : base(panel)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => FontHeight + 8;

            /// <summary>
            /// The strip spans the whole dock panel and relies on its Region to show only the edges;
            /// where a Region does not clip a child window (Mono), it must stay behind the dock
            /// windows, so it goes back whenever the dock panel lays out.
            /// </summary>
            protected override void OnParentChanged(EventArgs e)
            {
                base.OnParentChanged(e);
                if (Parent != null)
                {
                    Parent.Layout += (s, a) =>
                    {
                        if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1)
                        {
                            SendToBack();
                        }
                    };
                }
            }

            private IEnumerable<(Tab tab, Rectangle bounds, bool vertical)> TabRectangles()
            {
                foreach (DockState state in States)
                {
                    Rectangle strip = GetTabStripRectangle(state);
                    bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                    int at = vertical ? strip.Top : strip.Left;
                    PaneCollection panes = GetPanes(state);
                    for (int i = 0; i < panes.Count; i++, at += 8)
                    {
                        TabCollection tabs = panes[i].AutoHideTabs;
                        for (int j = 0; j < tabs.Count; j++)
                        {
                            int length = TextRenderer.MeasureText(tabs[j].Content.DockHandler.TabText, Font).Width + 12;
                            yield return (tabs[j], vertical ? new Rectangle(strip.X, at, strip.Width, length) : new Rectangle(at, strip.Y, length, strip.Height), vertical);
                            at += length + 2;
                        }
                    }
                }
            }

            protected override IDockContent HitTest(Point point)
            {
                foreach (var t in TabRectangles())
                {
                    if (t.bounds.Contains(point))
                    {
                        return t.tab.Content;
                    }
                }
                return null;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach (var t in TabRectangles())
                {
                    if (t.tab == tab)
                    {
                        return t.bounds;
                    }
                }
                return Rectangle.Empty;
            }

            protected override void OnRefreshChanges() => Invalidate();

            protected override void OnPaint(PaintEventArgs e)
            {
                AutoHideStripPalette p = Palette(DockPanel).AutoHideStripDefault;
                e.Graphics.Clear(p.Background);
                using SolidBrush bar = new SolidBrush(p.Border);
                foreach (var t in TabRectangles())
                {
                    Rectangle r = t.bounds;
                    e.Graphics.FillRectangle(bar, t.vertical ? new Rectangle(r.X + (r.X == 0 ? 0 : r.Width - 4), r.Y, 4, r.Height) : new Rectangle(r.X, r.Y + (r.Y == 0 ? 0 : r.Height - 4), r.Width, 4));
                    if (t.vertical)
                    {
                        // Vertical text: draw across a rotated graphics
                        e.Graphics.TranslateTransform(r.Right, r.Y);
                        e.Graphics.RotateTransform(90);
                        r = new Rectangle(0, 0, r.Height, r.Width);
                    }
                    TextRenderer.DrawText(e.Graphics, t.tab.Content.DockHandler.TabText, Font, Rectangle.Inflate(r, -6, 0), p.Text, TextFlags);
                    e.Graphics.ResetTransform();
                }
            }
        }

        /// <summary>Draws one dock target button: a frame with the part it docks to filled in.</summary>
        private static void DrawTarget(Graphics g, Rectangle r, DockStyle dock, bool hot, DockTargetPalette p)
        {
            using (SolidBrush back = new SolidBrush(hot ? p.GlyphBackground : p.ButtonBackground))
            {
                g.FillRectangle(back, r);
            }
            using Pen border = new Pen(p.ButtonBorder), glyph = new Pen(p.GlyphBorder);
            g.DrawRectangle(border, r.X, r.Y, r.Width - 1, r.Height - 1);
            Rectangle inner = Rectangle.Inflate(r, -7, -7);
            g.DrawRectangle(glyph, inner);
            int w = inner.Width / 2, h = inner.Height / 2;
            Rectangle part = dock switch
            {
                DockStyle.Left => new Rectangle(inner.X, inner.Y, w, inner.Height),
                DockStyle.Right => new Rectangle(inner.X + w, inner.Y, inner.Width - w, inner.Height),
                DockStyle.Top => new Rectangle(inner.X, inner.Y, inner.Width, h),
                DockStyle.Bottom => new Rectangle(inner.X, inner.Y + h, inner.Width, inner.Height - h),
                _ => inner,
            };
            using SolidBrush arrow = new SolidBrush(p.GlyphArrow);
            g.FillRectangle(arrow, part);
        }

        /// <summary>A dock target at an edge of the dock panel.</summary>
        private class PanelIndicator : Control, DockPanel.IPanelIndicator
        {
            private readonly DockStyle dock;
            private readonly DockTargetPalette palette;
            private DockStyle status;

            public PanelIndicator(DockStyle dock, DockTargetPalette palette)
            {
                (this.dock, this.palette) = (dock, palette);
                Size = new Size(32, 32);
            }

            public DockStyle Status
            {
                get => status;
                set { status = value; Invalidate(); }
            }

            public DockStyle HitTest(Point pt) => Visible && ClientRectangle.Contains(PointToClient(pt)) ? dock : DockStyle.None;

            protected override void OnPaint(PaintEventArgs e) => DrawTarget(e.Graphics, ClientRectangle, dock, status == dock, palette);
        }

        /// <summary>The cross of five dock targets over a pane.</summary>
        private class PaneIndicator : Control, DockPanel.IPaneIndicator
        {
            private const int Cell = 32;
            private static readonly (DockStyle dock, int x, int y)[] Cells =
                { (DockStyle.Top, 1, 0), (DockStyle.Left, 0, 1), (DockStyle.Fill, 1, 1), (DockStyle.Right, 2, 1), (DockStyle.Bottom, 1, 2) };
            private readonly DockTargetPalette palette;
            private DockStyle status;

            public PaneIndicator(DockTargetPalette palette)
            {
                this.palette = palette;
                Size = new Size(3 * Cell, 3 * Cell);
                Region = new Region(DisplayingGraphicsPath);
            }

            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    GraphicsPath path = new GraphicsPath();
                    foreach (var c in Cells)
                    {
                        path.AddRectangle(new Rectangle(c.x * Cell, c.y * Cell, Cell, Cell));
                    }
                    return path;
                }
            }

            public DockStyle Status
            {
                get => status;
                set { status = value; Invalidate(); }
            }

            public DockStyle HitTest(Point pt)
            {
                Point p = PointToClient(pt);
                foreach (var c in Cells)
                {
                    if (Visible && new Rectangle(c.x * Cell, c.y * Cell, Cell, Cell).Contains(p))
                    {
                        return c.dock;
                    }
                }
                return DockStyle.None;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (var c in Cells)
                {
                    DrawTarget(e.Graphics, new Rectangle(c.x * Cell, c.y * Cell, Cell, Cell), c.dock, status == c.dock, palette);
                }
            }
        }

        /// <summary>While dragging, a frame around where the dragged content would go.</summary>
        private class Outline : DockOutlineBase
        {
            private readonly DragForm form;

            public Outline(Color colour)
            {
                form = new DragForm { BackColor = colour };
            }

            protected override void OnShow()
            {
                Rectangle r = FloatWindowBounds;
                if (DockTo != null)
                {
                    r = DockTo.RectangleToScreen(DockTo.ClientRectangle);
                    int part = DockTo is DockPanel ? 4 : 2;
                    r = Dock switch
                    {
                        DockStyle.Left => new Rectangle(r.X, r.Y, r.Width / part, r.Height),
                        DockStyle.Right => new Rectangle(r.Right - r.Width / part, r.Y, r.Width / part, r.Height),
                        DockStyle.Top => new Rectangle(r.X, r.Y, r.Width, r.Height / part),
                        DockStyle.Bottom => new Rectangle(r.X, r.Bottom - r.Height / part, r.Width, r.Height / part),
                        _ => r,
                    };
                }
                form.Bounds = r;
                Region frame = new Region(new Rectangle(Point.Empty, r.Size));
                frame.Exclude(Rectangle.Inflate(new Rectangle(Point.Empty, r.Size), -4, -4));
                form.Region = frame;
                form.Show(false);
            }

            protected override void OnClose() => form.Close();
        }
    }
}
