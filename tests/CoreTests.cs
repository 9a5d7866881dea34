using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Common;
using Common.Settings;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GamePlugins;
using RenmeFen.DockClient.GamePanels.NotesPanel;
using RenmeFen.DockClient.Plugins.Discord;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    public class CoreTests
    {
        [Fact]
        public void NotesToolbar_FollowsItsToolbarSettingsPage()
        {
            var settings = new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".settings"), "Settings");
            using (var panel = new GamePanelNotes() { settingsManager = settings })
            {
                var page = settings.SettingsDisplay.Select(x => x.Page).OfType<NotesToolbarSettingsPage>().Single();
                var strip = (ToolStrip)panel.Controls.Find("tsNotes", true).Single();
                Assert.Equal(ToolStripItemDisplayStyle.Text, strip.Items[0].DisplayStyle);

                page.NotesToolbar = ToolbarSettingsPage.ToolbarDisplayStyles.IconAndText;
                page.ToolbarLocation = TabAlignment.Left;

                Assert.Equal(ToolStripItemDisplayStyle.ImageAndText, strip.Items[0].DisplayStyle);
                Assert.Equal(DockStyle.Left, strip.Dock);
            }
        }

        [Fact]
        public void Loaders_FindTheProgramsPanelsAndPluginsOnce()
        {
            // as Program.cs: the program's assembly and plugin locations; one given twice, one missing
            GlobalSettings.AddPluginLocation(typeof(GamePanelNotes).Assembly);
            GlobalSettings.AddPluginLocation(typeof(GamePanelNotes).Assembly);
            GlobalSettings.AddPluginLocation(typeof(GamePluginDiscord).Assembly);
            GlobalSettings.AddPluginLocation(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

            Assert.Single(new GamePanelLoader().GamePanels.OfType<GamePanelNotes>());
            var plugins = new GamePluginLoader();
            Assert.Single(plugins.GamePlugins.OfType<GamePluginDiscord>());
            Assert.Empty(plugins.PluginErrors);
        }
    }
}
