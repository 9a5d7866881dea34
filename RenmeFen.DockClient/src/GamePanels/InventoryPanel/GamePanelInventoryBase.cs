using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using Common.Settings;
using Common.WinForms.ActionMenuHelper;

using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.ItemManagement;

using TheBlackRoom.WinForms.Controls;
using TheBlackRoom.WinForms.Extensions;
using TheBlackRoom.WinForms.Helpers.ListBoxHelpers;

namespace RenmeFen.DockClient.GamePanels.InventoryPanel
{
    /// <summary>
    /// A list of the items of one place (the player's inventory, what the player wears, the
    /// ground, the open container) with their faces, styled by the inventory settings and theme
    /// pages, a find toolbar, a filter/sort and take/drop toolbar, item actions (apply, examine,
    /// take or drop, lock, mark) and items as drag sources.
    /// </summary>
    public class GamePanelInventoryBase : GamePanel
    {
        public enum InventoryTypes
        {
            Player,
            Equipment,
            Ground,
            Container,
        }

        /// <summary>
        /// Each value is listed by its name in the Sort drop-down.
        /// </summary>
        private enum SortTypes { Type, Name, Weight }

        private enum FilterTypes { All, Applied, Unapplied, Locked, Unpaid, Magic, Cursed, Unidentified }

        protected ExtendedToolStrip tsInventory = new ExtendedToolStrip();
        protected ExtendedToolStrip tsFind = new ExtendedToolStrip();
        protected ListBox lbItems = new ListBox();
        protected NumericUpDown udNrof = new NumericUpDown();

        private ToolStripButton tsbToggleFind = new ToolStripButton("Find");
        private ToolStripButton tsbTakeDrop = new ToolStripButton();
        private ToolStripControlHost tschNrof;
        private ToolStripDropDownButton tsddSort = new ToolStripDropDownButton("Sort");
        private ToolStripDropDownButton tsddFilter = new ToolStripDropDownButton("Filter");
        private ToolStripLabel tslWeight = new ToolStripLabel();
        private ToolStripComboBox tscbFind = new ToolStripComboBox();
        private ToolTip ttItems = new ToolTip();
        private ListBoxActionMenuHelper<Item> itemActions;

        private GameSettingsInventoryDisplay gsInventoryDisplay;
        private GameSettingsInventoryItems gsInventoryItems;
        private GameSettingsInventoryThemeItems gsInventoryTheme;

        private InventoryTypes _InventoryType;
        private SortTypes sortType = SortTypes.Type;
        private FilterTypes filterType = FilterTypes.All;
        /// <summary>
        /// 0 or 1: set by RefreshItems through Interlocked, cleared when RefreshNow starts.
        /// </summary>
        private int refreshPending;
        /// <summary>
        /// Point.Empty means no drag is armed.
        /// </summary>
        private Point dragStart;
        /// <summary>
        /// The row whose tooltip is set (-1 for none); the tip is only reset when the hovered row
        /// changes.
        /// </summary>
        private int toolTipIndex = -1;
        /// <summary>
        /// Whether the panel was visible at the previous dock state change.
        /// </summary>
        private bool wasShown;

