/*
 * Shows the player's skills in a list view and keeps it in step with the game's skill data. The
 * panel subscribes to the SkillManager of each attached GameInstance, and SkillManager_DataChanged
 * adds, updates, removes or clears rows on the UI thread, drawing names, the experience table and
 * face images from the InfoManager and FaceManager. A ListViewDisplayHelper supplies the view,
 * sort and group menus for the toolbar, and a ListViewActionMenuHelper turns selected rows into
 * skill commands. The skill display settings page, which controls the increase and decrease chat
 * messages, comes from the SettingsManager, and the helper's view state is saved and restored with
 * the panel layout.
 */
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.FaceManagement;
using RenmeFen.ServerInterface.Managers.InfoManagement;
using RenmeFen.ServerInterface.Managers.SkillManagement;
using Common.Settings;
using Common.WinForms;
using Common.WinForms.ActionMenuHelper;
using Common.WinForms.ListViewDisplayHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.WinForms.Controls;
using TheBlackRoom.WinForms.Extensions;
using SD = System.Drawing;

namespace RenmeFen.DockClient.GamePanels.SkillPanel
{
    [Export(typeof(GamePanelBase))]
    public partial class GamePanelSkills : GamePanel
    {
        /// <summary>
        /// Maps a face id to its index in the list view's image lists, so that each face image is
        /// added once and later rows with the same face reuse that index. It is emptied only by a
        /// full clear in ClearGamePanel, together with the image lists it indexes.
        /// </summary>
        private Dictionary<uint, int> _FaceLookup = new Dictionary<uint, int>();
        private ListViewDisplayHelper listViewHelper;
        private ListViewActionMenuHelper listViewActions;
        private GameSettingsThemeListViewThemeHelper listViewThemeHelper;
        /// <summary>
        /// Assigned when a SettingsManager is added and set to null when it is removed; the Updated
        /// branch reads its flags to decide whether to post skill change messages.
        /// </summary>
        private GameSettingsSkillDisplay gsSkillDisplay;

        public GamePanelSkills()
        {
            // InitializeComponent must run first, because every line below works on lvSkill and
            // the toolbar items it creates.
            InitializeComponent();
            this.GameInstanceChanged += GamePanel_GameInstanceChanged;
            this.SettingsManagerChanged += GamePanel_SettingsManagerChanged;

            lvSkill.SetDoubleBuffered();
            // Turns off the tooltips that the designer enabled.
            lvSkill.ShowItemToolTips = false;

            listViewHelper = new ListViewDisplayHelper(lvSkill);
            listViewActions = new ListViewActionMenuHelper(lvSkill);
            listViewThemeHelper = new GameSettingsThemeListViewThemeHelper(lvSkill);

            // The view, sort and group menus are only built by these calls, so they must run
            // before the menus are read below to wire the toolbar.
            SetupListViewHelper();
            SetupActions();

            // A toolbar button whose menu the helper did not build is hidden rather than left with
            // no drop-down.
            if (listViewHelper.ViewContextMenu == null)
                tssbView.Visible = false;
            else
            {
                tssbView.DropDown = listViewHelper.ViewContextMenu;
                // Starts the split button with the icon of whichever view is current.
                tssbView.Image = listViewHelper.CurrentViewMenuItem?.Image;
            }

            if (listViewHelper.SorterContextMenu == null)
                tsddbSort.Visible = false;
            else
                tsddbSort.DropDown = listViewHelper.SorterContextMenu;

            if (listViewHelper.GrouperContextMenu == null)
                tsddbGroup.Visible = false;
            else
                tsddbGroup.DropDown = listViewHelper.GrouperContextMenu;

            RegisterViewToolbar(tsView, true);
        }

        #region Properties - Public

        public override Image ToolMenuImage => Properties.Resources.DataMining_16x;
        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;
        /// <summary>
        /// Returns the single page held in gsSkillDisplay, which is set by
        /// GamePanel_SettingsManagerChanged.
        /// </summary>
        protected override IEnumerable<SettingsPage> SettingsPages { get { return new SettingsPage[] { gsSkillDisplay }; } }

        #endregion

        #region Events

        #region GameInstance

