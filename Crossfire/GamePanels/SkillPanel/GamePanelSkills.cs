/*
 * Shows the player's skills in a list view, one row per skill with its name, level, current xp and
 * the xp total for the next level. The panel subscribes to each game instance's skill manager, and
 * SkillManager_DataChanged adds, updates, removes or clears rows. Face images load through a
 * callback, and their image-list indices are cached by face id in _FaceLookup. listViewHelper
 * builds the view, sort and group menus that the toolbar buttons use and saves its state with the
 * layout. listViewActions holds the per-skill commands, and gsSkillDisplay decides whether xp
 * changes are posted as client messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Crossfire.GameSettings;
using Common.WinForms;
using Common.WinForms.ListViewDisplayHelper;
using RenmeFen.ServerInterface.Managers.SkillManagement;
using RenmeFen.ServerInterface.Managers.InfoManagement;
using RenmeFen.ServerInterface.Definitions.NewClient;
using Const = RenmeFen.ServerInterface.CommunicationDefinitions.ConstDefinitions;
using Common.WinForms.ActionMenuHelper;
using IxriTo.WinForms.Extensions;
using IxriTo.System.Extensions;

namespace Crossfire.GamePanels.SkillPanel
{
	[Export(typeof(GamePanelBase))]
    public partial class GamePanelSkills : GamePanel
    {
        #region Fields
        /// <summary>
        /// Registered with views, sorters and groupers in SetupListViewHelper; its menus become the
        /// toolbar drop-downs and its state is stored under the "lv" layout key.
        /// </summary>
        private ListViewDisplayHelper       listViewHelper;
        /// <summary>
        /// Holds the per-Skill commands added in SetupActions; its ActionMenu is themed with the
        /// other tool strips.
        /// </summary>
        private ListViewActionMenuHelper    listViewActions;
        /// <summary>
        /// Set and cleared by GamePanel_SettingsManagerChanged, so it is null until a settings
        /// manager is added; the Update branch reads its DisplaySkillIncreases and
        /// DisplaySkillDecreases flags.
        /// </summary>
        private GameSettingsSkillDisplay    gsSkillDisplay;
        /// <summary>
        /// Receives each new theme in ThemeChanged and applies it to lvSkill.
        /// </summary>
        private GameSettingsThemeListViewThemeHelper listViewThemeHelper;
		#endregion

		/// <summary>
		/// InitializeComponent must run first because all three helpers wrap lvSkill, and
		/// SetupListViewHelper must run before the menu checks so the helper has entries to build
		/// menus from.
		/// </summary>
		public GamePanelSkills()
        {
            InitializeComponent();

            // These handlers attach to each game instance's skill manager and fetch the skill
            // display settings page.
            GameInstanceChanged += new EventHandler<InstanceChangedEventArgs<GameInstance>>(GamePanel_GameInstanceChanged);
            SettingsManagerChanged += new EventHandler<InstanceChangedEventArgs<Common.Settings.SettingsManager>>(GamePanel_SettingsManagerChanged);

            lvSkill.SetDoubleBuffered(true);
            // Overrides the designer's ShowItemToolTips = true, so the ToolTipText set on each row
            // is not shown.
            lvSkill.ShowItemToolTips = false;

            // All three helpers bind to the same lvSkill control.
            listViewHelper = new ListViewDisplayHelper(lvSkill);
            listViewActions = new ListViewActionMenuHelper(lvSkill);
            listViewThemeHelper = new GameSettingsThemeListViewThemeHelper(lvSkill);

            SetupListViewHelper();
            SetupActions();

            // Each toolbar button is hidden when the helper has no matching menu; otherwise the
            // menu becomes the button's drop-down, and the view button starts with the current
            // view item's image.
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

            // Hands the toolbar to the base panel.
            RegisterViewToolbar(tsView);
        }

        #region Properties
        public override Image ToolMenuImage => Properties.Resources.DataMining_16x;

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

        protected override IEnumerable<Common.Settings.SettingsPage> SettingsPages
        {
            // Holds gsSkillDisplay even when it is still null because no settings manager has been
            // added.
            get { return new Common.Settings.SettingsPage[] { gsSkillDisplay }; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Subscribes to a game instance's skill changes when it is added and unsubscribes when it
        /// is removed; a new delegate for the same target and method compares equal, so -= removes
        /// the earlier subscription.
        /// </summary>
        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Added:
                    e.Instance.SkillManager.DataChanged += new EventHandler<RenmeFen.ServerInterface.Managers.DataUpdatedEventArgs<Skill>>(SkillManager_DataChanged);
                    break;
                case ChangeTypes.Removed:
                    e.Instance.SkillManager.DataChanged -= new EventHandler<RenmeFen.ServerInterface.Managers.DataUpdatedEventArgs<Skill>>(SkillManager_DataChanged);
                    break;
            }
        }
        
        /// <summary>
        /// Base handling runs first, then the theme is passed on to the list view theme helper.
        /// </summary>
        protected override void ThemeChanged(GameSettingsThemeWindow theme, Common.Settings.SettingChangedEventArgs e)
        {
            base.ThemeChanged(theme, e);

            listViewThemeHelper.Theme = theme;
        }

        /// <summary>
        /// Always clears the rows; a Session clear also drops all face images and the face cache,
        /// and the work runs through lvSkill.UIThread like the skill data handler.
        /// </summary>
        protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
        {
            lvSkill.UIThread(delegate ()
            {
                lvSkill.Items.Clear();

                if (ClearTypes.HasFlag(ClearTypeFlags.Session))
                {
                    // Image lists are detached here; the face callbacks in
                    // SkillManager_DataChanged re-attach ilSmall and ilLarge when the next image
                    // arrives.
                    lvSkill.SmallImageList = null;
                    lvSkill.LargeImageList = null;

                    ilSmall.Images.Clear();
                    ilLarge.Images.Clear();

                    // Cleared with the image lists so cached indices never point at images that
                    // were removed.
                    _FaceLookup.Clear();
                }
            });
        }
        #endregion

        #region Overrides

        protected override void OnShown(EventArgs e)
        {
            // Spacing and column width are fixed once the panel is first shown.
            base.OnShown(e);

            AdjustView();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // OnSizeChanged can be raised while the base class is being constructed, before
            // InitializeComponent has created lvSkill.
            if (lvSkill == null) return;

            AdjustView();
        }

        #endregion

        #region ListView Handling
        #region Sorters + Grouper
        /// <summary>
        /// Clicking the button part cycles to the next view and shows that view's image, if the
        /// helper returns a menu item.
        /// </summary>
        private void tssbView_ButtonClick(object sender, EventArgs e)
        {
            ToolStripSplitButton button = sender as ToolStripSplitButton;

            if (button == null) return;

            var view = listViewHelper.CycleView();
            if (view != null)
                button.Image = view.Image;
        }

        /// <summary>
        /// Only syncs the button image to the clicked drop-down item, whose menu comes from
        /// listViewHelper.
        /// </summary>
        private void tssbView_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripSplitButton button = sender as ToolStripSplitButton;

            if (button == null) return;

            button.Image = e.ClickedItem.Image;
        }
        #endregion

        /// <summary>
        /// Every view switch re-runs the per-view layout fix.
        /// </summary>
        private void LvSkill_ViewChanged(object sender, IxriTo.WinForms.Controls.ViewEventArgs e)
        {
            AdjustView();
        }

        /// <summary>
        /// Adjusts layout for the current view and is called after any row, view, size or layout
        /// change.
        /// </summary>
        private void AdjustView()
        {
            if (lvSkill.View == View.Details)
            {
                // In Details the last column is widened to fill the remaining width.
                lvSkill.AutoResizeLastColumn();
            }
            else if(lvSkill.View == View.LargeIcon)
            {
                // Large icon spacing is 1.5 image widths across and the image height plus four
                // text lines down; with the 48x48 ilLarge and a 13-pixel font this gives 72 by
                // 100.
                if (lvSkill.LargeImageList != null)
                {
                    lvSkill.SetIconSpacing(lvSkill.LargeImageList.ImageSize.Width + lvSkill.LargeImageList.ImageSize.Width / 2, lvSkill.LargeImageList.ImageSize.Height + lvSkill.Font.Height * 4);
                }
                else
                {
                    // Fixed spacing is used while no image list is attached, which is the case
                    // before any face has loaded and after a session clear.
                    lvSkill.SetIconSpacing(100, 40);
                }
            }
            else if (lvSkill.View == View.SmallIcon)
            {
                // Small icon view gets a column fix from the list view extension.
                lvSkill.FixGroupedSmallIconColumns();
            }
        }

        /// <summary>
        /// Applies one skill change to the list inside lvSkill.UIThread; rows are matched to skills
        /// through the Skill object stored in each row's Tag.
        /// </summary>
        private void SkillManager_DataChanged(object sender, RenmeFen.ServerInterface.Managers.DataUpdatedEventArgs<Skill> e)
        {
            lvSkill.UIThread(delegate ()
            {
                int imageIndex;
                switch (e.Modification)
                {
                    case RenmeFen.ServerInterface.Managers.DataModificationTypes.Add:
                        InfoManager.SkillInfo skillInfo = null;
                        // The numeric SkillID is the fallback name when InfoManager has no entry
                        // for the skill.
                        string name = e.Data.SkillID.ToString();
                        ulong xp = 0;
                        imageIndex = -1;

                        // Next Lvl shows the table total for Level + 1, not the remaining xp; a
                        // level 4 skill shows ExperienceTable[5], and it stays 0 when the skill
                        // info or the table is missing.
                        if (gameInstance.InfoManager?.Skills != null && gameInstance.InfoManager.Skills.TryGetValue(e.Data.SkillID, out skillInfo))
                        {
                            name = skillInfo.Name.ToTitleCase();

                            if(gameInstance.InfoManager?.ExperienceTable != null)
                            { 
                                xp = gameInstance.InfoManager.ExperienceTable[e.Data.Level + 1];
                            }
                        }

                        // Cells follow the column order Skill, Level, XP, Next Lvl, with numbers
                        // grouped by thousands; an image index of -1 means no image.
                        ListViewItem    lvi = new ListViewItem(
                            new string[] { name, e.Data.Level.ToString(), string.Format("{0:n0}", e.Data.Value), string.Format("{0:n0}", xp) },
                            imageIndex)
                        {
                            ToolTipText = name
                        };

                        // A face of 0 means no image. A cached face reuses its index at once;
                        // otherwise the row is added without an image and the callback attaches
                        // the image lists, stores the new index in _FaceLookup and sets it on the
                        // row.
                        if (skillInfo != null && skillInfo.Face != 0)
                        { 
                            if(!_FaceLookup.TryGetValue(skillInfo.Face, out imageIndex))
                            {
                                gameInstance.FaceManager.SetFace(skillInfo.Face, delegate (Image face)
                                {
                                    lvSkill.UIThread(delegate ()
                                    {
                                        if (lvSkill.SmallImageList == null)
                                        {
                                            lvSkill.SmallImageList = ilSmall;
                                        }

                                        if (lvSkill.LargeImageList == null)
                                        {
                                            lvSkill.LargeImageList = ilLarge;
                                        }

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

                        // The Tag lets Update, Remove, the context actions and drag-and-drop find
                        // the Skill behind the row.
                        lvi.Tag = e.Data;
                        lvSkill.Items.Add(lvi);

                        // Grouping, sorting and layout are redone so the new row falls into the
                        // current grouping and order.
                        listViewHelper.SetItemGroup(lvi);

                        lvSkill.Sort();

                        AdjustView();

                        break;
                    case RenmeFen.ServerInterface.Managers.DataModificationTypes.Update:
                        // A linear search by SkillID; an update for a skill with no row is
                        // ignored.
                        ListViewItem lvi2 = lvSkill.Items.OfType<ListViewItem>().FirstOrDefault(x => (x.Tag as Skill)?.SkillID == e.Data.SkillID);
                        if (lvi2 != null)
                        { 
                            name = e.Data.SkillID.ToString();
                            xp = 0;
                            imageIndex = -1;

                            // Name and Next Lvl are recomputed as in Add, so the row follows skill
                            // info that arrives after the row was created.
                            if (gameInstance.InfoManager?.Skills != null && gameInstance.InfoManager.Skills.TryGetValue(e.Data.SkillID, out skillInfo))
                            {
                                name = skillInfo.Name.ToTitleCase();

                                if (gameInstance.InfoManager?.ExperienceTable != null)
                                {
                                    xp = gameInstance.InfoManager.ExperienceTable[e.Data.Level + 1];
                                }

                                // A face is requested only if the row still has no image, for
                                // example when the skill info was missing at Add time.
                                if(lvi2.ImageIndex == -1 && skillInfo.Face != 0)
                                {
                                    if(!_FaceLookup.TryGetValue(skillInfo.Face, out imageIndex))
                                    {
                                        gameInstance.FaceManager.SetFace(skillInfo.Face, delegate (Image face)
                                        {
                                            lvSkill.UIThread(delegate ()
                                            {
                                                if (lvSkill.SmallImageList == null)
                                                {
                                                    lvSkill.SmallImageList = ilSmall;
                                                }

                                                if (lvSkill.LargeImageList == null)
                                                {
                                                    lvSkill.LargeImageList = ilLarge;
                                                }

                                                imageIndex = lvSkill.AddListViewImage(face);
                                                _FaceLookup[skillInfo.Face] = imageIndex;
                                                lvi2.ImageIndex = imageIndex;
                                            });
                                        });
                                    }
                                    else 
                                    {
                                        lvi2.ImageIndex = imageIndex;
                                    }
                                }                                
                            }

                            // Messages are posted only when the xp value changed and the matching
                            // setting is on.
                            if (e.Data.OldValue != e.Data.Value)
                            { 
                                if (gsSkillDisplay.DisplaySkillIncreases && e.Data.Value > e.Data.OldValue)
                                {
                                    if (gameInstance.InfoManager?.ExperienceTable != null)
                                    {
                                        // Remaining xp is the next-level total minus the current
                                        // value: going from 1,000 to 1,200 at level 3 with
                                        // ExperienceTable[4] = 1,500 gives "increased by 200 xp
                                        // (300 xp to level 4)".
                                        xp = gameInstance.InfoManager.ExperienceTable[e.Data.Level + 1];

                                        gameInstance.MessageManager.AddClientMessage(string.Format("{0} skill increased by {1:N0} xp ({2:N0} xp to level {3})", name, e.Data.Value - e.Data.OldValue, xp - e.Data.Value, e.Data.Level + 1), MsgSubTypeClient.Skills);
                                    }
                                    else
                                    {
                                        // Without an experience table the message gives only the
                                        // gain.
                                        gameInstance.MessageManager.AddClientMessage(string.Format("{0} skill increased by {1:N0} xp", name, e.Data.Value - e.Data.OldValue), MsgSubTypeClient.Skills);
                                    }
                                }
                                else if (gsSkillDisplay.DisplaySkillDecreases && e.Data.Value < e.Data.OldValue)
                                {
                                    // A decrease message shows the loss and the old and new
                                    // values.
                                    gameInstance.MessageManager.AddClientMessage(string.Format("{0} skill decreased by {1:N0} xp ({2:N0} to {3:N0})", name, e.Data.OldValue - e.Data.Value, e.Data.OldValue, e.Data.Value), MsgSubTypeClient.Skills);
                                }
                            }

                            // All four cells are rewritten; if skill info is missing, the name
                            // falls back to the SkillID and Next Lvl to 0.
                            lvi2.SubItems[0].Text = name;
                            lvi2.SubItems[1].Text = e.Data.Level.ToString();
                            lvi2.SubItems[2].Text = string.Format("{0:n0}", e.Data.Value);
                            lvi2.SubItems[3].Text = string.Format("{0:n0}", xp);

                            // Regrouping and sorting are redone because level and xp values may
                            // have changed.
                            listViewHelper.SetItemGroup(lvi2);

                            lvSkill.Sort();

                            AdjustView();
                        }
                        break;
                    case RenmeFen.ServerInterface.Managers.DataModificationTypes.Remove:
                        // The row found by SkillID is removed; its face stays cached for later
                        // rows.
                        lvi2 = lvSkill.Items.OfType<ListViewItem>().FirstOrDefault(x => (x.Tag as Skill)?.SkillID == e.Data.SkillID);
                        if (lvi2 != null)
                        { 
                            lvSkill.Items.Remove(lvi2);

                            AdjustView();
                        }
                        break;
                    case RenmeFen.ServerInterface.Managers.DataModificationTypes.Clear:
                        // Unlike a Session clear, this keeps the image lists and _FaceLookup.
                        lvSkill.Items.Clear();
                        break;
                }
            });

        }
        #endregion

        /// <summary>
        /// Registers the five view modes and then a sorter and grouper set for each column, which
        /// the constructor turns into toolbar menus.
        /// </summary>
        private void SetupListViewHelper()
        {
            // Views
            listViewHelper.AddListViewChangeView("Details",    Properties.Resources.ColumnGroup_16x, View.Details, true);
            listViewHelper.AddListViewChangeView("Large Icon", Properties.Resources.IconViewLarge,   View.LargeIcon, false);
            listViewHelper.AddListViewChangeView("Small Icon", Properties.Resources.IconView_16x,    View.SmallIcon, false);
            listViewHelper.AddListViewChangeView("Tile",       Properties.Resources.DetailDataView_16x, View.Tile, false);
            listViewHelper.AddListViewChangeView("List",       Properties.Resources.ListView_16x,    View.List, false);

            // Sorters
            for (int i=0; i< lvSkill.Columns.Count; i++)
            {
                string name = lvSkill.Columns[i].Text;

                switch (i)
                {
                    case 0:
                    default:
                        listViewHelper.AddListViewItemSorter(name + " (Asc)", Properties.Resources.SortAscending_16x, new ListViewItemColumnSorter(lvSkill, SortOrder.Ascending, i), i, true);
                        listViewHelper.AddListViewItemSorter(name + " (Desc)", Properties.Resources.SortDescending_16x, new ListViewItemColumnSorter(lvSkill, SortOrder.Descending, i), i, false);
                        listViewHelper.AddListViewItemGrouper(name, Properties.Resources.GroupSortAscending_16x, new ListViewItemCharacterColumnGrouper(lvSkill, SortOrder.Ascending, i), i);
                        break;
                    case 1:
                    case 2:
                    case 3:
                        listViewHelper.AddListViewItemSorter(name + " (Asc)", Properties.Resources.SortAscending_16x, new ListViewItemNumericColumnSorter(lvSkill, SortOrder.Ascending, i), i);
                        listViewHelper.AddListViewItemSorter(name + " (Desc)", Properties.Resources.SortDescending_16x, new ListViewItemNumericColumnSorter(lvSkill, SortOrder.Descending, i), i);
                        listViewHelper.AddListViewItemGrouper(name + " (Asc)", Properties.Resources.GroupSortAscending_16x, new ListViewItemColumnGrouper(lvSkill, SortOrder.Ascending, i), i);
                        listViewHelper.AddListViewItemGrouper(name + " (Desc)", Properties.Resources.GroupSortDescending_16x, new ListViewItemColumnGrouper(lvSkill, SortOrder.Descending, i), i);
                        break;
                }
            }

            // Separators and the Ungroup entry are added after all sorters and groupers are
            // registered.
            listViewHelper.AddListViewItemSeparators();

            listViewHelper.AddListViewItemClearGroups("Ungroup", Properties.Resources.GroupSortClear_16x);
        }

        /// <summary>
        /// Each action maps the skill's SkillID to its name through InfoManager.Skills and does
        /// nothing if no entry is found, because the server commands take the skill name.
        /// </summary>
        private void SetupActions()
        {
            listViewActions.AddAction<Skill>("Use Skill", null, skill =>
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out InfoManager.SkillInfo si))
                { 
                    gameInstance.UserCommandManager.SendUseSkill(si.Name);
                }
            }, ActionShortcuts.Ctrl_Return);

            listViewActions.AddAction<Skill>("Ready Skill", null, skill =>
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out InfoManager.SkillInfo si))
                {
                    gameInstance.UserCommandManager.SendReadySkill(si.Name);
                }
            }, ActionShortcuts.Ctrl_R);

            listViewActions.AddSeparator();

            listViewActions.AddAction<Skill>("Set as Unarmed Skill", null, skill =>
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out InfoManager.SkillInfo si))
                {
                    // Sends a command string with the skill name substituted; the three keybind
                    // actions below send "bind" commands the same way.
                    gameInstance.UserCommandManager.SendUserCommand("unarmed_skill {0}", si.Name);
                }
            });

            listViewActions.AddSeparator();

            listViewActions.AddAction<Skill>("Add Keybind: Use_Skill <Skill>", null, skill =>
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out InfoManager.SkillInfo si))
                {
                    gameInstance.UserCommandManager.SendUserCommand("bind use_skill {0}", si.Name);
                }
            });

            listViewActions.AddAction<Skill>("Add Keybind: Ready_Skill <Skill>", null, skill =>
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out InfoManager.SkillInfo si))
                {
                    gameInstance.UserCommandManager.SendUserCommand("bind ready_skill {0}", si.Name);
                }
            });

            listViewActions.AddAction<Skill>("Add Keybind: Unarmed_Skill <Skill>", null, skill =>
            {
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out InfoManager.SkillInfo si))
                {
                    gameInstance.UserCommandManager.SendUserCommand("bind unarmed_skill {0}", si.Name);
                }
            });

            listViewActions.AddSeparator();

            listViewActions.AddAction<Skill>("Show Description", null, skill =>
            {
                // The description box opens only when the description has non-blank text.
                if (gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out InfoManager.SkillInfo si) && !string.IsNullOrWhiteSpace(si.Description))
                {
                    Utility.Forms.FormFormattedMessageBox.Show(this, si.Description, si.Name);
                }
            }, ActionShortcuts.Ctrl_I);
        }

        #region Settings
        /// <summary>
        /// Fetches the "skilldisplay" page when a settings manager is added and drops it when the
        /// manager is removed.
        /// </summary>
        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<Common.Settings.SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Added:
                    gsSkillDisplay = e.Instance.RequestSettingsPage<GameSettingsSkillDisplay>("skilldisplay");
                    break;
                case ChangeTypes.Removed:
                    gsSkillDisplay = null;
                    break;
            }
        }
        #endregion

        #region Theme Handling
        protected override IEnumerable<Control> ApplyThemeBackgroundColour
        {
            // lvSkill is added to the base panel's themed controls; the foreground and font lists
            // below do the same.
            get { return base.ApplyThemeBackgroundColour.Concat(lvSkill); }
        }

        protected override IEnumerable<Control> ApplyThemeForegroundColour
        {
            get { return base.ApplyThemeForegroundColour.Concat(lvSkill); }
        }

        protected override IEnumerable<Control> ApplyThemeFont
        {
            get { return base.ApplyThemeFont.Concat(lvSkill); }
        }

        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip
        {
            // The toolbar and every helper menu (column, view, sorter, grouper and action menus)
            // are themed with the panel.
            get { return base.ApplyThemeToolStrip.Concat(tsView).Concat(listViewHelper.ColumnContextMenus.Values).Concat(listViewHelper.ViewContextMenu).Concat(listViewHelper.SorterContextMenu).Concat(listViewHelper.GrouperContextMenu).Concat(listViewActions.ActionMenu); }
        }
        #endregion

        #region Layout Save/Load State
        protected override void SaveCustomLayout(CustomLayoutData layoutData)
        {
            base.SaveCustomLayout(layoutData);

            // List view state is stored as one string under the "lv" key.
            layoutData.Save("lv", listViewHelper.SaveState());
        }

        protected override void LoadCustomLayout(CustomLayoutData layoutData)
        {
            base.LoadCustomLayout(layoutData);

            // The helper state is restored only if an "lv" entry was saved.
            if (layoutData.Load("lv", out string value))
            {
                listViewHelper.LoadState(value);
            }
        }

        protected override void ResetCustomLayout()
        {
            base.ResetCustomLayout();

            // Resets the helper's view, sort and grouping state.
            listViewHelper.ResetState();
        }

        public override void BeforeLoadLayout()
        {
            base.BeforeLoadLayout();

            // Drawing is suspended while a layout loads; AfterLoadLayout must follow to call
            // EndUpdate.
            lvSkill.BeginUpdate();
        }

        public override void AfterLoadLayout()
        {
            base.AfterLoadLayout();

            // Drawing is resumed, then layout is fixed for whatever view the loaded state chose.
            lvSkill.EndUpdate();

            AdjustView();
        }
#endregion

        /// <summary>
        /// Dragging a row whose Tag holds a Skill starts a Link drag that carries that Skill
        /// object; other rows start no drag.
        /// </summary>
        private void lvSkill_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Item is ListViewItem lvi)
            {
                if (lvi.Tag is Skill skill)
                {
                    lvSkill.DoDragDrop(skill, DragDropEffects.Link);
                }
            }
        }
    }
}