        public GamePanelInventoryBase()
        {
            HideOnClose = true;
            ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;

            lbItems.Name = nameof(lbItems);
            lbItems.Dock = DockStyle.Fill;
            lbItems.BorderStyle = BorderStyle.None;
            lbItems.IntegralHeight = false;
            lbItems.DrawMode = DrawMode.OwnerDrawFixed;
            // The starting row height, until ApplySettings sets it from DisplaySize.
            lbItems.ItemHeight = 32;
            // Under one row high, Mono's list can scroll past its last item and then throws on focus
            // (ApplySettings keeps it one row of the size in use).
            lbItems.MinimumSize = new Size(0, 32);
            lbItems.DrawItem += lbItems_DrawItem;
            lbItems.MouseDown += lbItems_MouseDown;
            lbItems.MouseMove += lbItems_MouseMove;
            lbItems.MouseWheel += lbItems_MouseWheel;
            // Mono leaves a list that was briefly small (the panels laid out anew on a theme change)
            // scrolled to its selected item, with no scrollbar to get back once all items fit.
            lbItems.Resize += (s, e) => { if (lbItems.Items.Count * lbItems.ItemHeight <= lbItems.ClientSize.Height) lbItems.TopIndex = 0; };

            // 0 means all; see the tooltip below.
            udNrof.Maximum = 100000;
            // A minimum width, as Mono shrinks a hosted control to its preferred width.
            udNrof.MinimumSize = new Size(60, 0);
            // Mono lays the box's text over its arrows, and a panel's new window keeps a copy of the
            // old text there: put first, the text takes only what the arrows leave.
            udNrof.Controls.SetChildIndex(udNrof.Controls[1], 0);
            // Mono's box takes typed text only on Enter: the number counts as it is typed.
            udNrof.TextChanged += (s, e) => { if (decimal.TryParse(udNrof.Text, out decimal n) && n >= udNrof.Minimum && n <= udNrof.Maximum) udNrof.Value = n; };
            // Kept off the overflow, where Mono shows a hosted control as an empty slot.
            tschNrof = new ToolStripControlHost(udNrof) { ToolTipText = "Number of items to take or drop (0 = all)", Overflow = ToolStripItemOverflow.Never };
            tsbTakeDrop.Click += (s, e) => TakeDrop(SelectedItem);
            tsbToggleFind.CheckOnClick = true;
            // The list is rebuilt because Matches uses the find text only while the find bar is
            // shown.
            tsbToggleFind.CheckedChanged += (s, e) => { tsFind.Visible = tsbToggleFind.Checked; RefreshItems(); };
            foreach (SortTypes sort in Enum.GetValues(typeof(SortTypes)))
                tsddSort.DropDownItems.Add(sort.ToString(), null, (s, e) => { sortType = sort; RefreshItems(); });
            foreach (FilterTypes filter in Enum.GetValues(typeof(FilterTypes)))
                tsddFilter.DropDownItems.Add(filter.ToString(), null, (s, e) => { filterType = filter; RefreshItems(); });
            tslWeight.Alignment = ToolStripItemAlignment.Right;
            tslWeight.Available = false;
            tsInventory.Items.AddRange(new ToolStripItem[] { tsbToggleFind, tsbTakeDrop, tschNrof, tsddSort, tsddFilter, tslWeight });

            tscbFind.AutoSize = false;
            tscbFind.Width = 200;
            tscbFind.TextChanged += (s, e) => RefreshItems();
            tscbFind.KeyDown += tscbFind_KeyDown;
            tsFind.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Find:"), tscbFind });
            tsFind.Visible = false;

            // WinForms docks the last added control first: tsInventory sits on top, tsFind under
            // it, and the fill list, added first, gets what is left.
            gwContent.Controls.Add(lbItems);
            gwContent.Controls.Add(tsFind);
            gwContent.Controls.Add(tsInventory);

            itemActions = new ListBoxActionMenuHelper<Item>(lbItems);
            itemActions.AddAction("Apply", null, ApplyItem, ActionShortcuts.DoubleLeftClick);
            itemActions.AddAction("Examine", null, ExamineItem, ActionShortcuts.Alt | ActionShortcuts.X);
            itemActions.AddAction("Take / Drop", null, TakeDrop, ActionShortcuts.None);
            itemActions.AddAction("Lock / Unlock", null, LockItem, ActionShortcuts.None);
            itemActions.AddAction("Mark", null, MarkItem, ActionShortcuts.None);

            // The buttons have text only (no images), so the toolbars follow only the page's
            // location, not its display styles.
            RegisterViewToolbar(tsInventory);
            RegisterViewToolbar(tsFind);

            // Set after the toolbar is built, as the setter changes tsbTakeDrop's text and
            // refreshes the list.
            InventoryType = InventoryTypes.Player;
            GameInstanceChanged += GamePanel_GameInstanceChanged;
            SettingsManagerChanged += GamePanel_SettingsManagerChanged;
            ThemeManagerChanged += GamePanel_ThemeManagerChanged;
        }

        #region Properties
        public InventoryTypes InventoryType
        {
            get { return _InventoryType; }
            set
            {
                _InventoryType = value;
                Text = value == InventoryTypes.Player ? "Inventory" : value.ToString();
                // Ground and Container lists take to the player; Player and Equipment lists drop.
                tsbTakeDrop.Text = value == InventoryTypes.Ground || value == InventoryTypes.Container ? "Take" : "Drop";
                RefreshItems();
            }
        }

        /// <summary>
        /// Shows the total weight of the listed items on the toolbar.
        /// </summary>
        public bool ShowPlayerWeight
        {
            // Available, not Visible: Visible reads false while the toolbar itself is hidden, but
            // Available keeps the setting.
            get { return tslWeight.Available; }
            set { tslWeight.Available = value; }
        }

        public bool ShowToolbarFilterSort
        {
            get { return tsddSort.Available; }
            set { tsddSort.Available = tsddFilter.Available = value; }
        }