        /// <summary>
        /// Subscribes to the skill data of an instance being attached and unsubscribes from one
        /// being detached, so a detached instance's changes no longer reach this list.
        /// </summary>
        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.SkillManager.DataChanged += SkillManager_DataChanged;
                    break;
                case ChangeTypes.Removing:
                    e.Instance.SkillManager.DataChanged -= SkillManager_DataChanged;
                    break;
            }
        }

        #endregion

        #region Theme

        protected override void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
        {
            base.ThemeChanged(theme, e);
            // Hands the new theme to the list view theme helper after the base class has applied
            // its own handling.
            this.listViewThemeHelper.Theme = theme;
        }

        #endregion

        #endregion

        #region Methods

        #region Game Panel

        /// <summary>
        /// Rows are always removed; the image lists, their binding to the list view and the face
        /// cache are dropped only when the flags include all of ClearTypeFlags.All. Runs through
        /// UIThread because it touches the control.
        /// </summary>
        protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
        {
            lvSkill.UIThread(delegate ()
            {
                lvSkill.Items.Clear();
                if (ClearTypes.HasFlag(ClearTypeFlags.All))
                {
                    lvSkill.SmallImageList = null;
                    lvSkill.LargeImageList = null;
                    ilSmall.Images.Clear(); ilLarge.Images.Clear();
                    _FaceLookup.Clear();
                }
            });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Lays out the current view once the panel is actually shown.
            AdjustView();
        }
        #endregion

        #region ToolBar

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Guards against size changes that arrive before InitializeComponent has assigned
            // lvSkill.
            if (lvSkill == null)
                return;

            AdjustView();
        }

        private void tssbView_ButtonClick(object sender, EventArgs e)
        {
            var tssb = sender as ToolStripSplitButton;
            if (tssb == null)
                return;

            // CycleView returns the menu item of the view it switched to, or null; the button icon
            // is updated to match it.
            var item = listViewHelper.CycleView();
            if (item != null)
                tssb.Image = item.Image;
        }

        private void tssbView_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var tssb = sender as ToolStripSplitButton;
            if (tssb == null)
                return;

            // Keeps the split button's icon matching the view item picked from its drop-down.
            tssb.Image = e.ClickedItem.Image;
        }

        private void LvSkill_ViewChanged(object sender, ViewEventArgs e)
        {
            AdjustView();
        }

        /// <summary>
        /// Refits the list for its current view: Details stretches the last column, LargeIcon sets
        /// the icon spacing, SmallIcon fixes grouped columns, and Tile and List are left as they
        /// are. It is called after every data change, resize, view change and layout load.
        /// </summary>
        private void AdjustView()
        {
            if (lvSkill.View == View.Details)
                lvSkill.AutoResizeLastColumn();

            else if (lvSkill.View == View.LargeIcon)
            {
                // The spacing is one and a half image widths across and the image height plus four
                // text lines down; with 48 by 48 images and a 13 pixel font that gives 72 by 100.
                // With no image list attached yet, a fixed 100 by 40 is used.
                if (lvSkill.LargeImageList != null)
                    lvSkill.SetIconSpacing(lvSkill.LargeImageList.ImageSize.Width + lvSkill.LargeImageList.ImageSize.Width / 2,
                                          lvSkill.LargeImageList.ImageSize.Height + lvSkill.Font.Height * 4);
                else
                    lvSkill.SetIconSpacing(100, 40);
            }

            else if (lvSkill.View == View.SmallIcon)
                lvSkill.FixGroupedSmallIconColumns();
        }

        #endregion

        #region Game Data

        /// <summary>
        /// Applies one SkillManager change to the list. Event data may arrive off the UI thread, so
        /// all work is marshalled through UIThread. Rows are matched to skills through the Skill
        /// stored in each item's Tag.
        /// </summary>
        private void SkillManager_DataChanged(object sender, DataUpdatedEventArgs<Skill> e)
        {
            lvSkill.UIThread(delegate ()
            {
                switch (e.Modification)
                {
                    case DataModificationTypes.Added:
                        {
                            int imageIndex;
                            InfoManager.SkillInfo skillInfo = null;
                            string Title;
                            ulong xpnext = 0;

                            // Without skill info the row shows the numeric SkillID as its title
                            // and a next-level value of 0.
                            Title = e.Data.SkillID.ToString();
                            imageIndex = -1;
                            if (gameInstance.InfoManager?.Skills != null)
                                if (gameInstance.InfoManager.Skills.TryGetValue(e.Data.SkillID, out skillInfo))
                                {
                                    Title = skillInfo.Name.ToTitleCase();
                                    // Next Lvl is the experience table entry for the level above
                                    // the current one. For example, at level 5 with a table of 10
                                    // entries it reads entry 6; at level 9 the index 10 is not
                                    // below the length 10, so 0 is shown.
                                    if ((gameInstance.InfoManager?.ExperienceTable != null) &&
                                        (e.Data.Level + 1 < gameInstance.InfoManager.ExperienceTable.Length))
                                        xpnext = gameInstance.InfoManager.ExperienceTable[e.Data.Level + 1];
                                }
                            ListViewItem lvi = new ListViewItem(new[] { Title, e.Data.Level.ToString(), string.Format("{0:n0}", e.Data.Value), string.Format("{0:n0}", xpnext) }, imageIndex);
                            lvi.ToolTipText = Title;

                            // A face id of 0 means the skill has no image, and the row keeps image
                            // index -1.
                            if (skillInfo != null && skillInfo.Face != 0)
                            {
                                if (!_FaceLookup.TryGetValue(skillInfo.Face, out imageIndex))
                                {
                                    // The face image arrives later through this callback. The
                                    // callback attaches the image lists on first use, adds the
                                    // image, records its index under the face id, and points this
                                    // row at it, all on the UI thread.
                                    gameInstance.FaceManager.SetFace(skillInfo.Face, delegate (Image face)
                                    {
                                        lvSkill.UIThread(delegate ()
                                        {
                                            if (lvSkill.SmallImageList == null)
                                                lvSkill.SmallImageList = ilSmall;
                                            if (lvSkill.LargeImageList == null)
                                                lvSkill.LargeImageList = ilLarge;
                                            imageIndex = lvSkill.AddListViewImage(face);
                                            _FaceLookup[skillInfo.Face] = imageIndex;
                                            lvi.ImageIndex = imageIndex;
                                        });
                                    });
                                }
                                else
                                {
                                    lvi.ImageIndex = imageIndex;
                                }
                            }

                            // The Tag is what the Updated and Removed branches, the action menu
                            // and drag and drop use to find the Skill behind a row.
                            lvi.Tag = e.Data;
                            lvSkill.Items.Add(lvi);
                            // The row is grouped and the list re-sorted only after adding, so that
                            // the helper's current grouper and sorter see the new item.
                            listViewHelper.SetItemGroup(lvi);
                            lvSkill.Sort();
                            AdjustView();
                        }
                        break;

                    case DataModificationTypes.Updated:
                        {
                            // Finds the existing row for this SkillID; an update for a skill with
                            // no row is ignored.
                            ListViewItem lvi = lvSkill.Items.OfType<ListViewItem>().FirstOrDefault(x => (x.Tag as Skill)?.SkillID == e.Data.SkillID);
                            if (lvi == null)
                                break;

                            int imageIndex;
                            InfoManager.SkillInfo skillInfo = null;
                            string Title;
                            ulong xpnext = 0;

                            Title = e.Data.SkillID.ToString();
                            imageIndex = -1;
                            if (gameInstance.InfoManager?.Skills != null)
                            {
                                if (gameInstance.InfoManager.Skills.TryGetValue(e.Data.SkillID, out skillInfo))
                                {
                                    Title = skillInfo.Name.ToTitleCase();
                                    if ((gameInstance.InfoManager?.ExperienceTable != null) &&
                                        (e.Data.Level + 1 < gameInstance.InfoManager.ExperienceTable.Length))
                                        xpnext = gameInstance.InfoManager.ExperienceTable[e.Data.Level + 1];
                                    // A face is fetched only for a row that still has no image,
                                    // for example one added before its skill info or face was
                                    // known.
                                    if ((lvi.ImageIndex == -1) && (skillInfo.Face != 0))
                                    {
                                        if (!_FaceLookup.TryGetValue(skillInfo.Face, out imageIndex))
                                        {
                                            gameInstance.FaceManager.SetFace(skillInfo.Face, delegate (Image face)
                                            {
                                                lvSkill.UIThread(delegate ()
                                                {
                                                    if (lvSkill.SmallImageList == null)
                                                        lvSkill.SmallImageList = ilSmall;
                                                    if (lvSkill.LargeImageList == null)
                                                        lvSkill.LargeImageList = ilLarge;
                                                    imageIndex = lvSkill.AddListViewImage(face);
                                                    _FaceLookup[skillInfo.Face] = imageIndex;
                                                    lvi.ImageIndex = imageIndex;
                                                });
                                            });
                                        }
                                        else
                                        {
                                            lvi.ImageIndex = imageIndex;
                                        }
                                    }
                                }
                            }

                            if (e.Data.OldValue != e.Data.Value)
                            {
                                // Increase and decrease messages are each posted only when their
                                // setting is on. For an increase, Level and Value are the new
                                // values: at level 5 going from 1,000 to 1,500 xp with a next
                                // entry of 2,000, the message reports 500 xp gained and 500 xp to
                                // level 6.
                                if (gsSkillDisplay.DisplaySkillIncreases && (e.Data.Value > e.Data.OldValue))
                                {
                                    ulong add = e.Data.Value - e.Data.OldValue;
                                    if (gameInstance.InfoManager?.ExperienceTable != null)
                                    {
                                        if (e.Data.Level + 1 < gameInstance.InfoManager.ExperienceTable.Length)
                                        {
                                            xpnext = gameInstance.InfoManager.ExperienceTable[e.Data.Level + 1];
                                            gameInstance.MessageManager.AddClientMessage($"{Title} skill increased by {add:N0} xp " +
                                                $"({(xpnext - e.Data.Value):N0} xp to level {e.Data.Level + 1})", MsgSubTypeClient.Statistic);
                                        }
                                        else
                                            gameInstance.MessageManager.AddClientMessage($"{Title} skill increased by {add:N0} xp", MsgSubTypeClient.Statistic);
                                    }
                                    else
                                        gameInstance.MessageManager.AddClientMessage($"{Title} skill increased by {add:N0} xp", MsgSubTypeClient.Statistic);
                                }
                                else if (gsSkillDisplay.DisplaySkillDecreases && (e.Data.Value < e.Data.OldValue))
                                {
                                    ulong sub = e.Data.OldValue - e.Data.Value;
                                    // The loss is taken as a percentage of the new value: falling
                                    // from 1,100 to 1,000 xp gives 100 / 1,000 × 100 = 10.000%.
                                    double percent = ((double)sub / e.Data.Value) * 100;
                                    gameInstance.MessageManager.AddClientMessage($"{Title} skill decreased by {sub:N0} xp " +
                                        $"({e.Data.OldValue:N0} xp to {e.Data.Value:N0} xp) [{percent:N3}%]", MsgSubTypeClient.Statistic);
                                }
                            }

                            // The sub-item order matches the designer's columns: Skill, Level, XP
                            // and Next Lvl.
                            lvi.SubItems[0].Text = Title;
                            lvi.SubItems[1].Text = e.Data.Level.ToString();
                            lvi.SubItems[2].Text = string.Format("{0:n0}", e.Data.Value);
                            lvi.SubItems[3].Text = string.Format("{0:n0}", xpnext);
                            // The row is regrouped and the list re-sorted because the level and xp
                            // it is grouped and sorted by may have changed.
                            listViewHelper.SetItemGroup(lvi);

                            lvSkill.Sort();
                            AdjustView();
                            break;
                        }

                    case DataModificationTypes.Removed:
                        {
                            // Removal is matched on SkillID; a skill with no row is ignored.
                            ListViewItem lvi = lvSkill.Items.OfType<ListViewItem>().FirstOrDefault(x => (x.Tag as Skill)?.SkillID == e.Data.SkillID);
                            if (lvi == null)
                                break;

                            lvSkill.Items.Remove(lvi);
                            AdjustView();
                        }
                        break;

                    case DataModificationTypes.Cleared:
                        // Only the rows are cleared here; face images and the face cache stay for
                        // later rows to reuse.
                        lvSkill.Items.Clear();
                        break;
                }
            });
        }

        #endregion

        #region List View

        /// <summary>
        /// Builds the five view choices, with Details as the default, then a sorter and grouper for
        /// each column. Column 0 (Skill), and any column past index 3, sorts as text and groups by
        /// character, with ascending text order as the default sort. Columns 1 to 3 (Level, XP and
        /// Next Lvl) sort numerically and offer both ascending and descending groupers.
        /// </summary>
        private void SetupListViewHelper()
        {
            listViewHelper.AddListViewChangeView("Details", Properties.Resources.ColumnGroup_16x, View.Details, true);
            listViewHelper.AddListViewChangeView("Large Icon", Properties.Resources.IconViewLarge, View.LargeIcon);
            listViewHelper.AddListViewChangeView("Small Icon", Properties.Resources.IconView_16x, View.SmallIcon);
            listViewHelper.AddListViewChangeView("Tile", Properties.Resources.DetailDataView_16x, View.Tile);
            listViewHelper.AddListViewChangeView("List", Properties.Resources.ListView_16x, View.List);

            for (int iCol = 0; iCol < lvSkill.Columns.Count; iCol++)
            {
                string hdr = lvSkill.Columns[iCol].Text;
                if ((iCol == 0) || (iCol > 3))
                {
                    listViewHelper.AddListViewItemSorter($"{hdr} (Asc)", Properties.Resources.SortAscending_16x, new ListViewItemColumnSorter(lvSkill, SortOrder.Ascending, iCol), iCol, true);
                    listViewHelper.AddListViewItemSorter($"{hdr} (Desc)", Properties.Resources.SortDescending_16x, new ListViewItemColumnSorter(lvSkill, SortOrder.Descending, iCol), iCol, false);
                    listViewHelper.AddListViewItemGrouper(hdr, Properties.Resources.GroupSortAscending_16x, new ListViewItemCharacterColumnGrouper(lvSkill, SortOrder.Ascending, iCol), iCol, false);
                }
                else
                {
                    listViewHelper.AddListViewItemSorter($"{hdr} (Asc)", Properties.Resources.SortAscending_16x, new ListViewItemNumericColumnSorter(lvSkill, SortOrder.Ascending, iCol), iCol, false);
                    listViewHelper.AddListViewItemSorter($"{hdr} (Desc)", Properties.Resources.SortDescending_16x, new ListViewItemNumericColumnSorter(lvSkill, SortOrder.Descending, iCol), iCol, false);
                    listViewHelper.AddListViewItemGrouper($"{hdr} (Asc)", Properties.Resources.GroupSortAscending_16x, new ListViewItemColumnGrouper(lvSkill, SortOrder.Ascending, iCol), iCol, false);
                    listViewHelper.AddListViewItemGrouper($"{hdr} (Desc)", Properties.Resources.GroupSortDescending_16x, new ListViewItemColumnGrouper(lvSkill, SortOrder.Descending, iCol), iCol, false);
                }
            }

            // After the per-column entries come the separators, an Ungroup entry and the auto-size
            // columns entry.
            listViewHelper.AddListViewItemSeparators();
            listViewHelper.AddListViewItemClearGroups("Ungroup", Properties.Resources.GroupSortClear_16x);

            listViewHelper.AddListViewAutoResizeColumns("Auto-size Columns", Properties.Resources.AutoSizeStretch);
        }

        /// <summary>
        /// Each action resolves the selected Skill to its name through InfoManager.Skills and sends
        /// the command only when that lookup succeeds. Use and ready have Enter shortcuts with
        /// Control, and with Control and Shift; the entries for the unarmed skill and key binds
        /// have none.
        /// </summary>
        private void SetupActions()
        {
            listViewActions.AddAction<Skill>("Use Skill", null, delegate (Skill skill)
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out var SkillInfo))
                    this.gameInstance.UserCommandManager.SendUseSkill(SkillInfo.Name);
            }, ActionShortcuts.Enter | ActionShortcuts.Control);
            listViewActions.AddAction<Skill>("Ready Skill", null, delegate (Skill skill)
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out var SkillInfo))
                    this.gameInstance.UserCommandManager.SendReadySkill(SkillInfo.Name);
            }, ActionShortcuts.Enter | ActionShortcuts.Control | ActionShortcuts.Shift);

            listViewActions.AddSeparator();
            listViewActions.AddAction<Skill>("Set as Unarmed Skill", null, delegate (Skill skill)
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out var SkillInfo))
                    this.gameInstance.UserCommandManager.SendUserCommand("unarmed_skill {0}", SkillInfo.Name);
            }, ActionShortcuts.None);

            listViewActions.AddSeparator();
            listViewActions.AddAction<Skill>("Add Keybind: Use_Skill <Skill>", null, delegate (Skill skill)
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out var SkillInfo))
                    this.gameInstance.UserCommandManager.SendUserCommand("bind use_skill {0}", SkillInfo.Name);
            }, ActionShortcuts.None);
            listViewActions.AddAction<Skill>("Add Keybind: Ready_Skill <Skill>", null, delegate (Skill skill)
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out var SkillInfo))
                    this.gameInstance.UserCommandManager.SendUserCommand("bind ready_skill {0}", SkillInfo.Name);
            }, ActionShortcuts.None);
            listViewActions.AddAction<Skill>("Add Keybind: Unarmed_Skill <Skill>", null, delegate (Skill skill)
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out var SkillInfo))
                    this.gameInstance.UserCommandManager.SendUserCommand("bind unarmed_skill {0}", SkillInfo.Name);
            }, ActionShortcuts.None);

            listViewActions.AddSeparator();
            listViewActions.AddAction<Skill>("Show Description", null, delegate (Skill skill)
            {
                // The description box opens only when the skill has a description that is not
                // empty or blank.
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out var SkillInfo))
                    if (!string.IsNullOrWhiteSpace(SkillInfo.Description))
                        Core.Utility.Forms.FormFormattedMessageBox.Show(this, SkillInfo.Description, SkillInfo.Name);
            }, ActionShortcuts.Control);
        }

        #endregion

        #region SkillManager from GameInstance

        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    // Fetches the skill display settings page under the key "skilldisplay", which
                    // SettingsPages then returns.
                    gsSkillDisplay = e.Instance.RequestSettingsPage<GameSettingsSkillDisplay>("skilldisplay");
                    break;
                case ChangeTypes.Removing:
                    gsSkillDisplay = null;
                    break;
            }
        }
        #endregion

        #region Control Theme

        /// <summary>
        /// Adds the list view to the controls that take the theme's background colour, foreground
        /// colour and font.
        /// </summary>
        protected override IEnumerable<Control> ApplyThemeBackgroundColour => base.ApplyThemeBackgroundColour.Concat(lvSkill);

        protected override IEnumerable<Control> ApplyThemeForegroundColour => base.ApplyThemeForegroundColour.Concat(lvSkill);

        protected override IEnumerable<Control> ApplyThemeFont => base.ApplyThemeFont.Concat(lvSkill);

        /// <summary>
        /// Themes the panel toolbar and every menu the helpers built, including the column header
        /// menus, so their drop-downs match the panel.
        /// </summary>
        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip => base.ApplyThemeToolStrip.Concat(tsView).Concat(listViewHelper.ColumnContextMenus.Values)
            .Concat(listViewHelper.ViewContextMenu).Concat(listViewHelper.SorterContextMenu).Concat(listViewHelper.GrouperContextMenu).Concat(listViewActions.ActionMenu);

        #endregion

        #region Save / Load / Reset Layout

        protected override void SaveCustomLayout(CustomLayoutData layoutData)
        {
            base.SaveCustomLayout(layoutData);
            // Stores the list view helper's state under the key "lv" alongside the base layout
            // data.
            layoutData.Save("lv", listViewHelper.SaveState());
        }

        protected override void LoadCustomLayout(CustomLayoutData layoutData)
        {
            base.LoadCustomLayout(layoutData);
            // The helper state is restored only when a saved "lv" entry exists, so a layout saved
            // without it keeps the current view.
            if (layoutData.Load("lv", out string lv))
                listViewHelper.LoadState(lv);
        }

        protected override void ResetCustomLayout()
        {
            base.ResetCustomLayout();
            // Returns the view, sort and grouping to the helper's defaults after the base layout
            // has been reset.
            listViewHelper.ResetState();
        }

        #endregion

        #region Part of Save / Load / Reset Layout Handling

        public override void BeforeLoadLayout()
        {
            base.BeforeLoadLayout();
            // Pauses list view redrawing while a layout loads; AfterLoadLayout must call EndUpdate
            // to resume it.
            lvSkill.BeginUpdate();
        }
        public override void AfterLoadLayout()
        {
            base.AfterLoadLayout();
            lvSkill.EndUpdate();
            // The loaded layout may have changed the view, so it is refitted once redrawing
            // resumes.
            AdjustView();
        }

        #endregion

        #endregion

       /// <summary>
       /// Starts a drag of the Skill behind the dragged row with the Link effect. Rows whose Tag is
       /// not a Skill do not start a drag.
       /// </summary>
       private void lvSkill_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!(e.Item is ListViewItem lvi))
                return;

            if (!(lvi.Tag is Skill skill))
                return;

            lvSkill.DoDragDrop(skill, DragDropEffects.Link);
        }
    }
}
