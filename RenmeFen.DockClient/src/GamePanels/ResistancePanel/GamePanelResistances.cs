/*
 * Shows the character's resistance stats in a dockable list view that follows live server stat
 * messages. When a game instance is attached, its Stats, BeginStats and EndStats events feed
 * ServerToClient_Stats, which adds, updates or removes one row per resistance stat. Each row
 * carries a Resistance object in its Tag, and every row lookup depends on it. BeginStats and
 * EndStats bracket a batch through the smart updater. The ShowAllResistances setting decides
 * whether zero values stay listed, and changing it reruns DisplayResistances to fill or prune the
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.WinForms.Extensions;
using TheBlackRoom.WinForms.Controls;
using WeifenLuo.WinFormsUI.Docking;
using Common.Settings;
using Common.WinForms;
using Common.WinForms.ListViewDisplayHelper;
using Common.WinForms.ActionMenuHelper;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.DockClient.Core.Utility.Forms;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Protocol.MessageHandler;

namespace RenmeFen.DockClient.GamePanels.ResistancePanel
{
    /// <summary>
    /// A docked panel for displaying resistances
    /// </summary>
    [Export(typeof(GamePanelBase))]
    public partial class GamePanelResistances : GamePanel
    {
        /// <summary>
        /// Range of stat values that hold resistances
        /// </summary>
        const int FirstResistanceStat = (int)CharacterStats.ResistStart;
        /// <summary>
        /// Both bounds are inclusive: a stat counts as a resistance when its numeric value lies
        /// from FirstResistanceStat through LastResistanceStat, and both the live filter and the
        /// fill loop in DisplayResistances use this range.
        /// </summary>
        const int LastResistanceStat = (int)CharacterStats.ResistEnd;

        /// <summary>
        /// Builds the view, sort and group menus for lvResistances and saves or restores their
        /// state for the custom layout.
        /// </summary>
        ListViewDisplayHelper listViewHelper;
        /// <summary>
        /// Holds the item actions, such as the double-click description, and exposes their menu for
        /// theming.
        /// </summary>
        ListViewActionMenuHelper listViewActions;

        /// <summary>
        /// Created in the constructor. Its begin and end callbacks run BeginUpdate and EndUpdate on
        /// the UI thread, and its condition callback returns false while the panel is hidden. Stat
        /// batches drive it, and each list change calls NotifyUpdate first.
        /// </summary>
        SmartControlUpdater<ListView> lvResistancesUpdater;
        /// <summary>
        /// Receives the window theme in ThemeChanged and applies it to the list view.
        /// </summary>
        GameSettingsThemeListViewThemeHelper listViewThemeHelper;

        public GamePanelResistances()
        {
            // InitializeComponent must run first, because every later step uses the
            // designer-created controls.
            InitializeComponent();

            // Subscribing here lets the panel hook into server events and settings as soon as an
            // instance or settings manager is attached.
            GameInstanceChanged += GamePanel_GameInstanceChanged;
            SettingsManagerChanged += GamePanel_SettingsManagerChanged;

            lvResistances.SetDoubleBuffered(true);
            // This overrides the designer value, so tooltips stay off, but ToolTipText is still
            // set on each row and read by the Show Description action.
            lvResistances.ShowItemToolTips = false;

            listViewHelper = new ListViewDisplayHelper(lvResistances);
            listViewActions = new ListViewActionMenuHelper(lvResistances);
            listViewThemeHelper = new GameSettingsThemeListViewThemeHelper(lvResistances);

            // The menus must be filled before the toolbar code below reads ViewContextMenu,
            // SorterContextMenu and GrouperContextMenu.
            SetupListViewHelper();
            SetupActions();

            // Smart updater
            lvResistancesUpdater = new SmartControlUpdater<ListView>(lvResistances,
                c =>
                {
                    // BeginUpdate
                    c.UIThread(() => c.BeginUpdate());
                },
                c =>
                {
                    // EndUpdate
                    c.UIThread(() => c.EndUpdate());
                },
                c => !IsHidden); // ConditionalCheck

            // Each toolbar button is hidden when the helper built no menu for it. Otherwise the
            // button takes that menu as its drop-down, and the view button also shows the icon of
            // the current view.
            if (listViewHelper.ViewContextMenu == null)
            {
                tssbView.Visible = false;
            }
            else
            {
                tssbView.DropDown = listViewHelper.ViewContextMenu;
                tssbView.Image = listViewHelper.CurrentViewMenuItem?.Image;
            }
            
            if (listViewHelper.SorterContextMenu == null)
            {
                tsddbSort.Visible = false;
            }
            else
            {
                tsddbSort.DropDown = listViewHelper.SorterContextMenu;
            }

            if (listViewHelper.GrouperContextMenu == null)
            {
                tsddbGroup.Visible = false;
            }
            else
            {
                tsddbGroup.DropDown = listViewHelper.GrouperContextMenu;
            }

            // tsView is registered with the base panel and is also themed through
            // ApplyThemeToolStrip.
            RegisterViewToolbar(tsView, true);
        }

        /// <summary>
        /// This icon marks the panel's menu entry. The toolbar shows it without text because
        /// ToolBarDisplayStyle is Image.
        /// </summary>
        public override Image ToolMenuImage
        {
            get { return Properties.Resources.Shield_16x; }
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            get { return ToolStripItemDisplayStyle.Image; }
        }

        /// <summary>
        /// Panel has associated game setting pages
        /// </summary>
        protected override IEnumerable<SettingsPage> SettingsPages
        {
            get
            {
                // Returns whatever page GamePanel_SettingsManagerChanged last stored in the field.
                return new SettingsPage[] { gsResistanceDisplay };
            }
        }

        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            // The same three handlers are added for an attached instance and removed for a
            // detached one, so a removed instance stops updating this list.
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.ServerToClient.Stats += ServerToClient_Stats;
                    e.Instance.ServerToClient.BeginStats += ServerToClient_BeginStats;
                    e.Instance.ServerToClient.EndStats += ServerToClient_EndStats;
                    break;
                case ChangeTypes.Removing:
                    e.Instance.ServerToClient.Stats -= ServerToClient_Stats;
                    e.Instance.ServerToClient.BeginStats -= ServerToClient_BeginStats;
                    e.Instance.ServerToClient.EndStats -= ServerToClient_EndStats;
                    break;
            }
        }
              
        protected override void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
        {
            base.ThemeChanged(theme, e);

            // The theme is passed on after the base panel's own handling, so the helper can
            // restyle the list view.
            listViewThemeHelper.Theme = theme;
        }

        protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
        {
            // The list is cleared through UIThread. ClearTypes is not consulted, so every clear
            // empties the whole list.
            lvResistances.UIThread(() => lvResistances.Items.Clear());
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Only the Details view has columns to stretch, so the last column is resized to fill
            // the width there.
            if (lvResistances.View == View.Details)
            {
                lvResistances.AutoResizeLastColumn();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // A size change can arrive before the list view field is set, so a null list is
            // skipped.
            if (lvResistances == null) return;

            if (lvResistances.View == View.Details)
            {
                lvResistances.AutoResizeLastColumn();
            }
        }

        private void tssbView_ButtonClick(object sender, EventArgs e)
        {
            // Cycle to next view

            var tssb = sender as ToolStripSplitButton;
            if (tssb == null)
            {
                return;
            }

            // CycleView returns the menu item of the newly chosen view. When it returns null, the
            // button keeps its old icon.
            var tsmi = listViewHelper.CycleView();
            if (tsmi != null)
            {
                tssb.Image = tsmi.Image;
            }
        }

        private void tssbView_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Set button image to clicked item's image

            var tssb = sender as ToolStripSplitButton;
            if (tssb == null)
            {
                return;
            }

            // Keeps the split button's icon matching the view picked from its drop-down.
            tssb.Image = e.ClickedItem.Image;
        }

        private void LvResistances_ViewChanged(object sender, ViewEventArgs e)
        {
            // Layout fixes are applied again on every view change: the last column is stretched in
            // Details, and grouped small-icon columns are fixed in SmallIcon.
            if (e.View == View.Details)
            {
                lvResistances.AutoResizeLastColumn();
            }
            else if (e.View == View.SmallIcon)
            {
                lvResistances.FixGroupedSmallIconColumns();
            }
        }


        #region ServerToClient Event Handlers
        private void ServerToClient_EndStats(object sender, EventArgs e)
        {
            // Closes the batch opened by BeginStats; the updater's end callback ends the list
            // update on the UI thread.
            lvResistancesUpdater.EndUpdate();
        }

        private void ServerToClient_BeginStats(object sender, EventArgs e)
        {
            // A stat batch starts here, and the updater is opened so that the Stats events which
            // follow fall under one BeginUpdate/EndUpdate pair.
            lvResistancesUpdater.BeginUpdate();
        }

        private void ServerToClient_Stats(object sender, StatEventArgs e)
        {
            // Filter out non-resistance stats
            if ((int)e.Stat < FirstResistanceStat || (int)e.Stat > LastResistanceStat)
            {
                // Non-resistance stats arrive on the same event and are ignored here.
                return;
            }

            // A resistance is listed when the setting asks for all of them or its value is not
            // zero, so only zero values are hidden unless ShowAllResistances is on.
            var showResistance = gsResistanceDisplay.ShowAllResistances || e.ValueInt16 != 0;

            // The list is read and changed only on the UI thread; showResistance is worked out
            // before that switch.
            lvResistances.UIThread(() =>
            {
                // The existing row is found by the stat stored in its Tag; rows without a
                // Resistance tag never match.
                var item = lvResistances.Items
                    .OfType<ListViewItem>()
                    .FirstOrDefault(x =>
                    {
                        Resistance r = x.Tag as Resistance;
                        return r != null && r.Stat == e.Stat;
                    });

                // There are three outcomes: a missing row with a listed value is added, an
                // existing row whose value is now hidden is removed, and any other row gets its
                // value updated. For example, with ShowAllResistances off, a value of 0 for an
                // unlisted stat adds nothing, while 0 for a listed stat removes its row.
                if (item == null)
                {
                    // This resistance wasn't in the list previously. Add it if it's non-zero value.

                    if (showResistance)
                    {
                        // About to make a list change
                        lvResistancesUpdater.NotifyUpdate();

                        // Create a Resistance item for this stat
                        Resistance r = new Resistance
                        {
                            Stat = e.Stat,
                            Value = e.ValueInt16
                        };

                        // Create a list item for the resistance
                        item = r.CreateListViewItem();

                        // Add to the list
                        lvResistances.Items.Add(item);
                        // The group is set before sorting, so the new row lands in the right group
                        // and position.
                        listViewHelper.SetItemGroup(item);
                        // Sort the list
                        lvResistances.Sort();
                    }
                }
                else
                {
                    // This resistance is already in the list

                    if (!showResistance)
                    {
                        // About to make a list change
                        lvResistancesUpdater.NotifyUpdate();

                        // It's now zero, remove it from the list
                        lvResistances.Items.Remove(item);
                    }
                    else
                    {
                        // Only rows whose text actually changes are regrouped and sorted again. If
                        // the value goes from 25 to 25, the shown text stays the same,
                        // UpdateListViewItem returns false and NotifyUpdate is not called.
                        Resistance r = item.Tag as Resistance;
                        if (r != null)
                        {
                            // Updated resistance value
                            r.Value = e.ValueInt16;

                            // Update corresponding list item with new resistance value
                            if (r.UpdateListViewItem(item))
                            {
                                // About to make a list change
                                lvResistancesUpdater.NotifyUpdate();

                                // Sort the list
                                listViewHelper.SetItemGroup(item);
                                lvResistances.Sort();
                            }
                        }
                    }
                }
            });
        }
        #endregion


        /// <summary>
        /// Applies the ShowAllResistances setting to the rows already present. When the setting is
        /// on, each stat in the resistance range that has no row gets one with value 0, and
        /// existing rows keep their values. When it is off, rows holding exactly 0 are removed. The
        /// list is changed directly, without UIThread, inside its own BeginUpdate/EndUpdate.
        /// </summary>
        private void DisplayResistances()
        {
            lvResistances.BeginUpdate();

            // Show all possible resistances?
            if (gsResistanceDisplay.ShowAllResistances)
            {
                // For all resistances
                for (int i = FirstResistanceStat; i <= LastResistanceStat; i++)
                {
                    CharacterStats stat = (CharacterStats)i;

                    // Does the list view already contain this resistance?
                    var item = lvResistances.Items
                        .OfType<ListViewItem>()
                        .FirstOrDefault(x =>
                        {
                            Resistance r = x.Tag as Resistance;
                            return r != null && r.Stat == stat;
                        });

                    // Create resistance
                    Resistance resistance = new Resistance
                    {
                        Stat = stat,
                        Value = 0
                    };

                    // A Resistance is built on every pass but is used only when the stat has no
                    // row yet.
                    if (item == null)
                    {
                        item = resistance.CreateListViewItem();
                        lvResistances.Items.Add(item);
                        listViewHelper.SetItemGroup(item);
                    }
                }

                // The list is sorted once after all rows are added, rather than once per row.
                lvResistances.Sort();
            }

            // Only showing non-zero resistances
            else
            {
                // Find zero value resistances to remove
                for (int i = lvResistances.Items.Count - 1; i >= 0; i--)
                {
                    // The loop runs from the last index down, so RemoveAt never shifts rows that
                    // are still to be visited.
                    var item = lvResistances.Items[i];
                    Resistance r = item.Tag as Resistance;
                    if (r != null)
                    {
                        // Only exactly zero is removed, as in live updates.
                        if (r.Value == 0)
                        {
                            lvResistances.Items.RemoveAt(i);
                        }
                    }
                }
            }

            lvResistances.EndUpdate();
        }

        /// <summary>
        /// Model kept in each row's Tag: Stat identifies the row, and Value holds the raw number
        /// that is shown as a percentage.
        /// </summary>
        class Resistance
        {
            public CharacterStats Stat { get; set; }
            public int Value { get; set; }

            public string DisplayName
            {
                get
                {
                    return Stat.GetDescription();
                }
            }

            public string DisplayValue
            {
                get
                {
                    // Value is treated as hundredths: 25 becomes 0.25, which P0 formats as 25
                    // percent with no decimals, using the current culture; -10 shows as a negative
                    // percentage.
                    return (Value / 100.0).ToString("P0");
                }
            }

            public ListViewItem CreateListViewItem()
            {
                // The column order matches the designer, with the name in column 0 and the
                // percentage in column 1; the tooltip repeats the name.
                return new ListViewItem(new[] {
                    DisplayName,
                    DisplayValue
                })
                {
                    Tag = this,
                    ToolTipText = DisplayName
                };
            }

            /// <summary>
            /// Returns true only when the text in column 1 changes, which tells the caller whether
            /// to regroup and sort.
            /// </summary>
            public bool UpdateListViewItem(ListViewItem lvi)
            {
                if (lvi == null)
                {
                    return false;
                }

                if (lvi.SubItems[1].Text == DisplayValue)
                {
                    return false;
                }

                lvi.SubItems[1].Text = DisplayValue;

                return true;
            }
        }



        #region View, Sort and Group support functions

        /// <summary>
        /// Registers five view choices, then sorters and groupers by column index, then separators,
        /// Ungroup and Auto-size entries. Only the Details view and the ascending Resistance sorter
        /// pass true as their last argument.
        /// </summary>
        private void SetupListViewHelper()
        {
            listViewHelper.AddListViewChangeView("Details", Properties.Resources.ColumnGroup_16x, View.Details, true);
            listViewHelper.AddListViewChangeView("Large Icon", Properties.Resources.IconViewLarge, View.LargeIcon);
            listViewHelper.AddListViewChangeView("Small Icon", Properties.Resources.IconView_16x, View.SmallIcon);
            listViewHelper.AddListViewChangeView("Tile", Properties.Resources.DetailDataView_16x, View.Tile);
            listViewHelper.AddListViewChangeView("List", Properties.Resources.ListView_16x, View.List);

            // Add a sorter and grouper for each column
            for (int c = 0; c < lvResistances.Columns.Count; c++)
            {
                string sColName = lvResistances.Columns[c].Text;

                // Column 0 gets sorters only. Column 1 gets sorters and groupers and uses the
                // percent sorter, since its text is formatted as a percentage. Other column
                // indexes add nothing, so a new designer column needs its own case here.
                switch (c)
                {
                    case 0:
                        listViewHelper.AddListViewItemSorter(sColName + " (Asc)", Properties.Resources.SortAscending_16x, new ListViewItemColumnSorter(lvResistances, SortOrder.Ascending, c), c, true);
                        listViewHelper.AddListViewItemSorter(sColName + " (Desc)", Properties.Resources.SortDescending_16x, new ListViewItemColumnSorter(lvResistances, SortOrder.Descending, c), c, false);
                        break;
                    case 1:
                        listViewHelper.AddListViewItemSorter(sColName + " (Asc)", Properties.Resources.SortAscending_16x, new ListViewItemPercentColumnSorter(lvResistances, SortOrder.Ascending, c), c, false);
                        listViewHelper.AddListViewItemSorter(sColName + " (Desc)", Properties.Resources.SortDescending_16x, new ListViewItemPercentColumnSorter(lvResistances, SortOrder.Descending, c), c, false);

                        listViewHelper.AddListViewItemGrouper(sColName + " (Asc)", Properties.Resources.GroupSortAscending_16x, new ListViewItemColumnGrouper(lvResistances, SortOrder.Ascending, c), c, false);
                        listViewHelper.AddListViewItemGrouper(sColName + " (Desc)", Properties.Resources.GroupSortDescending_16x, new ListViewItemColumnGrouper(lvResistances, SortOrder.Descending, c), c, false);
                        break;
                }
            }

            listViewHelper.AddListViewItemSeparators();
            listViewHelper.AddListViewItemClearGroups("Ungroup", Properties.Resources.GroupSortClear_16x);
            listViewHelper.AddListViewAutoResizeColumns("Auto-size Columns", Properties.Resources.AutoSizeStretch);
        }

        private void SetupActions()
        {
            // A double left click on a row opens a message box built from the row's tooltip and
            // text; rows with blank text do nothing.
            listViewActions.AddAction(
                "Show Description",
                null,
                (ListViewItem lvi) =>
                {
                    if (!string.IsNullOrWhiteSpace(lvi.Text))
                    {
                        FormFormattedMessageBox.Show(this, lvi.ToolTipText, lvi.Text);
                    }
                },
                ActionShortcuts.DoubleLeftClick);
        }

        #endregion


        #region Settings

        /// <summary>
        /// GamePanel_SettingsManagerChanged sets and clears this field, and both the stat handler
        /// and DisplayResistances read it.
        /// </summary>
        private GameSettingsResistanceDisplay gsResistanceDisplay;

        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    // The key names this page in the settings manager. On removal, the handler is
                    // detached from the same page before the field is cleared.
                    gsResistanceDisplay = e.Instance.RequestSettingsPage<GameSettingsResistanceDisplay>("resistancedisplay");
                    gsResistanceDisplay.SettingChanged += Settings_SettingsChanged;
                    break;
                case ChangeTypes.Removing:
                    gsResistanceDisplay.SettingChanged -= Settings_SettingsChanged;
                    gsResistanceDisplay = null;
                    break;
            }
        }

        protected override IEnumerable<Control> ApplyThemeBackgroundColour
        {
            get
            {
                // Each theme list adds this panel's own controls to the base panel's list.
                return base.ApplyThemeBackgroundColour.Concat(lvResistances);
            }
        }

        protected override IEnumerable<Control> ApplyThemeForegroundColour
        {
            get
            {
                return base.ApplyThemeForegroundColour.Concat(lvResistances);
            }
        }

        protected override IEnumerable<Control> ApplyThemeFont
        {
            get
            {
                return base.ApplyThemeFont.Concat(lvResistances);
            }
        }

        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip
        {
            get
            {
                // Every menu the helpers own is themed together with the toolbar, including the
                // column header menus.
                return base.ApplyThemeToolStrip
                    .Concat(tsView)
                    .Concat(listViewHelper.ColumnContextMenus.Values)
                    .Concat(listViewHelper.ViewContextMenu)
                    .Concat(listViewHelper.SorterContextMenu)
                    .Concat(listViewHelper.GrouperContextMenu)
                    .Concat(listViewActions.ActionMenu);
            }
        }

        void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            // Only a ShowAllResistances change triggers a refill, so the name string has to match
            // the property name in GameSettingsResistanceDisplay.
            if (sender == gsResistanceDisplay)
            {
                switch (e.SettingName)
                {
                    case "ShowAllResistances":
                        DisplayResistances();
                        break;
                }
            }
        }

        #endregion


        #region Custom Layout saving/loading support

        protected override void SaveCustomLayout(CustomLayoutData layoutData)
        {
            base.SaveCustomLayout(layoutData);

            // The state is stored under "lv", and LoadCustomLayout reads the same key.
            layoutData.Save("lv", listViewHelper.SaveState());
        }

        protected override void LoadCustomLayout(CustomLayoutData layoutData)
        {
            base.LoadCustomLayout(layoutData);

            string state;
            // When nothing is saved under the key, the helper keeps its current state.
            if (layoutData.Load("lv", out state))
            {
                listViewHelper.LoadState(state);
            }

        }

        protected override void ResetCustomLayout()
        {
            base.ResetCustomLayout();

            listViewHelper.ResetState();
        }

        public override void BeforeLoadLayout()
        {
            base.BeforeLoadLayout();

            // Redraw is held while the layout loads, and AfterLoadLayout ends it, so the two must
            // be called as a pair.
            lvResistances.BeginUpdate();
        }

        public override void AfterLoadLayout()
        {
            base.AfterLoadLayout();

            lvResistances.EndUpdate();
        }
        #endregion
    }
}
