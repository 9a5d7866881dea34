using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Data;
using RenmeFen.DockClient.GamePanels.CharacterPanel;
using RenmeFen.DockClient.GamePanels.CommandPanel;
using RenmeFen.DockClient.GamePanels.SkillPanel;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    /// <summary>
    /// Local commands typed in the command line and commands sent from the Commands panel.
    /// </summary>
    public class LocalCommandTests
    {
        [Fact]
        public void PanelCommandsActOnTheNamedPanelOnly()
        {
            var game = new GameInstance();
            using (var form = new Form())
            using (var dock = new DockPanel() { Theme = new VS2015LightTheme(), Dock = DockStyle.Fill })
            using (var skills = new GamePanelSkills() { gameInstance = game })
            using (var character = new GamePanelCharacter() { gameInstance = game })
            {
                form.Controls.Add(dock);
                skills.Show(dock, DockState.DockLeft);
                character.Show(dock, DockState.DockRight);
                var commands = game.UserCommandManager;

                // An unknown panel name leaves every panel as it was.
                commands.SendUserCommand("closepanel NoSuchPanel");
                Assert.False(skills.IsHidden || character.IsHidden);

                commands.SendUserCommand("closepanel GamePanelSkills");
                Assert.True(skills.IsHidden);
                Assert.False(character.IsHidden);

                // Commands separated by ';' run in turn.
                commands.SendUserCommand("togglepanel GamePanelCharacter; showpanel GamePanelSkills");
                Assert.True(character.IsHidden);
                Assert.False(skills.IsHidden);

                commands.SendUserCommand("enableautohidepanel GamePanelSkills");
                // The panel auto-hides on the side it was docked to.
                Assert.Equal(DockState.DockLeftAutoHide, skills.DockState);

                // Each local command is listed once.
                Assert.Single(commands.LocalCommands, x => x == "closepanel");
            }
        }

        [Fact]
        public void CommandsPanelSendsTheCommandOrItsHelp()
        {
            var game = new GameInstance();
            var echoed = new List<string>();
            var sent = new List<string>();
            game.MessageManager.Message += (s, e) => echoed.Add(e.Message);
            game.UserCommandManager.OnUserCommand += (s, e) => sent.Add(e.Command + " " + e.Parameters);
            var listed = new GameCommand() { CommandString = "listed" + Guid.NewGuid().ToString("N") };
            // GameData is static, so the command added here is removed at the end.
            GameDataLoader.GameData.Commands.Add(listed);
            using (var panel = new GamePanelCommand() { gameInstance = game })
            {
                var tree = (TreeView)panel.Controls.Find("tvCommands", true).Single();
                // A node built by hand, tagged with a GameCommand like the panel's own nodes.
                tree.SelectedNode = tree.Nodes.Add("bowmode");
                tree.SelectedNode.Tag = new GameCommand() { CommandString = "bowmode" };
                var actions = tree.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().ToList();

                actions.Single(x => x.Text == "Send Help Command").PerformClick();
                actions.Single(x => x.Text == "Send Command").PerformClick();

                // Each command sent is echoed with "# " in front.
                Assert.Equal(new[] { "# help bowmode", "# bowmode" }, echoed);
                // Help goes out as the command "help" with "bowmode" as its parameters. Send
                // Command has empty parameters, which leaves the trailing space.
                Assert.Equal(new[] { "help bowmode", "bowmode " }, sent);

                // the next connection's game instance lists the commands anew
                panel.gameInstance = new GameInstance();
                Assert.Single(tree.Nodes.Cast<TreeNode>(), x => x.Tag == listed);
            }
            GameDataLoader.GameData.Commands.Remove(listed);
        }
    }
}