        public bool ShowToolbarTakeDrop
        {
            get { return tsbTakeDrop.Available; }
            set { tsbTakeDrop.Available = tschNrof.Available = value; }
        }

        public bool ShowToolbarToggleFind
        {
            get { return tsbToggleFind.Available; }
            set
            {
                tsbToggleFind.Available = value;
                // Unchecking hides the find bar and, through CheckedChanged, drops the find text
                // from the filter.
                if (!value)
                    tsbToggleFind.Checked = false;
            }
        }

        protected override ToolbarSettingsPage CustomToolbarSettingsPage => new InventoryToolbarSettingsPage();

        /// <summary>
        /// A page is null until a settings manager is added and after it is removed.
        /// </summary>
        protected override IEnumerable<SettingsPage> SettingsPages =>
            new SettingsPage[] { gsInventoryDisplay, gsInventoryItems }.Where(x => x != null);

        protected override IEnumerable<SettingsPage> ThemePages =>
            new SettingsPage[] { gsInventoryTheme }.Where(x => x != null);

        protected override IEnumerable<Control> ApplyThemeBackgroundColour => base.ApplyThemeBackgroundColour.Concat(new Control[] { lbItems });
        protected override IEnumerable<Control> ApplyThemeForegroundColour => base.ApplyThemeForegroundColour.Concat(new Control[] { lbItems });
        protected override IEnumerable<Control> ApplyThemeFont => base.ApplyThemeFont.Concat(new Control[] { lbItems });
        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip => base.ApplyThemeToolStrip.Concat(new ToolStrip[] { tsInventory, tsFind, itemActions.ActionMenu });

        public override IEnumerable<Control> DefaultKeyboardHandling
        {
            get { yield return tsFind; yield return udNrof; }
        }

        private Item SelectedItem => lbItems.SelectedItem as Item;
        #endregion

        #region Instance and settings
        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    // Attached on Adding and detached on Removing, so a removed game instance no
                    // longer rebuilds this list.
                    e.Instance.ItemManager.DataChanged += ItemManager_DataChanged;
                    RefreshItems();
                    break;

