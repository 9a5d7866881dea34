/*
 * Shows the game's commands in a dockable, owner-drawn tree and lets the user send them. When a
 * game instance is added, the tree is refilled from the loaded game data, and each node is tagged
 * with its GameCommand. The action menu helper wraps the tree and adds three actions: send the
 * command, send help for it, and show its description. Dragging a node hands its command string to
 * the drop target. Each row is drawn as a name line above a tooltip line.
 */
using Common.WinForms;
using Common.WinForms.ActionMenuHelper;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Utility.Forms;
using RenmeFen.DockClient.Data;
using RenmeFen.DockClient.Properties;
using RenmeFen.ServerInterface.Definitions.NewClient;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.Gfx.Extensions;
using TheBlackRoom.WinForms.Controls;

namespace RenmeFen.DockClient.GamePanels.CommandPanel
{
    [Export(typeof(GamePanelBase))]
    public partial class GamePanelCommand : GamePanelBase
    {
        #region Action Menu Helper

        /// <summary>
        /// Created in the constructor around tvCommands. Its ActionMenu is also themed through
        /// ApplyThemeToolStrip.
        /// </summary>
        private TreeViewActionMenuHelper _treeViewActionHelper = null;

        #endregion

        #region Constructor Destructor

        public GamePanelCommand() : base()
        {
            InitializeComponent();

            // Events
            GameInstanceChanged += GamePanel_GameInstanceChanged;

            // Must come after InitializeComponent, which creates tvCommands, and before
            // SetupActions, which registers actions on this helper.
            _treeViewActionHelper = new TreeViewActionMenuHelper(tvCommands);

            SetupActions();
        }

        #endregion

        #region Events

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Skips the repaint when the size changes before InitializeComponent has created the
            // tree.
            if (tvCommands == null) return;

            // Rows are trimmed with an ellipsis to the current width, so a resize needs a full
            // repaint to lay the text out again.
            tvCommands.Invalidate();
        }

        #endregion

        #region Actions

        private void SetupActions()
        {
            // The command is first echoed to the message log with a "# " prefix, then sent as it
            // stands.
            _treeViewActionHelper.AddAction<GameCommand>("Send Command", null, (command) =>
            {
                gameInstance.MessageManager.AddClientMessage("# " + command.CommandString, MsgSubTypeClient.Command);
                gameInstance.UserCommandManager.SendUserCommand(command.CommandString);
            }, ActionShortcuts.Ctrl_C, "Tag");

            // For a command "look", this logs "# help look" and sends "help look".
            _treeViewActionHelper.AddAction<GameCommand>("Send Help Command", null, (command) =>
            {
                gameInstance.MessageManager.AddClientMessage("# help " + command.CommandString, MsgSubTypeClient.Command);
                gameInstance.UserCommandManager.SendUserCommand("help " + command.CommandString);
            }, ActionShortcuts.Shift_F1, "Tag");

            // This action uses the tree's selected node rather than its own argument. The tooltip
            // text becomes the message body and the node text the title.
            _treeViewActionHelper.AddAction("Show Description", null, (node) =>
            {
                FormFormattedMessageBox.Show(this, tvCommands.SelectedNode.ToolTipText, tvCommands.SelectedNode.Text);
            }, ActionShortcuts.ALT_ENTER);
        }

        #endregion

        #region GamePanel Overrides

        public override Image ToolMenuImage => Resources.GlobalOffset_16x;

        public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;
        public override GamePanelTypeFlags GamePanelType => GamePanelTypeFlags.Other;

        protected override System.Collections.Generic.IEnumerable<Control> ApplyThemeBackgroundColour => base.ApplyThemeBackgroundColour.Concat(tvCommands);

        protected override System.Collections.Generic.IEnumerable<Control> ApplyThemeForegroundColour => base.ApplyThemeForegroundColour.Concat(tvCommands);

        protected override System.Collections.Generic.IEnumerable<Control> ApplyThemeFont => base.ApplyThemeFont.Concat(tvCommands);

        protected override System.Collections.Generic.IEnumerable<ToolStrip> ApplyThemeToolStrip => base.ApplyThemeToolStrip.Concat(_treeViewActionHelper.ActionMenu);

        #endregion

        #region GameInstance Events

        private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
        {
            if (e.Type == ChangeTypes.Adding)
            {
                // Only single-word commands are listed, sorted by command string, so each entry
                // can be sent as it stands. A new game instance lists them anew.
                tvCommands.Nodes.Clear();
                foreach (var command in GameDataLoader.GameData.Commands.Where(x => !x.CommandString.Contains(' ')).OrderBy(x => x.CommandString).ToList())
                {
                    // Node text is the quoted command string, followed by " - " and its
                    // parameterised title.
                    var newNode = tvCommands.Nodes.Add($"\"{command.CommandString}\" - {command.ParameteredTitle}");
                    newNode.ToolTipText = command.ParameteredToolTip;
                    newNode.Tag = command;
                }

                tvCommands.ExpandAll();
            }
        }

        #endregion

        #region TreeView Events

        private void tvCommands_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            var treeView = sender as TreeView;
            var bounds = e.Bounds;

            // The themed background fills the whole row bounds before they are narrowed for
            // indentation.
            Core.GameSettings.GameSettingsThemeWindowHelper.DrawThemedBackground(gsThemeWindow, treeView, e);

            // Moves the left edge in by one indent per tree level. Every node here is a root node,
            // so nothing moves.
            bounds.Shrink(e.Node.Level * treeView.Indent, 0, 0, 0);

            var foreColour = Core.GameSettings.GameSettingsThemeWindowHelper.GetThemedForegroundColour(gsThemeWindow, treeView, e);
            // The name takes the top 40 percent of the row, about 16 of the 40-pixel item height.
            // The rest, about 24 pixels, is left for the tooltip.
            var nameRect = bounds.SliceTopPercent(0.4f, out var tooltipBounds);

            using (var format = new StringFormat()
            {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.NoClip,
                Trimming = StringTrimming.EllipsisCharacter,
                HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None
            })
            {
                e.DrawString(e.Node.Text, nameRect, null, foreColour, format);
                // The tooltip line is drawn only if there is room left below the name.
                if (!tooltipBounds.IsEmpty) e.DrawString(e.Node.ToolTipText, tooltipBounds, gsThemeWindow.SecondaryFont, gsThemeWindow.SecondaryForegroundColour, format);
            }
        }

        private void tvCommands_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only nodes tagged with a GameCommand start a drag. The dragged data is the plain
            // command string, offered as a link.
            if (e.Item is TreeNode node && node.Tag is GameCommand command)
                tvCommands.DoDragDrop(command.CommandString, DragDropEffects.Link);
        }

        #endregion
    }
}
