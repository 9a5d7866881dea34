/*
 * Shows the game's quests as an owner-drawn tree, filtered by toolbar buttons, with a collapsible
 * rich-text details row beneath it. Quest data arrives through each game instance's
 * QuestManager.DataChanged event, which is subscribed when the instance is added and dropped when
 * it is removed. Every change is marshalled to the UI thread, where it adds, restyles, removes or
 * rebuilds nodes. Each node is keyed by its quest ID string and holds its Quest in Tag. A child
 * that arrives before its parent waits at the root in _UnassociatedNodes until the parent appears.
 * Row height, title/step layout and zoom come from the "questdisplay" settings page and drive
 * tvQuests_DrawNode.
 */
using Common.Settings;
using Common.WinForms;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.DockClient.GameSettings;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.QuestManagement;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.WinForms.ActionMenuHelper;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.Gfx.Extensions;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GamePanels.QuestPanel
{
    [Export(typeof(GamePanelBase))]
    public class GamePanelQuests : GamePanel
    {
        /// <summary>
        /// Owns the tree's action menu and keyboard shortcuts; the actions themselves are
        /// registered in SetupActions.
        /// </summary>
        private TreeViewActionMenuHelper _treeViewActionHelper;
        private TheBlackRoom.WinForms.Helpers.TableLayoutPanelHelpers.TableLayoutPanelRowCollapser tlpRowCollapser;
        /// <summary>
        /// Index returned by AddCollapsibleRow for rtbDetails; used to show, hide, size, save and
        /// load that row.
        /// </summary>
        private int rowQuestDetails;
        /// <summary>
        /// Maps a face ID to its index in imageList, so each face is fetched and scaled only once.
        /// It is cleared together with the image list on a Server clear.
        /// </summary>
        private Dictionary<uint, int> _FaceLookup = new Dictionary<uint, int>();
        /// <summary>
        /// Set when a settings manager is attached and reset to null when it is removed.
        /// </summary>
        private GameSettingsQuestDisplay gsQuestDisplay;
        /// <summary>
        /// Becomes true once the ZoomFactor setting has first been applied to rtbDetails. Until
        /// then, zoom changes in the box are not copied back to the setting.
        /// </summary>
        private bool _SetInitialZoom;
        /// <summary>
        /// True only while Settings_SettingsChanged pushes the zoom into rtbDetails, so the
        /// ContentsResized event this raises doesn't write the same value back.
        /// </summary>
        private bool _SettingZoomViaProperty;
        /// <summary>
        /// Root-level nodes whose ParentID was not found when they were added; AddQuest moves them
        /// under their parent once it arrives. The list is emptied whenever the tree is cleared.
        /// </summary>
        private List<TreeNode> _UnassociatedNodes = new List<TreeNode>();
        /// <summary>
        /// True only while AddQuest sorts and expands the tree; BeforeExpand and BeforeCollapse
        /// cancel any expand or collapse outside that window, so the tree stays fully expanded.
        /// </summary>
        private bool _AddingQuest;

        /// <summary>
        /// Owns imageList and cmsRowOptions and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private TheBlackRoom.WinForms.Controls.ExtendedTreeView tvQuests;
        private ImageList imageList;
        private TheBlackRoom.WinForms.Controls.ExtendedToolStrip tsQuests;
        private ToolStripRadioButton tsrbAll;
        private ToolStripRadioButton tsrbActive;
        private ToolStripRadioButton tsrbCompleted;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbReplay;
        private TheBlackRoom.WinForms.Controls.ExtendedRichTextBox rtbDetails;
        private TableLayoutPanel tlpContent;
        private Panel panelHeaderQuestDetails;
        private Label lblHeaderQuestDetails;
        private Label lblHeaderQuestDetailsExpand;
        private ContextMenuStrip cmsRowOptions;
        private ToolStripMenuItem tsmiPercent25;
        private ToolStripMenuItem tsmiPercent50;
        private ToolStripMenuItem tsmiPercent75;
        private ToolStripMenuItem tsmiPercent15;

        public GamePanelQuests()
        {
            // The controls must exist before handlers, the sorter and the helpers attach to them.
            // The details row then starts hidden until a quest is picked.
            InitializeComponent();
            GameInstanceChanged += GamePanel_GameInstanceChanged;
            SettingsManagerChanged += GamePanel_SettingsManagerChanged;
            tvQuests.SetDoubleBuffered(true);
            tvQuests.MouseDown += tvQuests_MouseDown;
            // Siblings are ordered by QuestID; Sort is only called from AddQuest.
            tvQuests.TreeViewNodeSorter = new QuestNodeSorter();
            _treeViewActionHelper = new TreeViewActionMenuHelper(tvQuests);
            SetupActions();
            tlpRowCollapser = new TheBlackRoom.WinForms.Helpers.TableLayoutPanelHelpers.TableLayoutPanelRowCollapser(tlpContent);
            rowQuestDetails = tlpRowCollapser.AddCollapsibleRow(rtbDetails);
            tlpRowCollapser.HideRow(rowQuestDetails);
            RegisterToolbar(tsQuests, true, "QuestToolbar");
        }

        protected override Control ForceFocusControl
        {
            get { return tvQuests; }
        }

        /// <summary>
        /// Rows are owner-drawn and their text width is taken from tree.Width, so every row is
        /// repainted when the size changes.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            if (tvQuests == null)
                return;
            tvQuests.Invalidate();
        }

        /// <summary>
        /// Each game instance's quest manager feeds QuestManager_DataChanged while that instance is
        /// attached.
        /// </summary>
        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    e.Instance.QuestManager.DataChanged += QuestManager_DataChanged;
                    break;

                case ChangeTypes.Removing:
                    e.Instance.QuestManager.DataChanged -= QuestManager_DataChanged;
                    break;
            }
        }

        public override Image ToolMenuImage
        {
            get { return Properties.Resources.TaskList_16x; }
        }

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle
        {
            get { return ToolStripItemDisplayStyle.ImageAndText; }
        }

        protected override IEnumerable<SettingsPage> SettingsPages
        {
            get
            {
                // A new array is built on each read, so it holds whatever gsQuestDisplay is at
                // that moment.
                return new SettingsPage[]
                {
                    gsQuestDisplay,
                };
            }
        }

        protected override ToolbarSettingsPage CustomToolbarSettingsPage
        {
            get { return new QuestToolbarSettingsPage(); }
        }

        /// <summary>
        /// Each control is touched through UIThread. The tree and the pending-parent list are
        /// always emptied. Cached faces in imageList and _FaceLookup are kept across other kinds of
        /// clear and dropped only with the Server flag; the tree's ImageList is detached first,
        /// which also removes the image column in DrawNode.
        /// </summary>
        protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
        {
            tvQuests.UIThread(delegate
            {
                tvQuests.Nodes.Clear();
                _UnassociatedNodes.Clear();
                if (ClearTypes.HasFlag(ClearTypeFlags.Server))
                {
                    tvQuests.ImageList = null;
                    imageList.Images.Clear();
                    _FaceLookup.Clear();
                }
            });
            rtbDetails.UIThread(delegate
            {
                rtbDetails.Clear();
            });
            tlpContent.UIThread(delegate
            {
                tlpRowCollapser.HideRow(rowQuestDetails);
            });
        }

        /// <summary>
        /// Completed quests (End &gt; 0) get a strike-through font. The font is rebuilt from the
        /// tree's current font each call, so calling this again after a theme font change picks up
        /// the new font.
        /// </summary>
        private void StyleNode(TreeNode node, Quest quest)
        {
            FontStyle style = FontStyle.Regular;
            if (quest.End > 0)
                style = style | FontStyle.Strikeout;
            var oldFont = node.NodeFont;
            node.NodeFont = new Font(tvQuests.Font, style);
            // The node's previous font is released; a node with none may give the tree's own.
            if (oldFont != tvQuests.Font)
                oldFont?.Dispose();
        }

        /// <summary>
        /// Nodes are keyed by the QuestID string so Find(key, true) can locate them at any depth.
        /// ParentID 0 means a root quest. Example: quest 12 with ParentID 5 arrives before quest 5.
        /// Find returns nothing, so 12 is added at the root and listed as unassociated. When 5
        /// arrives, the loop below moves 12 under it.
        /// </summary>
        private void AddQuest(Quest quest, bool sort)
        {
            TreeNode node;
            if (quest.ParentID == 0)
            {
                node = tvQuests.Nodes.Add(quest.QuestID.ToString(), quest.Title);
            }
            else
            {
                // A search across the whole tree that finds more than one match means the key is
                // duplicated; the quest is logged and not added.
                TreeNode[] parentNodes = tvQuests.Nodes.Find(quest.ParentID.ToString(), true);
                if (parentNodes == null || parentNodes.Length > 1)
                {
                    GameInstance.Logger.Error("Error trying to add quest id {0}", quest.QuestID);
                    return;
                }
                if (parentNodes.Length == 0)
                {
                    GameInstance.Logger.Info("Failed to find parent quest id {0}", quest.ParentID);
                    node = tvQuests.Nodes.Add(quest.QuestID.ToString(), quest.Title);
                    _UnassociatedNodes.Add(node);
                }
                else
                {
                    node = parentNodes[0].Nodes.Add(quest.QuestID.ToString(), quest.Title);
                }
            }
            node.Tag = quest;
            node.ToolTipText = quest.Step;

            // Every node in the pending list has a Quest Tag, because AddQuest sets Tag before a
            // node can be listed. A moved child keeps its own subtree.
            IEnumerable<TreeNode> childNodes = _UnassociatedNodes.Where(x => (x.Tag as Quest).ParentID == quest.QuestID);
            foreach (TreeNode child in childNodes)
            {
                GameInstance.Logger.Info("Found missing parent quest id {0}, quest was sent out of order", (child.Tag as Quest).ParentID);
                tvQuests.Nodes.Remove(child);
                node.Nodes.Add(child);
                child.EnsureVisible();
            }
            _UnassociatedNodes.RemoveAll(x => childNodes.Contains(x));

            // Face 0 means the quest has no image. A cached face sets the index at once. Otherwise
            // FaceManager.SetFace is asked for it with a callback that marshals to the UI thread,
            // records the new index and applies it to the captured node when the image arrives.
            if (quest.Face != 0)
            {
                int imageIndex;
                if (!_FaceLookup.TryGetValue(quest.Face, out imageIndex))
                {
                    gameInstance.FaceManager.SetFace(quest.Face, delegate (Image face)
                    {
                        tvQuests.UIThread(delegate
                        {
                            // The tree has no image list until the first face arrives, and
                            // DrawNode reserves an image column only when one is set.
                            if (tvQuests.ImageList == null)
                                tvQuests.ImageList = imageList;
                            // The index comes from the image list's current count, so it stays
                            // valid until the Server clear empties the list.
                            imageIndex = imageList.AddScaledImage(face, ContentAlignment.MiddleCenter);
                            _FaceLookup[quest.Face] = imageIndex;
                            node.SelectedImageIndex = imageIndex;
                            node.ImageIndex = imageIndex;
                        });
                    });
                }
                else
                {
                    node.SelectedImageIndex = imageIndex;
                    node.ImageIndex = imageIndex;
                }
            }

            StyleNode(node, quest);

            // The flag spans both Sort and ExpandAll so the expansions they cause are not
            // cancelled by the Before handlers. RefilterQuests passes sort false; it adds quests
            // in QuestID order instead and repaints once at EndUpdate.
            _AddingQuest = true;
            if (sort)
                tvQuests.Sort();
            tvQuests.ExpandAll();
            _AddingQuest = false;
        }

        /// <summary>
        /// Refreshes only the tooltip and the strike-through style. The repaint is needed because
        /// DrawNode reads the title and step from the node's Tag.
        /// </summary>
        private void UpdateQuest(TreeNode node, Quest quest)
        {
            node.ToolTipText = quest.Step;
            StyleNode(node, quest);
            tvQuests.Invalidate();
        }

        /// <summary>
        /// Rebuilds the tree from the manager's full quest list in ascending QuestID order. A
        /// parent whose ID is lower than its child's is added first; otherwise the child waits at
        /// the root as in AddQuest. The selection is lost, so the details row is cleared and
        /// hidden.
        /// </summary>
        private void RefilterQuests()
        {
            tvQuests.BeginUpdate();
            tvQuests.Nodes.Clear();
            _UnassociatedNodes.Clear();
            rtbDetails.Clear();
            tlpRowCollapser.HideRow(rowQuestDetails);
            foreach (Quest q in gameInstance.QuestManager.OrderBy(x => x.QuestID))
            {
                if (ShowQuest(q))
                    AddQuest(q, false);
            }
            tvQuests.EndUpdate();
        }

        /// <summary>
        /// The Replayable button is checked before the radio filter. Examples: with Replayable on,
        /// a quest with Replay 0 is hidden whatever radio is set. With Active on, a quest with End
        /// 0 is shown and one with End 7 is hidden. If no radio is checked, every quest fails one
        /// of the last two tests.
        /// </summary>
        private bool ShowQuest(Quest quest)
        {
            if (tsbReplay.Checked && quest.Replay == 0)
                return false;

            if (tsrbAll.Checked)
                return true;

            if (quest.End != 0 && !tsrbCompleted.Checked)
                return false;
            if (quest.End == 0 && !tsrbActive.Checked)
                return false;

            return true;
        }

        private void QuestManager_DataChanged(object sender, DataUpdatedEventArgs<Quest> e)
        {
            // The whole switch runs on the tree's UI thread, so the tree, the pending list and the
            // filters are read there.
            tvQuests.UIThread(delegate
            {
                switch (e.Modification)
                {
                    case DataModificationTypes.Added:
                        {
                            if (!ShowQuest(e.Data))
                                break;
                            // Sorting is needed here because a single added quest may belong
                            // between existing siblings.
                            AddQuest(e.Data, true);
                        }
                        break;

                    case DataModificationTypes.Updated:
                        {
                            // Three outcomes follow. A quest that passes the filter and has no
                            // node is added, for example a quest completed while Completed is
                            // selected. One that passes and has a node is restyled. One that now
                            // fails the filter loses its node; for example, with Active selected,
                            // a quest whose End becomes non-zero is removed.
                            TreeNode[] nodes = tvQuests.Nodes.Find(e.Data.QuestID.ToString(), true);
                            if (nodes == null || nodes.Length > 1)
                            {
                                GameInstance.Logger.Error("Error trying to update quest id {0}", e.Data.QuestID);
                                break;
                            }
                            if (ShowQuest(e.Data))
                            {
                                if (nodes.Length == 0)
                                {
                                    AddQuest(e.Data, true);
                                }
                                else
                                {
                                    UpdateQuest(nodes[0], e.Data);
                                }
                            }
                            else
                            {
                                // Child quests that still pass the filter are kept: with any, the
                                // tree is filtered again.
                                if (nodes.Length == 1 && nodes[0].Nodes.Count > 0)
                                    RefilterQuests();
                                else if (nodes.Length == 1)
                                    nodes[0].Remove();
                            }
                        }
                        break;

                    case DataModificationTypes.Removed:
                        {
                            TreeNode[] nodes = tvQuests.Nodes.Find(e.Data.QuestID.ToString(), true);
                            if (nodes == null || nodes.Length > 1)
                            {
                                GameInstance.Logger.Error("Error trying to remove quest id {0}", e.Data.QuestID);
                                break;
                            }
                            // Removing a node also removes its subtree.
                            if (nodes.Length == 1)
                                nodes[0].Remove();
                        }
                        break;

                    case DataModificationTypes.Cleared:
                        {
                            // The tree, the nodes waiting for their parent and the details text
                            // are emptied.
                            tvQuests.Nodes.Clear();
                            _UnassociatedNodes.Clear();
                            rtbDetails.UIThread(delegate
                            {
                                rtbDetails.Clear();
                            });
                        }
                        break;
                    // Start and End bracket a batch of changes so the tree repaints once; each
                    // Start relies on a matching End to resume painting.
                    case DataModificationTypes.MultiCommandStart:
                        tvQuests.BeginUpdate();
                        break;
                    case DataModificationTypes.MultiCommandEnd:
                        tvQuests.EndUpdate();
                        break;
                }
            });
        }

        /// <summary>
        /// Paints each row: themed background first, then an indent of Level × Indent and, when an
        /// image list is set, a square image slot ItemHeight wide with 3 px on each side. The title
        /// and, in TitleStep mode, the step follow. Example: level 1, Indent 20, ItemHeight 32 puts
        /// the text at X + 20 + 3 + 32 + 3 = X + 58.
        /// </summary>
        private void tvQuests_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            TreeView tree = sender as TreeView;
            Rectangle bounds = e.Bounds;

            gsThemeWindow.DrawThemedBackground(tree, e);

            if (tree.DrawMode == TreeViewDrawMode.OwnerDrawAll)
            {
                const int offset = 3;
                bounds.Shrink(e.Node.Level * tree.Indent, 0, 0, 0);

                if (tree.ImageList != null)
                {
                    bounds.Shrink(offset, 0, 0, 0);
                    Rectangle imageBounds = bounds.SliceLeft(tree.ItemHeight, out bounds);
                    bounds.Shrink(offset, 0, 0, 0);

                    // ImageIndex is -1 on nodes with no face yet, so the range check skips drawing
                    // the image for them.
                    if (e.Node.ImageIndex >= 0 && e.Node.ImageIndex < tree.ImageList.Images.Count)
                    {
                        Image img = tree.ImageList.Images[e.Node.ImageIndex];
                        Rectangle imageDrawBounds = new Rectangle(Point.Empty, img.Size);
                        // The image is scaled to fit the slot keeping its aspect ratio, then
                        // placed against the slot's left edge and centred vertically.
                        imageDrawBounds = imageDrawBounds.ScaleAspect(imageBounds);
                        imageDrawBounds = imageDrawBounds.Align(imageBounds, ContentAlignment.MiddleLeft);
                        e.Graphics.DrawImage(tree.ImageList.Images[e.Node.ImageIndex], imageDrawBounds);
                    }
                }
            }

            // A node without a Quest tag gets only its background and image.
            Quest quest = e.Node.Tag as Quest;
            if (quest == null)
                return;

            // With an image list the text area runs to the tree's right edge less one pixel and a
            // scroll bar width. Example: tree width 390, X 58, scroll bar 17 gives 390 − 58 − 1 −
            // 17 = 314.
            if (tree.ImageList != null)
                bounds.Width = tree.Width - bounds.X - 1 - SystemInformation.VerticalScrollBarWidth;
            bounds.Shrink(0, 1, 0, 0);

            // The title stays on one line with an ellipsis. The step wraps but shows only whole
            // lines. HotkeyPrefix None draws '&' literally.
            StringFormat titleFormat = new StringFormat()
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.NoWrap,
                Trimming = StringTrimming.EllipsisCharacter,
                HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None,
            };

            StringFormat stepFormat = new StringFormat()
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Near,
                FormatFlags = StringFormatFlags.LineLimit,
                Trimming = StringTrimming.EllipsisCharacter,
                HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None,
            };

            Rectangle stepBounds = Rectangle.Empty;
            string questTitle = quest.Title;
            // The " (Replayable)" suffix is added only at Large32 and above; smaller rows have no
            // room for it.
            switch (gsQuestDisplay.DisplaySize)
            {
                case RowDisplayHeights.Large32:
                case RowDisplayHeights.Huge48:
                case RowDisplayHeights.Massive64:
                    {
                        if (quest.Replay > 0)
                            questTitle += " (Replayable)";
                    }
                    break;
            }

            Rectangle textBounds;
            // At Small16 and Medium24 the title and step share one line. The title gets its
            // measured width, and the step gets the rest, right-aligned, only if at least 35 px
            // remain. Example: width 300, title 200 gives 235 ≤ 300, so the step slice is 100 px,
            // then 90 after the 10 px gap. Otherwise stepBounds stays Empty and no step is drawn.
            if (gsQuestDisplay.QuestDisplayType == GameSettingsQuestDisplay.QuestDisplayTypes.TitleStep)
            {
                switch (gsQuestDisplay.DisplaySize)
                {
                    case RowDisplayHeights.Medium24:
                    case RowDisplayHeights.Small16:
                    {
                        // Measuring quest.Title matches the drawn text, because the suffix is
                        // never added at these sizes.
                        SizeF titleSize = e.MeasureString(quest.Title, bounds, null, titleFormat);
                        if (titleSize.Width + 35 <= bounds.Width)
                        {
                            textBounds = bounds.SliceLeft((int)titleSize.Width, out stepBounds);
                        }
                        else
                        {
                            textBounds = bounds;
                        }

                        // The step borrows the title's single-line, centred, no-wrap format and is
                        // pushed to the right edge.
                        stepFormat.LineAlignment = titleFormat.LineAlignment;
                        stepFormat.FormatFlags = titleFormat.FormatFlags;
                        stepFormat.Alignment = StringAlignment.Far;
                        break;
                    }
                    case RowDisplayHeights.Massive64:
                        {
                            // Taller rows stack the title above the step; Massive64 gives the
                            // title the top 25%, and the other sizes give it 40%.
                            textBounds = bounds.SliceTopPercent(0.25f, out stepBounds);
                            break;
                        }

                    case RowDisplayHeights.Large32:
                    case RowDisplayHeights.Huge48:
                    default:
                        {
                            textBounds = bounds.SliceTopPercent(0.40f, out stepBounds);
                            break;
                        }
                }
            }
            else
            {
                // Title-only mode uses the whole row and leaves stepBounds Empty.
                textBounds = bounds;
            }

            Color fontColour = gsThemeWindow.GetThemedForegroundColour(tree, e);
            e.DrawString(questTitle, textBounds, null, fontColour, titleFormat);
            // The shrink leaves a 10 px gap before the step. An Empty or too-narrow slice ends
            // with no positive width and is skipped.
            stepBounds.Shrink(10, 0, 0, 0);
            if (stepBounds.Width > 0 && stepBounds.Height > 0 && gsQuestDisplay.QuestDisplayType == GameSettingsQuestDisplay.QuestDisplayTypes.TitleStep)
                e.DrawString(quest.Step, stepBounds, gsThemeWindow.SecondaryFont, gsThemeWindow.SecondaryForegroundColour, stepFormat);

            // Both formats are created on every paint, so they are disposed here.
            titleFormat.Dispose();
            stepFormat.Dispose();
        }

        /// <summary>
        /// Mouse selections are skipped because tvQuests_MouseDown has already shown the details;
        /// keyboard and code selections show them here.
        /// </summary>
        private void tvQuests_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.ByMouse)
                DisplayQuestDetails(e.Node);
        }

        private void tvQuests_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (!_AddingQuest)
                e.Cancel = true;
        }

        private void tvQuests_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (!_AddingQuest)
                e.Cancel = true;
        }

        /// <summary>
        /// A click on empty space gives a null node, which hides the details row.
        /// </summary>
        private void tvQuests_MouseDown(object sender, MouseEventArgs e)
        {
            TreeViewHitTestInfo info = tvQuests.HitTest(e.Location);
            DisplayQuestDetails(info?.Node);
        }

        private void tsrbFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            RefilterQuests();
        }

        /// <summary>
        /// Clicking the header deselects the quest and hides the details row.
        /// </summary>
        private void lblHeaderQuestDetails_Click(object sender, System.EventArgs e)
        {
            tvQuests.SelectedNode = null;
            DisplayQuestDetails(null);
        }

        /// <summary>
        /// Walks up from the clicked label to the first control tlpContent reports a row for, the
        /// header panel in row 1. It stores the row below, 2 (the details row), in the menu's Tag
        /// and opens the menu at the cursor.
        /// </summary>
        private void lblHeaderExpand_Click(object sender, System.EventArgs e)
        {
            Control c = sender as Control;
            while (c != null)
            {
                int row = tlpContent.GetRow(c);
                if (row != -1)
                {
                    ++row;
                    c = sender as Control;
                    cmsRowOptions.Tag = row;
                    cmsRowOptions.Show(c, c.PointToClient(Cursor.Position));
                    return;
                }
                c = c.Parent;
            }
        }

        /// <summary>
        /// The row comes from lblHeaderExpand_Click, and each item's Tag holds a percent string.
        /// Example: the 50% item calls SetHeight(2, 50).
        /// </summary>
        private void cmsRowOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int row = (int)cmsRowOptions.Tag;
            int percent = int.Parse(e.ClickedItem.Tag as string);
            tlpRowCollapser.SetHeight(row, percent);
        }

        /// <summary>
        /// Copies zoom changes made in the box, such as Ctrl+wheel zooming, into the setting. The
        /// two flags skip this before the first setting is applied and during the box's own update.
        /// </summary>
        private void rtbDetails_ContentsResized(object sender, ContentsResizedEventArgs e)
        {
            if (!_SetInitialZoom)
                return;
            if (_SettingZoomViaProperty)
                return;
            if (gsQuestDisplay.ZoomFactor != rtbDetails.ZoomFactor)
                gsQuestDisplay.ZoomFactor = rtbDetails.ZoomFactor;
        }

        /// <summary>
        /// Enter sends "quest info_c" with the selected quest's ID to the game; F8 opens a message
        /// box with the step text, titled with the quest's title.
        /// </summary>
        private void SetupActions()
        {
            _treeViewActionHelper.AddAction<Quest>("Quest Info", null,
                (quest) =>
                {
                    gameInstance.UserCommandManager.SendUserCommand("quest info_c {0}", quest.QuestID);
                },
                ActionShortcuts.Enter);
            _treeViewActionHelper.AddAction<Quest>("Show Details", null,
                (quest) =>
                {
                    Core.Utility.Forms.FormFormattedMessageBox.Show(this, quest.Step, quest.Title);
                },
                ActionShortcuts.F8);
        }

        /// <summary>
        /// The page is requested under the key "questdisplay", and its change handler is detached
        /// again when the settings manager is removed.
        /// </summary>
        private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
        {
            switch (e.Type)
            {
                case ChangeTypes.Adding:
                    gsQuestDisplay = e.Instance.RequestSettingsPage<GameSettingsQuestDisplay>("questdisplay");
                    gsQuestDisplay.SettingChanged += Settings_SettingsChanged;
                    break;
                case ChangeTypes.Removing:
                    gsQuestDisplay.SettingChanged -= Settings_SettingsChanged;
                    gsQuestDisplay = null;
                    break;
            }
        }

        /// <summary>
        /// rtbDetails is only in the background list; its text colours and fonts come from the RTF
        /// written by DisplayQuestDetails.
        /// </summary>
        protected override IEnumerable<Control> ApplyThemeBackgroundColour
        {
            get
            {
                return base.ApplyThemeBackgroundColour.
                    Concat(tvQuests).
                    Concat(rtbDetails).
                    Concat(new[]
                    {
                        lblHeaderQuestDetails,
                        lblHeaderQuestDetailsExpand,
                    });
            }
        }

        protected override IEnumerable<Control> ApplyThemeForegroundColour
        {
            get
            {
                return base.ApplyThemeForegroundColour.
                    Concat(tvQuests).
                    Concat(new[]
                    {
                        lblHeaderQuestDetails,
                        lblHeaderQuestDetailsExpand,
                    });
            }
        }

        protected override IEnumerable<Control> ApplyThemeFont
        {
            get
            {
                return base.ApplyThemeFont.
                    Concat(tvQuests).
                    Concat(new[]
                    {
                        lblHeaderQuestDetails,
                        lblHeaderQuestDetailsExpand,
                    });
            }
        }

        /// <summary>
        /// The action menu and the row-size menu are themed with the toolbar.
        /// </summary>
        protected override IEnumerable<ToolStrip> ApplyThemeToolStrip
        {
            get
            {
                return base.ApplyThemeToolStrip.
                    Concat(tsQuests).
                    Concat(_treeViewActionHelper.ActionMenu).
                    Concat(cmsRowOptions);
            }
        }

        /// <summary>
        /// On a font change every node's font is rebuilt from the tree's new font while keeping its
        /// strike-through; any theme change repaints the tree.
        /// </summary>
        protected override void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
        {
            base.ThemeChanged(theme, e);
            if (e.SettingName == "Font")
            {
                foreach (TreeNode node in tvQuests.Nodes)
                {
                    StyleNodeRecursive(node);
                }
            }
            tvQuests.Invalidate();
        }

        /// <summary>
        /// Depth-first walk that restyles a node and all of its descendants.
        /// </summary>
        private void StyleNodeRecursive(TreeNode node)
        {
            StyleNode(node, node.Tag as Quest);
            foreach (TreeNode child in node.Nodes)
                StyleNodeRecursive(child);
        }

        /// <summary>
        /// DisplaySize's underlying enum value is used directly as the row height in pixels.
        /// </summary>
        private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
        {
            if (sender != gsQuestDisplay)
                return;
            switch (e.SettingName)
            {
                case "DisplaySize":
                    tvQuests.ItemHeight = (int)gsQuestDisplay.DisplaySize;
                    break;
                case "QuestDisplayType":
                    tvQuests.Invalidate();
                    break;
                case "ZoomFactor":
                    // _SetInitialZoom is set only after the first application, so earlier box
                    // resizes never overwrite the stored zoom.
                    _SettingZoomViaProperty = true;
                    rtbDetails.ZoomFactor = gsQuestDisplay.ZoomFactor;
                    _SettingZoomViaProperty = false;
                    _SetInitialZoom = true;
                    break;
            }
        }

        public override void BeforeLoadLayout()
        {
            base.BeforeLoadLayout();
            // Painting is paused while the layout loads; AfterLoadLayout resumes it, and the two
            // calls must pair.
            tvQuests.BeginUpdate();
        }

        public override void AfterLoadLayout()
        {
            base.AfterLoadLayout();
            tvQuests.EndUpdate();
        }

        /// <summary>
        /// Writes the title and a blank line in the theme's primary font and colour, then the step
        /// in its secondary font and colour. It then moves the caret to the start, scrolls to the
        /// top and shows the row. A null node or one without a Quest hides the row.
        /// </summary>
        private void DisplayQuestDetails(TreeNode node)
        {
            rtbDetails.Clear();
            Quest q = node?.Tag as Quest;
            if (q != null)
            {
                rtbDetails.AppendRtf(TextFormat.FormatToRtf(q.Title + "\n\n", gsThemeWindow.ForegroundColour, gsThemeWindow.Font.Name, gsThemeWindow.Font.SizeInPoints));
                rtbDetails.AppendRtf(TextFormat.FormatToRtf(q.Step, gsThemeWindow.SecondaryForegroundColour, gsThemeWindow.SecondaryFont.Name, gsThemeWindow.SecondaryFont.SizeInPoints));
                rtbDetails.Select(0, 0);
                rtbDetails.ScrollToTop();
                tlpRowCollapser.ShowRow(rowQuestDetails);
            }
            else
            {
                tlpRowCollapser.HideRow(rowQuestDetails);
            }
        }

        protected override void LoadCustomLayout(CustomLayoutData layoutData)
        {
            base.LoadCustomLayout(layoutData);
            int[] buffer;
            // One int is stored under "row": the details row height. If it is missing, the heights
            // go back to their defaults.
            if (layoutData.Load("row", 1, out buffer))
            {
                int index = 0;
                tlpRowCollapser.SetHeight(rowQuestDetails, buffer[index++]);
            }
            else
            {
                tlpRowCollapser.ResetHeights();
            }
        }

        protected override void SaveCustomLayout(CustomLayoutData layoutData)
        {
            base.SaveCustomLayout(layoutData);
            // The height is saved as an int, so any fraction is dropped.
            layoutData.Save("row", 1, (int)tlpRowCollapser.GetHeight(rowQuestDetails));
        }

        protected override void ResetCustomLayout()
        {
            base.ResetCustomLayout();
            tlpRowCollapser.ResetHeights();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes imageList and cmsRowOptions.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the filter toolbar on the left, with Active checked at start. It places the tree
        /// in row 0 (75%), the clickable header in row 1 (auto height) and the details box in row 2
        /// (25%). Active, Completed and Replayable refilter on Click, while All refilters on
        /// CheckedChanged. The 32×32 image list holds the quest faces.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            tvQuests = new TheBlackRoom.WinForms.Controls.ExtendedTreeView();
            imageList = new ImageList(components);
            tsQuests = new TheBlackRoom.WinForms.Controls.ExtendedToolStrip();
            tsrbActive = new ToolStripRadioButton();
            tsrbCompleted = new ToolStripRadioButton();
            tsrbAll = new ToolStripRadioButton();
            toolStripSeparator1 = new ToolStripSeparator();
            tsbReplay = new ToolStripButton();
            rtbDetails = new TheBlackRoom.WinForms.Controls.ExtendedRichTextBox();
            tlpContent = new TableLayoutPanel();
            panelHeaderQuestDetails = new Panel();
            lblHeaderQuestDetails = new Label();
            lblHeaderQuestDetailsExpand = new Label();
            cmsRowOptions = new ContextMenuStrip(components);
            tsmiPercent15 = new ToolStripMenuItem();
            tsmiPercent25 = new ToolStripMenuItem();
            tsmiPercent50 = new ToolStripMenuItem();
            tsmiPercent75 = new ToolStripMenuItem();
            gwContent.SuspendLayout();
            tsQuests.SuspendLayout();
            tlpContent.SuspendLayout();
            panelHeaderQuestDetails.SuspendLayout();
            cmsRowOptions.SuspendLayout();
            SuspendLayout();
            // 
            // gwContent
            // 
            gwContent.Controls.Add(tlpContent);
            gwContent.Controls.Add(tsQuests);
            gwContent.Size = new Size(484, 386);
            // 
            // tvQuests
            // 
            tvQuests.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tvQuests.BorderStyle = BorderStyle.None;
            tvQuests.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            tvQuests.FullRowSelect = true;
            tvQuests.Location = new Point(3, 3);
            tvQuests.Name = "tvQuests";
            tvQuests.ShowLines = false;
            tvQuests.ShowNodeToolTips = true;
            tvQuests.ShowPlusMinus = false;
            tvQuests.ShowRootLines = false;
            tvQuests.Size = new Size(390, 268);
            tvQuests.TabIndex = 5;
            tvQuests.BeforeCollapse += tvQuests_BeforeCollapse;
            tvQuests.BeforeExpand += tvQuests_BeforeExpand;
            tvQuests.DrawNode += tvQuests_DrawNode;
            tvQuests.AfterSelect += tvQuests_AfterSelect;
            // 
            // imageList
            // 
            imageList.ColorDepth = ColorDepth.Depth8Bit;
            imageList.ImageSize = new Size(32, 32);
            imageList.TransparentColor = Color.Transparent;
            // 
            // tsQuests
            // 
            tsQuests.Dock = DockStyle.Left;
            tsQuests.GripStyle = ToolStripGripStyle.Hidden;
            tsQuests.Items.AddRange(new ToolStripItem[] {
                tsrbActive,
                tsrbCompleted,
                tsrbAll,
                toolStripSeparator1,
                tsbReplay});
            tsQuests.Location = new Point(0, 0);
            tsQuests.Name = "tsQuests";
            tsQuests.Padding = new Padding(1);
            tsQuests.Size = new Size(88, 386);
            tsQuests.TabIndex = 6;
            tsQuests.Text = "tsQuests";
            // 
            // tsrbActive
            // 
            tsrbActive.Checked = true;
            tsrbActive.CheckState = CheckState.Checked;
            tsrbActive.Image = Properties.Resources.CheckBoxUnchecked_16x;
            tsrbActive.ImageTransparentColor = Color.Magenta;
            tsrbActive.Name = "tsrbActive";
            tsrbActive.Size = new Size(83, 20);
            tsrbActive.Text = "Active";
            tsrbActive.ToolTipText = "Only show active quests";
            tsrbActive.Click += tsrbFilter_CheckedChanged;
            // 
            // tsrbCompleted
            // 
            tsrbCompleted.Image = Properties.Resources.CheckBoxChecked_16x;
            tsrbCompleted.ImageTransparentColor = Color.Magenta;
            tsrbCompleted.Name = "tsrbCompleted";
            tsrbCompleted.Size = new Size(83, 20);
            tsrbCompleted.Text = "Completed";
            tsrbCompleted.ToolTipText = "Only show completed quests";
            tsrbCompleted.Click += tsrbFilter_CheckedChanged;
            // 
            // tsrbAll
            // 
            tsrbAll.Image = Properties.Resources.CheckBoxMixed_16x;
            tsrbAll.ImageTransparentColor = Color.Magenta;
            tsrbAll.Name = "tsrbAll";
            tsrbAll.Size = new Size(83, 20);
            tsrbAll.Text = "All Quests";
            tsrbAll.ToolTipText = "Show all quests";
            tsrbAll.CheckedChanged += tsrbFilter_CheckedChanged;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(83, 6);
            // 
            // tsbReplay
            // 
            tsbReplay.CheckOnClick = true;
            tsbReplay.Image = Properties.Resources.Next_16x;
            tsbReplay.ImageTransparentColor = Color.Magenta;
            tsbReplay.Name = "tsbReplay";
            tsbReplay.Size = new Size(83, 20);
            tsbReplay.Text = "Replayable";
            tsbReplay.ToolTipText = "Only show quests that are replayable";
            tsbReplay.Click += tsrbFilter_CheckedChanged;
            // 
            // rtbDetails
            // 
            rtbDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtbDetails.AutoWordSelection = true;
            rtbDetails.BackColor = Color.White;
            rtbDetails.BorderStyle = BorderStyle.None;
            rtbDetails.HideSelection = false;
            rtbDetails.Location = new Point(3, 297);
            rtbDetails.Name = "rtbDetails";
            rtbDetails.ReadOnly = true;
            rtbDetails.ShortcutsEnabled = false;
            rtbDetails.Size = new Size(390, 85);
            rtbDetails.TabIndex = 6;
            rtbDetails.Text = "";
            rtbDetails.ContentsResized += rtbDetails_ContentsResized;
            // 
            // tlpContent
            // 
            tlpContent.ColumnCount = 1;
            tlpContent.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpContent.Controls.Add(tvQuests, 0, 0);
            tlpContent.Controls.Add(rtbDetails, 0, 2);
            tlpContent.Controls.Add(panelHeaderQuestDetails, 0, 1);
            tlpContent.Dock = DockStyle.Fill;
            tlpContent.Location = new Point(88, 0);
            tlpContent.Name = "tlpContent";
            tlpContent.RowCount = 4;
            tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 75F));
            tlpContent.RowStyles.Add(new RowStyle());
            tlpContent.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlpContent.RowStyles.Add(new RowStyle());
            tlpContent.Size = new Size(396, 386);
            tlpContent.TabIndex = 8;
            // 
            // panelHeaderQuestDetails
            // 
            panelHeaderQuestDetails.Controls.Add(lblHeaderQuestDetails);
            panelHeaderQuestDetails.Controls.Add(lblHeaderQuestDetailsExpand);
            panelHeaderQuestDetails.Dock = DockStyle.Fill;
            panelHeaderQuestDetails.Location = new Point(0, 274);
            panelHeaderQuestDetails.Margin = new Padding(0);
            panelHeaderQuestDetails.Name = "panelHeaderQuestDetails";
            panelHeaderQuestDetails.Size = new Size(396, 20);
            panelHeaderQuestDetails.TabIndex = 55;
            // 
            // lblHeaderQuestDetails
            // 
            lblHeaderQuestDetails.BackColor = Color.White;
            lblHeaderQuestDetails.BorderStyle = BorderStyle.FixedSingle;
            lblHeaderQuestDetails.Dock = DockStyle.Fill;
            lblHeaderQuestDetails.ImageAlign = ContentAlignment.MiddleLeft;
            lblHeaderQuestDetails.Location = new Point(0, 0);
            lblHeaderQuestDetails.Margin = new Padding(0);
            lblHeaderQuestDetails.Name = "lblHeaderQuestDetails";
            lblHeaderQuestDetails.Size = new Size(371, 20);
            lblHeaderQuestDetails.TabIndex = 50;
            lblHeaderQuestDetails.Text = "Quest Details";
            lblHeaderQuestDetails.TextAlign = ContentAlignment.MiddleCenter;
            lblHeaderQuestDetails.Click += lblHeaderQuestDetails_Click;
            // 
            // lblHeaderQuestDetailsExpand
            // 
            lblHeaderQuestDetailsExpand.BorderStyle = BorderStyle.FixedSingle;
            lblHeaderQuestDetailsExpand.Dock = DockStyle.Right;
            lblHeaderQuestDetailsExpand.Image = Properties.Resources.Ellipsis_16x;
            lblHeaderQuestDetailsExpand.Location = new Point(371, 0);
            lblHeaderQuestDetailsExpand.Name = "lblHeaderQuestDetailsExpand";
            lblHeaderQuestDetailsExpand.Size = new Size(25, 20);
            lblHeaderQuestDetailsExpand.TabIndex = 52;
            lblHeaderQuestDetailsExpand.Click += lblHeaderExpand_Click;
            // 
            // cmsRowOptions
            // 
            cmsRowOptions.Items.AddRange(new ToolStripItem[] {
                tsmiPercent15,
                tsmiPercent25,
                tsmiPercent50,
                tsmiPercent75});
            cmsRowOptions.Name = "cmsRowOptions";
            cmsRowOptions.ShowImageMargin = false;
            cmsRowOptions.Size = new Size(72, 92);
            cmsRowOptions.ItemClicked += cmsRowOptions_ItemClicked;
            // 
            // tsmiPercent15
            // 
            tsmiPercent15.Name = "tsmiPercent15";
            tsmiPercent15.Size = new Size(71, 22);
            tsmiPercent15.Tag = "15";
            tsmiPercent15.Text = "15%";
            // 
            // tsmiPercent25
            // 
            tsmiPercent25.Name = "tsmiPercent25";
            tsmiPercent25.Size = new Size(71, 22);
            tsmiPercent25.Tag = "25";
            tsmiPercent25.Text = "25%";
            // 
            // tsmiPercent50
            // 
            tsmiPercent50.Name = "tsmiPercent50";
            tsmiPercent50.Size = new Size(71, 22);
            tsmiPercent50.Tag = "50";
            tsmiPercent50.Text = "50%";
            // 
            // tsmiPercent75
            // 
            tsmiPercent75.Name = "tsmiPercent75";
            tsmiPercent75.Size = new Size(71, 22);
            tsmiPercent75.Tag = "75";
            tsmiPercent75.Text = "75%";
            // 
            // GamePanelQuests
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 411);
            HideOnClose = true;
            InitialState = InitialStates.Visible;
            Margin = new Padding(2);
            Name = "GamePanelQuests";
            ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            Text = "Quest List";
            Controls.SetChildIndex(gwContent, 0);
            gwContent.ResumeLayout(false);
            gwContent.PerformLayout();
            tsQuests.ResumeLayout(false);
            tsQuests.PerformLayout();
            tlpContent.ResumeLayout(false);
            panelHeaderQuestDetails.ResumeLayout(false);
            cmsRowOptions.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Orders nodes by ascending QuestID; a pair in which either node lacks a Quest tag
        /// compares as equal.
        /// </summary>
        public class QuestNodeSorter : IComparer
        {
            public int Compare(object x, object y)
            {
                Quest qx = (x as TreeNode)?.Tag as Quest;
                Quest qy = (y as TreeNode)?.Tag as Quest;
                if (qx == null || qy == null)
                    return 0;

                return qx.QuestID < qy.QuestID ? -1 : 1;
            }
        }
    }
}