                case ChangeTypes.Removing:
                    e.Instance.ItemManager.DataChanged -= ItemManager_DataChanged;
                    break;
            }
        }

        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    gsInventoryDisplay = e.Instance.RequestSettingsPage<GameSettingsInventoryDisplay>("inventorydisplay");
                    gsInventoryItems = e.Instance.RequestSettingsPage<GameSettingsInventoryItems>("inventoryitems");
                    gsInventoryDisplay.SettingChanged += Settings_SettingChanged;
                    gsInventoryItems.SettingChanged += Settings_SettingChanged;
                    ApplySettings();
                    break;

                case ChangeTypes.Removing:
                    gsInventoryDisplay.SettingChanged -= Settings_SettingChanged;
                    gsInventoryItems.SettingChanged -= Settings_SettingChanged;
                    gsInventoryDisplay = null;
                    gsInventoryItems = null;
                    break;
            }
        }

        private void GamePanel_ThemeManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    gsInventoryTheme = e.Instance.RequestSettingsPage<GameSettingsInventoryThemeItems>(GameSettingsInventoryThemeItems.ID);
                    gsInventoryTheme.SettingChanged += Settings_SettingChanged;
                    break;

                case ChangeTypes.Removing:
                    gsInventoryTheme.SettingChanged -= Settings_SettingChanged;
                    gsInventoryTheme = null;
                    break;
            }
        }

        private void Settings_SettingChanged(object sender, SettingChangedEventArgs e)
        {
            ApplySettings();
        }

        private void ApplySettings()
        {
            // These steps touch controls, so they run on the UI thread.
            this.UIThread(() =>
            {
                if (gsInventoryItems != null)
                {
                    lbItems.ItemHeight = (int)gsInventoryItems.DisplaySize;
                    lbItems.MinimumSize = new Size(0, lbItems.ItemHeight);
                }
                if (gsInventoryDisplay != null && !gsInventoryDisplay.ShowItemToolTips)
                    ttItems.SetToolTip(lbItems, null);
                lbItems.Invalidate();
            });
            // Any change in the settings can change which items are listed and in what order.
            RefreshItems();
        }
        #endregion

        #region Item list
        private void ItemManager_DataChanged(object sender, DataUpdatedEventArgs<Item> e)
        {
            if (e.Modification != DataModificationTypes.MultiCommandStart)
                RefreshItems();
        }

        /// <summary>
        /// The items this panel lists, in list order (contents of an open container follow it
        /// when InlineContainedItems is set).
        /// </summary>
        protected IEnumerable<Item> ListedItems()
        {
            if (gameInstance == null)
                return Enumerable.Empty<Item>();

            var all = gameInstance.ItemManager.ToList();
            // Only the first open item counts as the open container.
            var open = all.FirstOrDefault(x => x.IsOpen);
            IEnumerable<Item> items;
            switch (InventoryType)
            {
                case InventoryTypes.Equipment:
                    // Equipment lists the applied items carried directly by the player.
                    items = all.Where(x => x.Location == ItemLocations.Player && !x.IsInContainer && x.IsApplied);
                    break;
                case InventoryTypes.Ground:
                    items = all.Where(x => x.Location == ItemLocations.Ground && !x.IsInContainer);
                    break;
                case InventoryTypes.Container:
                    // Container lists what is inside the open container, and nothing while none is
                    // open.
                    items = all.Where(x => open != null && x.LocationTag == open.Tag);
                    break;
                default:
                    items = all.Where(x => x.Location == ItemLocations.Player && !x.IsInContainer);
                    break;
            }

            // The filter runs before the sort, and the result is fixed in a list before contents
            // are inlined.
            items = Sort(items.Where(Matches)).ToList();
            // Inlining applies to the Player, Equipment and Ground lists. The contents show only
            // if the open container itself is listed, and they are filtered and sorted like the
            // outer items.
            if (open != null && InventoryType != InventoryTypes.Container && gsInventoryDisplay?.InlineContainedItems == true)
            {
                var inner = Sort(all.Where(x => x.LocationTag == open.Tag && Matches(x))).ToList();
                // For A, an open bag B holding x and y, and C, the list is A, B, x, y, C.
                items = items.SelectMany(x => x == open ? new[] { x }.Concat(inner) : new[] { x });
            }
            return items;
        }

        private IEnumerable<Item> Sort(IEnumerable<Item> items)
        {
            switch (sortType)
            {
                case SortTypes.Name:
                    return items.OrderBy(x => x.Name, StringComparer.CurrentCultureIgnoreCase);
                case SortTypes.Weight:
                    // Heaviest stack first, with a count of 0 treated as 1. Five items of 2 weigh
                    // 10 and come before one item of 8.
                    return items.OrderByDescending(x => x.Weight * Math.Max(1, x.NumberOf));
                default:
                    // Type order is the client type, then the name within each type.
                    return items.OrderBy(x => x.ClientType).ThenBy(x => x.Name, StringComparer.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// The filter drop-down and the find text (plain or, by setting, a regular expression).
        /// </summary>
        private bool Matches(Item item)
        {
            switch (filterType)
            {
                case FilterTypes.Applied: if (!item.IsApplied) return false; break;
                case FilterTypes.Unapplied: if (item.IsApplied) return false; break;
                case FilterTypes.Locked: if ((item.Flags & ItemFlags.Locked) == 0) return false; break;
                case FilterTypes.Unpaid: if ((item.Flags & ItemFlags.Unpaid) == 0) return false; break;
                case FilterTypes.Magic: if ((item.Flags & ItemFlags.Magic) == 0) return false; break;
                // The Cursed filter also keeps damned items.
                case FilterTypes.Cursed: if ((item.Flags & (ItemFlags.Cursed | ItemFlags.Damned)) == 0) return false; break;
                case FilterTypes.Unidentified: if ((item.Flags & ItemFlags.Unidentified) == 0) return false; break;
            }

            var find = tsbToggleFind.Checked ? tscbFind.Text : string.Empty;
            if (string.IsNullOrEmpty(find))
                return true;
            if (gsInventoryDisplay?.RegexSearch == true)
            {
                // An unfinished or invalid pattern (such as "[" while typing) makes Regex throw
                // ArgumentException. The item then matches, so the list does not empty.
                try { return Regex.IsMatch(item.NameCase, find, RegexOptions.IgnoreCase); }
                catch (ArgumentException) { return true; }
            }
            // Plain text matches as a case-insensitive substring of the name.
            return item.NameCase.IndexOf(find, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Rebuilds the list on the UI thread, once for any number of changes that arrive before
        /// it runs.
        /// </summary>
        protected void RefreshItems()
        {
            // Only the call that turns 0 into 1 queues a rebuild; calls before it runs find 1 and
            // return.
            if (Interlocked.Exchange(ref refreshPending, 1) == 0)
                this.UIThread(RefreshNow);
        }

        private void RefreshNow()
        {
            // Cleared before the items are read, so a change during the rebuild queues another
            // one.
            refreshPending = 0;
            // The selection is kept by Tag, not by reference.
            var selected = SelectedItem?.Tag;
            var items = ListedItems().ToArray();
            // The scroll position is restored only if it is still within the new list.
            int top = lbItems.TopIndex;

            lbItems.BeginUpdate();
            lbItems.Items.Clear();
            lbItems.Items.AddRange(items);
            var reselect = items.FirstOrDefault(x => x.Tag == selected);
            if (reselect != null)
                lbItems.SelectedItem = reselect;
            if (top < lbItems.Items.Count)
                lbItems.TopIndex = top;
            lbItems.EndUpdate();
            lbItems.Invalidate();

            // Items inside a container are left out of the total.
            tslWeight.Text = $"{items.Where(x => x.HasWeight && !x.IsInContainer).Sum(x => x.Weight * Math.Max(1, x.NumberOf)):n2} kg";

            // The container panel shows while a container is open, and closing the panel closes
            // the container (OnDockStateChanged).
            if (InventoryType == InventoryTypes.Container && DockPanel != null && gameInstance != null && gsInventoryDisplay?.UseContainerPanel != false)
            {
                bool open = gameInstance.ItemManager.HasOpenContainer;
                if (open && !DockStateVisible)
                    Show();
                else if (!open && DockStateVisible)
                    Hide();
            }
        }

        /// <summary>
        /// Only a shown Container panel that is hidden has been closed: a layout load (a theme
        /// change too) first takes every panel off the dock panel, and the open container stays
        /// open.
        /// </summary>
        protected override void OnDockStateChanged(EventArgs e)
        {
            base.OnDockStateChanged(e);
            // wasShown limits this to a panel that was visible before. Applying the open container
            // closes it, as the summary above describes.
            if (InventoryType == InventoryTypes.Container && DockState == WeifenLuo.WinFormsUI.Docking.DockState.Hidden && wasShown && gameInstance != null)
            {
                var open = gameInstance.ItemManager.FirstOrDefault(x => x.IsOpen);
                if (open != null)
                    gameInstance.ClientToServer.SendProtocolApply((int)open.Tag);
            }
            // Updated after the check, so the next change compares with this state.
            wasShown = DockStateVisible;
        }

        /// <summary>
        /// The Container panel shows the open container again, whatever the layout held.
        /// </summary>
        public override void AfterLoadLayout()
        {
            base.AfterLoadLayout();
            RefreshItems();
        }

        private void tscbFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;

            // The search is kept on top of the recent ones, as many as the setting allows.
            var find = tscbFind.Text;
            if (find.Length > 0)
            {
                tscbFind.Items.Remove(find);
                tscbFind.Items.Insert(0, find);
                // The cap is SavedFindRecents (10 without settings, 0 if negative). With a cap of
                // 3 and a, b, c listed, entering d leaves d, a, b.
                while (tscbFind.Items.Count > Math.Max(0, gsInventoryDisplay?.SavedFindRecents ?? 10))
                    tscbFind.Items.RemoveAt(tscbFind.Items.Count - 1);
                tscbFind.Text = find;
            }
            // Enter is consumed here, so no other handler acts on it.
            e.Handled = e.SuppressKeyPress = true;
        }
        #endregion

        #region Actions
        protected void ApplyItem(Item item) => gameInstance.ClientToServer.SendProtocolApply((int)item.Tag);

        protected void ExamineItem(Item item) => gameInstance.ClientToServer.SendProtocolExamine((int)item.Tag);

        /// <summary>
        /// Locks an unlocked item and unlocks a locked one.
        /// </summary>
        protected void LockItem(Item item) => gameInstance.ClientToServer.SendProtocolLock((item.Flags & ItemFlags.Locked) == 0, item.Tag);

        protected void MarkItem(Item item) => gameInstance.ClientToServer.SendProtocolMark(item.Tag);

        /// <summary>
        /// The General settings page, whose Gameplay Tweaks the take and drop actions follow.
        /// </summary>
        protected GameSettings.GameSettingsGeneral gsGeneral => settingsManager.RequestSettingsPage<GameSettings.GameSettingsGeneral>(GameSettings.GameSettingsGeneral.ID);

        /// <summary>
        /// Always true, so a reminder can end an &amp;&amp; chain that then reports the action as
        /// blocked.
        /// </summary>
        protected bool Remind(string text)
        {
            gameInstance.MessageManager.AddClientMessage(text, MsgSubTypeClient.Notice);
            return true;
        }

        /// <summary>
        /// True (with the reminder shown) when a take from the ground must not be sent: Pickup
        /// Items Into Container is off and a ground container is open.
        /// </summary>
        protected bool RemindCloseGroundContainer() => !gsGeneral.PickupItemsIntoContainer && gameInstance.ItemManager.Any(x => x.IsOpen && x.IsOnGround)
            && Remind("Cannot pick up with open ground container: close the container before picking up the item");

        /// <summary>
        /// True (with the reminder shown) when a drop must not be sent: Empty Containers on Drop is
        /// off and a dropped item is a readied or open container (client types below 100).
        /// </summary>
        protected bool RemindUnapplyContainer(Func<Item, bool> dropped) => !gsGeneral.EmptyContainersOnDrop && gameInstance.ItemManager.Any(x => dropped(x) && x.ClientType < 100 && (x.IsApplied || x.IsOpen))
            && Remind("Cannot drop readied or open container: unapply the container before dropping");

        /// <summary>
        /// Ground items go to the player, the player's to the ground (or the open container, for
        /// what is not in it), container items to the player; the count is udNrof (0 = all).
        /// </summary>
        protected void TakeDrop(Item item)
        {
            if (item == null || gameInstance == null)
                return;
            // Items inside a container skip both checks. A ground item checks for an open ground
            // container; any other item checks whether it is itself a readied or open container.
            if (!item.IsInContainer && (item.IsOnGround ? RemindCloseGroundContainer() : RemindUnapplyContainer(x => x == item)))
                return;

            uint to = 0;
            // Ground items and items in a container go to the player.
            if (item.Location == ItemLocations.Ground || item.IsInContainer)
                to = gameInstance.PlayerManager.Player.Tag;
            else
                to = gameInstance.ItemManager.FirstOrDefault(x => x.IsOpen && x.Tag != item.Tag)?.Tag ?? 0;

            gameInstance.ClientToServer.SendProtocolMove((int)to, (int)item.Tag, (int)udNrof.Value);
        }

        /// <summary>
        /// Items are dragged as Item (quick keys and keybinds take them as apply commands); the
        /// GTK mouse bindings make left click examine and right click take/drop, with the context
        /// menu on shift right click.
        /// </summary>
        private void lbItems_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press arms a drag.
            dragStart = e.Button == MouseButtons.Left ? e.Location : Point.Empty;

            if (gsInventoryDisplay?.AlternateMouseBindings != true)
                return;

            int index = lbItems.IndexFromPoint(e.Location);
            if (index < 0)
                return;
            // The row under the pointer is selected first, so the action and the context menu act
            // on it.
            lbItems.SelectedIndex = index;
            var item = SelectedItem;

            // Clicks == 1 keeps the second press of a double click, which applies, from examining
            // again.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
                ExamineItem(item);
            else if (e.Button == MouseButtons.Right && ModifierKeys != Keys.Shift)
            {
                TakeDrop(item);
                // The menu is taken off for this press and put back once it is handled, so a plain
                // right click takes or drops without opening it.
                lbItems.ContextMenuStrip = null;
                BeginInvoke(new MethodInvoker(() => lbItems.ContextMenuStrip = itemActions.ActionMenu));
            }
        }

        private void lbItems_MouseMove(object sender, MouseEventArgs e)
        {
            int index = lbItems.IndexFromPoint(e.Location);
            if (index != toolTipIndex)
            {
                toolTipIndex = index;
                // No tip is shown off the rows (index -1) or with tooltips off; without settings,
                // tips show.
                var tip = index >= 0 && gsInventoryDisplay?.ShowItemToolTips != false ? ItemToolTipText((Item)lbItems.Items[index]) : null;
                ttItems.SetToolTip(lbItems, tip);
            }

            if (e.Button != MouseButtons.Left || dragStart == Point.Empty)
                return;

            var drag = SystemInformation.DragSize;
            // A drag starts only once the pointer leaves the system drag rectangle around the
            // press.
            if (Math.Abs(e.X - dragStart.X) < drag.Width && Math.Abs(e.Y - dragStart.Y) < drag.Height)
                return;

            dragStart = Point.Empty;
            if (SelectedItem is Item item)
                lbItems.DoDragDrop(item, DragDropEffects.Link | DragDropEffects.Move);
        }

        private void lbItems_MouseWheel(object sender, MouseEventArgs e)
        {
            if (gsInventoryDisplay?.MouseWheelScrollAmount != ListBoxMouseWheelScrollAmounts.Single)
                return;

            // One row per wheel notch; Handled stops the list's own scroll of several rows.
            lbItems.TopIndex = Math.Max(0, lbItems.TopIndex - Math.Sign(e.Delta));
            if (e is HandledMouseEventArgs he)
                he.Handled = true;
        }
        #endregion

        #region Drawing
        /// <summary>
        /// FlagNames and FlagValues are parallel: the same length, in the same order.
        /// </summary>
        private static readonly string[] FlagNames = { "unidentified", "read", "blessed", "unpaid", "magic", "cursed", "damned", "open", "no pick", "locked" };
        private static readonly ItemFlags[] FlagValues = { ItemFlags.Unidentified, ItemFlags.Read, ItemFlags.Blessed, ItemFlags.Unpaid, ItemFlags.Magic,
            ItemFlags.Cursed, ItemFlags.Damned, ItemFlags.Open, ItemFlags.NoPick, ItemFlags.Locked };

        private static string FlagsText(Item item, ItemFlags skip)
        {
            var flags = new List<string>();
            // skip hides the flags it names; AppliedMask also hides "applied".
            if (item.IsApplied && (skip & ItemFlags.AppliedMask) == 0)
                flags.Add("applied");
            for (int i = 0; i < FlagValues.Length; i++)
            {
                if ((item.Flags & FlagValues[i]) != 0 && (skip & FlagValues[i]) == 0)
                    flags.Add(FlagNames[i]);
            }
            // An applied, cursed item gives "(applied, cursed)"; an item with no shown flags gives
            // an empty string.
            return flags.Count == 0 ? string.Empty : $"({string.Join(", ", flags)})";
        }

        /// <summary>
        /// The values the format settings name: {0}=Name {1}=PluralName {2}=NumberOf
        /// {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight
        /// {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=FlagsNoApply
        /// {13}=FlagsNoApplyNoPick.
        /// </summary>
        private static object[] FormatValues(Item item)
        {
            var words = new[] { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve" };
            // Counts up to twelve are spelled out: 3 gives "three", 15 gives "15".
            string inWords = item.NumberOf < words.Length ? words[item.NumberOf] : item.NumberOf.ToString();
            return new object[] { item.Name, item.NamePlural, item.NumberOf, inWords,
                item.NumberOf > 1 ? item.NumberOf.ToString() : string.Empty, item.NumberOf > 1 ? inWords : string.Empty,
                item.Weight, item.Weight * Math.Max(1, item.NumberOf), item.Tag, item.Location,
                FlagsText(item, ItemFlags.None), FlagsText(item, ItemFlags.NoPick), FlagsText(item, ItemFlags.AppliedMask),
                FlagsText(item, ItemFlags.AppliedMask | ItemFlags.NoPick) };
        }

        private static string Format(string format, object[] values, string fallback)
        {
            if (string.IsNullOrEmpty(format))
                return fallback;
            // A format naming a value that is not there, such as "{20}", throws FormatException
            // and falls back, so painting does not fail.
            try { return string.Format(format, values); }
            catch (FormatException) { return fallback; }
        }

        /// <summary>
        /// The theme's colour, font style and text format of each flag the item has, later flags
        /// over earlier ones (transparent colours and empty formats leave the earlier choice).
        /// </summary>
        private string StyleItem(Item item, string name, ref Color colour, ref FontStyle style)
        {
            var t = gsInventoryTheme;
            if (t == null)
                return name;

            var styles = new[]
            {
                Tuple.Create(item.IsApplied, t.AppliedItemForeColor, t.AppliedItemFontStyle, t.AppliedItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Unidentified) != 0, t.UnidentifiedItemForeColor, t.UnidentifiedItemFontStyle, t.UnidentifiedItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Read) != 0, t.ReadItemForeColor, t.ReadItemFontStyle, t.ReadItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Blessed) != 0, t.BlessedItemForeColor, t.BlessedItemFontStyle, t.BlessedItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Magic) != 0, t.MagicItemForeColor, t.MagicItemFontStyle, t.MagicItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Cursed) != 0, t.CursedItemForeColor, t.CursedItemFontStyle, t.CursedItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Damned) != 0, t.DamnedItemForeColor, t.DamnedItemFontStyle, t.DamnedItemTextFormat),
                Tuple.Create(item.IsOpen, t.OpenItemForeColor, t.OpenItemFontStyle, t.OpenItemTextFormat),
                Tuple.Create(item.IsNoPick, t.UntakeableItemForeColor, t.UntakeableItemFontStyle, t.UntakeableItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Locked) != 0, t.LockedItemForeColor, t.LockedItemFontStyle, t.LockedItemTextFormat),
                Tuple.Create((item.Flags & ItemFlags.Unpaid) != 0, t.UnpaidItemForeColor, t.UnpaidItemFontStyle, t.UnpaidItemTextFormat),
            };
            // Later flags win the colour, font styles add up, and text formats wrap the earlier
            // result. An applied format "{0} *" and a cursed format "[{0}]" turn "sword" into
            // "[sword *]".
            foreach (var s in styles.Where(x => x.Item1))
            {
                if (s.Item2.A != 0)
                    colour = s.Item2;
                style |= (FontStyle)s.Item3;
                name = Format(s.Item4, new object[] { name }, name);
            }
            return name;
        }

        private string ItemText(Item item, ref Color colour, ref FontStyle style)
        {
            var values = FormatValues(item);
            string name = item.NumberOf > 1
                ? Format(gsInventoryItems?.ItemPluralFormat, values, $"{item.NumberOf} {item.NamePlural}")
                : Format(gsInventoryItems?.ItemNameFormat, values, item.Name);
            name = StyleItem(item, name, ref colour, ref style);

            if (gsInventoryItems?.DisplayProperties == GameSettingsInventoryItems.ItemPropertyStyles.Text)
                name += " " + Format(gsInventoryItems.FlagsFormat, values, FlagsText(item, ItemFlags.None));
            if (gsInventoryItems?.DisplayClientType == true)
                name += $" [{item.ClientType}]";
            // Trim drops the trailing space when the flags text is empty.
            return name.Trim();
        }

        private string ItemToolTipText(Item item)
        {
            var text = $"{(item.NumberOf > 1 ? $"{item.NumberOf} {item.NamePlural}" : item.Name)} {FlagsText(item, ItemFlags.None)}".Trim();
            if (item.HasWeight)
                text += $"\n{item.Weight * Math.Max(1, item.NumberOf):n2} kg";
            return text;
        }

        private void lbItems_DrawItem(object sender, DrawItemEventArgs e)
        {
            // A list can ask to draw index -1, as when it is empty.
            if (e.Index < 0 || e.Index >= lbItems.Items.Count || !(lbItems.Items[e.Index] is Item item))
                return;

            e.DrawBackground();
            var bounds = e.Bounds;
            // Contents inlined under their container are indented by half a row.
            if (item.IsInContainer && InventoryType != InventoryTypes.Container)
            {
                bounds.X += bounds.Height / 2;
                bounds.Width -= bounds.Height / 2;
            }

            // The callback repaints the list once a face that is not loaded yet arrives.
            var face = gameInstance?.FaceManager.GetFace(item.Face, f => lbItems.UIThread(lbItems.Invalidate), true);
            if (face != null)
            {
                // The face fits a square one row high and keeps its aspect ratio. A 64x32 face in
                // a 32-pixel row scales by 0.5 to 32x16 and is centred vertically.
                float scale = Math.Min((float)bounds.Height / face.Height, (float)bounds.Height / face.Width);
                e.Graphics.DrawImage(face, bounds.X, bounds.Y + (bounds.Height - face.Height * scale) / 2, face.Width * scale, face.Height * scale);
            }
            // The text starts after the face square and a 4-pixel gap, even when no face is drawn.
            bounds.X += bounds.Height + 4;
            bounds.Width -= bounds.Height + 4;

            // A selected row starts in the highlight text colour; a theme colour can still replace
            // it.
            var colour = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : lbItems.ForeColor;
            var style = FontStyle.Regular;
            var text = ItemText(item, ref colour, ref style);
            float zoom = gsInventoryItems?.ZoomFactor ?? 1.0f;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;

            if (item.HasWeight && gsInventoryItems?.DisplayWeight != false)
            {
                var weight = Format(gsInventoryItems?.WeightFormat, FormatValues(item), $"{item.Weight * Math.Max(1, item.NumberOf):n2} kg");
                TextRenderer.DrawText(e.Graphics, weight, e.Font, bounds, colour, flags | TextFormatFlags.Right);
                // The weight is drawn at the right, and the name's box is narrowed by its width,
                // so the name's ellipsis stops before it.
                bounds.Width -= TextRenderer.MeasureText(weight, e.Font).Width;
            }

            // The zoom scales the font (at least 1), and the theme's styles are added to the list
            // font's style.
            using (var font = new Font(e.Font.FontFamily, Math.Max(1, e.Font.Size * zoom), e.Font.Style | style))
                TextRenderer.DrawText(e.Graphics, text, font, bounds, colour, flags);

            e.DrawFocusRectangle();
        }
        #endregion
    }
}
