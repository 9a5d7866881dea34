/*
 * Shows the latest map sent by the game server as a grid of coloured cells in a dockable panel.
 * When a game instance is attached, the panel subscribes to its map messages, and each message
 * replaces the stored map and triggers a repaint. Depending on the settings page obtained when a
 * settings manager is attached, a message can also show the panel. Painting scales the grid to the
 * largest whole-pixel square cell that fits, centres it, and colours each cell from its data byte.
 * The player's cell blinks, driven by a one-second timer. The Clear action and a panel clear both
 * drop the map, so the control paints black.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using Common.Settings;
using Common.WinForms.ActionMenuHelper;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Utility.Controls;
using RenmeFen.DockClient.Properties;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using WeifenLuo.WinFormsUI.Docking;
using System.ComponentModel.Composition;
using System.Drawing.Drawing2D;
using RenmeFen.ServerInterface.Definitions.NewClient;
using TheBlackRoom.Gfx.Extensions;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GamePanels.MagicMapPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelMagicMap : GamePanel
    {
        /// <summary>
        /// Pixels removed from each side of the control before the map is fitted.
        /// </summary>
        private const int MapControlOffset = 3;
        /// <summary>
        /// The last map received. Null means there is nothing to draw.
        /// </summary>
        private MagicMapEventArgs _magicMap;
        /// <summary>
        /// Blink phase, toggled each timer tick. The player cell is highlighted only while this is
        /// true.
        /// </summary>
        private bool _Blink;

        private GenericActionMenuHelper<SelectableControl, Object>
            _controlActionHelper;

        /// <summary>
        /// Null from the time the settings manager is removed until another one is added.
        /// </summary>
        private GameSettingsMagicMap gsMagicMap;

        private System.ComponentModel.IContainer components;
        private SelectableControl mapControl1;
        private Timer timerBlink;

        public GamePanelMagicMap()
        {
            InitializeComponent();

            GameInstanceChanged += GamePanel_GameInstanceChanged;
            SettingsManagerChanged += GamePanel_SettingsManagerChanged;

            // The map control is always reported as the selected item, so the actions are always
            // available.
            _controlActionHelper = new GenericActionMenuHelper<SelectableControl, Object>(mapControl1);
            _controlActionHelper.GetIsItemSelected +=
                (s, e) => { e.IsItemSelected = true; };
            _controlActionHelper.GetSelectedItem +=
                (s, e) => { e.SelectedItem = mapControl1; };
            // Clear, also bound to Delete, drops the stored map so the next paint fills the
            // control black.
            _controlActionHelper.AddAction("Clear", null,
                mapControl =>
                {
                    _magicMap = null;
                    mapControl1.Invalidate();
                }, ActionShortcuts.Delete);
        }

        public override Image ToolMenuImage => Resources.Treemap_16x;
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.None;

        protected override IEnumerable<SettingsPage> SettingsPages
        {
            get
            {
                return new SettingsPage[]
                {
                    gsMagicMap
                };
            }
        }

        /// <summary>
        /// Subscribing on add and unsubscribing on remove makes sure that only attached instances
        /// push maps into this panel.
        /// </summary>
        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.ServerToClient.MagicMap += ServerToClient_MagicMap;
                    break;
                case ChangeTypes.Removing:
                    e.Instance.ServerToClient.MagicMap -= ServerToClient_MagicMap;
                    break;
            }
        }

        /// <summary>
        /// The settings page is requested under the "magicmap" key each time a settings manager is
        /// attached.
        /// </summary>
        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<Common.Settings.SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    gsMagicMap = e.Instance.RequestSettingsPage<GameSettingsMagicMap>("magicmap", null, null);
                    break;
                case ChangeTypes.Removing:
                    gsMagicMap = null;
                    break;
            }
        }

        protected override IEnumerable<Control> ApplyThemeBackgroundColour
            => base.ApplyThemeBackgroundColour.Concat(mapControl1);

        protected override IEnumerable<Control> ApplyThemeForegroundColour
            => base.ApplyThemeForegroundColour.Concat(mapControl1);

        protected override IEnumerable<Control> ApplyThemeFont
            => base.ApplyThemeFont.Concat(mapControl1);

        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip
            => base.ApplyThemeToolStrip.Concat(_controlActionHelper.ActionMenu);

        /// <summary>
        /// Every clear type discards the map; the flags are not inspected.
        /// </summary>
        protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
        {
            _magicMap = null;
            mapControl1.Invalidate();
        }

        /// <summary>
        /// May run off the UI thread, so Show is marshalled through UIThread.
        /// </summary>
        private void ServerToClient_MagicMap(object sender, MagicMapEventArgs e)
        {
            _magicMap = e;
            mapControl1.Invalidate();
            if (gsMagicMap.AutoShowPanel)
                this.UIThread(() => Show());
        }

        private void GamePanelMap_SizeChanged(object sender, EventArgs e)
        {
            mapControl1.Invalidate();
        }

        /// <summary>
        /// The flag still toggles while the panel is hidden, but repaints happen only when it is
        /// visible.
        /// </summary>
        private void timerBlink_Tick(object sender, EventArgs e)
        {
            _Blink = !_Blink;
            if (!IsHidden)
                mapControl1.Invalidate();
        }

        /// <summary>
        /// Maps a colour code to a display colour. Any code not listed, including Black, gives
        /// Color.Black.
        /// </summary>
        public static Color GetNDIColor(NewDrawInfo ndiColor)
        {
            Color c;
            switch (ndiColor)
            {
                case NewDrawInfo.White:
                    c = Color.Gainsboro;
                    break;
                case NewDrawInfo.Navy:
                    c = Color.Navy;
                    break;
                case NewDrawInfo.Red:
                    c = Color.Red;
                    break;
                case NewDrawInfo.Orange:
                    c = Color.Orange;
                    break;
                case NewDrawInfo.Blue:
                    c = Color.DodgerBlue;
                    break;
                case NewDrawInfo.DarkOrange:
                    c = Color.DarkOrange;
                    break;
                case NewDrawInfo.Green:
                    c = Color.SeaGreen;
                    break;
                case NewDrawInfo.LightGreen:
                    c = Color.DarkSeaGreen;
                    break;
                case NewDrawInfo.Grey:
                    c = Color.Gray;
                    break;
                case NewDrawInfo.Brown:
                    c = Color.Sienna;
                    break;
                case NewDrawInfo.Gold:
                    c = Color.Gold;
                    break;
                case NewDrawInfo.Tan:
                    c = Color.Khaki;
                    break;
                default:
                    c = Color.Black;
                    break;
            }
            return c;
        }

        private void mapControl_Paint(object sender, PaintEventArgs e)
        {
            // The map is read once, since a new one can be stored from the network thread while
            // this paints. With no map yet, the whole control is filled black and nothing else is
            // drawn.
            var magicMap = _magicMap;
            if ((magicMap is null))
            {
                e.Graphics.FillRectangle(Brushes.Black, mapControl1.ClientRectangle);
                return;
            }

            var MapBounds = mapControl1.ClientRectangle;
            MapBounds.Inflate(-MapControlOffset, -MapControlOffset);

            // Example: a 534x411 control shrinks to 528x405. For a 40x30 map, xs = floor(528/40) =
            // 13 and ys = floor(405/30) = 13. A map with more cells than pixels gives a scale of
            // 0.
            int xs = (int) (Math.Floor((MapBounds.Width / (float) magicMap.Width)));
            int ys = (int) (Math.Floor((MapBounds.Height / (float) magicMap.Height)));
            // Using the smaller scale for both axes keeps the cells square.
            xs = ys = Math.Min(xs, ys);

            MapBounds.Width = magicMap.Width * xs;
            MapBounds.Height = magicMap.Height * ys;
            // Continuing the example, the map is 520x390 pixels at X = 267 - 260 = 7 and Y = 205 -
            // 195 = 10.
            MapBounds.X = (mapControl1.ClientRectangle.Width / 2) - MapBounds.Width / 2;
            MapBounds.Y = (mapControl1.ClientRectangle.Height / 2) - MapBounds.Height / 2;

            // Only the invalidated part of the map area is cleared. The margin outside the map is
            // not painted here.
            var CanvasBounds = e.ClipRectangle;
            CanvasBounds.Intersect(MapBounds);

            e.Graphics.FillRectangle(Brushes.Black, CanvasBounds);
            e.Graphics.DrawRectangle(Pens.SlateGray, MapBounds.X, MapBounds.Y, MapBounds.Width + 1, MapBounds.Height + 1);

            // The clip stops cell drawing from spilling outside the map area.
            e.Graphics.SetClip(MapBounds, CombineMode.Replace);

            // Index into MapData, read row by row. It advances for every cell, including skipped
            // ones, so it stays aligned with x and y.
            var k = 0;
            for (int y = 0; y < magicMap.Height; y++)
            {
                for (int x = 0; x < magicMap.Width; x++)
                {
                    var CellCanvas = new Rectangle(x * xs + MapBounds.X,
                        y * ys + MapBounds.Y, xs, ys);

                    // Cells outside the invalidated region are skipped, so a partial repaint does
                    // not redraw the whole grid.
                    if (e.ClipRectangle.IntersectsWith(CellCanvas))
                    {
                        // The low four bits of the cell byte select the colour.
                        var ndiColor = (NewDrawInfo) (magicMap.MapData[k] & 0xf);
                        // When the blink flag is on, the player's cell is filled blue and
                        // outlined.
                        bool IsPlayerPos = (x == magicMap.PlayerX && y == magicMap.PlayerY) && _Blink;
                        using (var brush = new SolidBrush(IsPlayerPos ? Color.Blue : GetNDIColor(ndiColor)))
                        {
                            e.Graphics.FillRectangle(brush, CellCanvas);
                        }

                        // The rectangle is reduced before outlining because GDI+ DrawRectangle
                        // covers one pixel past the width and height.
                        CellCanvas.Shrink(0, 0, 1, 1);
                        // A cell is outlined when bit 0x40 is set or it is the blinking player
                        // cell. A white pen is used on black cells so the outline stays visible.
                        if (((magicMap.MapData[k] & 0x40) != 0) | IsPlayerPos)
                            e.Graphics.DrawRectangle(ndiColor == NewDrawInfo.Black ? Pens.White : Pens.Black,
                                CellCanvas);
                    }

                    k++;
                }
            }
        }

        /// <summary>
        /// The components container owns the blink timer, so disposing it stops the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The map control fills the content area and the blink timer starts enabled at 1000 ms.
        /// The panel starts hidden, floats when shown and hides rather than closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mapControl1 = new RenmeFen.DockClient.Core.Utility.Controls.SelectableControl();
            this.timerBlink = new System.Windows.Forms.Timer(this.components);
            this.gwContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // gwContent
            // 
            this.gwContent.Controls.Add(this.mapControl1);
            this.gwContent.Size = new System.Drawing.Size(534, 411);
            // 
            // mapControl1
            // 
            this.mapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapControl1.Location = new System.Drawing.Point(0, 0);
            this.mapControl1.Name = "mapControl1";
            this.mapControl1.Size = new System.Drawing.Size(534, 411);
            this.mapControl1.TabIndex = 0;
            this.mapControl1.Text = "mapControl1";
            this.mapControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.mapControl_Paint);
            // 
            // timerBlink
            // 
            this.timerBlink.Enabled = true;
            this.timerBlink.Interval = 1000;
            this.timerBlink.Tick += new System.EventHandler(this.timerBlink_Tick);
            // 
            // GamePanelMagicMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 411);
            this.HideOnClose = true;
            this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Hidden;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GamePanelMagicMap";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "Magic Map";
            this.SizeChanged += new System.EventHandler(this.GamePanelMap_SizeChanged);
            this.gwContent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
