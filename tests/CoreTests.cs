using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Common;
using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GamePlugins;
using RenmeFen.DockClient.Core.MapObjectUtility;
using RenmeFen.DockClient.GamePanels.NotesPanel;
using RenmeFen.DockClient.Plugins.Discord;
using RenmeFen.ServerInterface.Managers.MapManagement;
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
                // Giving the panel a settings manager registers exactly one toolbar page with that
                // manager.
                var page = settings.SettingsDisplay.Select(x => x.Page).OfType<NotesToolbarSettingsPage>().Single();
                var strip = (ToolStrip)panel.Controls.Find("tsNotes", true).Single();
                // The toolbar starts as text only.
                Assert.Equal(ToolStripItemDisplayStyle.Text, strip.Items[0].DisplayStyle);

                page.NotesToolbar = ToolbarSettingsPage.ToolbarDisplayStyles.IconAndText;
                page.ToolbarLocation = TabAlignment.Left;

                // Setting the page's properties restyles and moves the live strip without any
                // further call. TabAlignment.Left becomes DockStyle.Left.
                Assert.Equal(ToolStripItemDisplayStyle.ImageAndText, strip.Items[0].DisplayStyle);
                Assert.Equal(DockStyle.Left, strip.Dock);
            }
        }

        [Fact]
        public void Loaders_FindTheProgramsPanelsAndPluginsOnce()
        {
            // as Program.cs: the program's assembly and plugin locations; one given twice, one missing
            GlobalSettings.AddPluginLocation(typeof(GamePanelNotes).Assembly);
            // The same assembly is added twice, and the Single asserts below require the duplicate
            // to be ignored.
            GlobalSettings.AddPluginLocation(typeof(GamePanelNotes).Assembly);
            GlobalSettings.AddPluginLocation(typeof(GamePluginDiscord).Assembly);
            // A folder that does not exist adds no entry to PluginErrors.
            GlobalSettings.AddPluginLocation(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

            Assert.Single(new GamePanelLoader().GamePanels.OfType<GamePanelNotes>());
            var plugins = new GamePluginLoader();
            Assert.Single(plugins.GamePlugins.OfType<GamePluginDiscord>());
            Assert.Empty(plugins.PluginErrors);
        }

        [Fact]
        public void CustomLayoutData_KeepsSeparatorsAcrossItsPersistString()
        {
            var saved = new CustomLayoutData();
            // The key contains ':' and the value contains ';' and '='. The persist string must
            // keep them from being read as separators.
            saved.Save("a:b", "x;y=z");
            var loaded = new CustomLayoutData(saved.GetPersistString());

            Assert.True(loaded.Load("a:b", out string value));
            Assert.Equal("x;y=z", value);
            // Saving the loaded copy again must give back the identical string.
            Assert.Equal(saved.GetPersistString(), loaded.GetPersistString());
        }

        [Fact]
        public void MapObjectMerger_FindsTheWorldOffsetOfASavedMapAndMergesItThere()
        {
            // saved: x 10..14, y 0..4; the current map holds its columns 12..14 three columns on
            // (15..17) and two columns of its own, so the two maps' minimum corners differ
            MapCell Cell(int x, int y, uint face) { var c = new MapCell() { WorldX = x, WorldY = y }; c.Layers[0].Face = face; return c; }
            var saved = new MapObject();
            var current = new MapObject();
            for (int x = 10; x < 15; x++)
                for (int y = 0; y < 5; y++)
                {
                    // The face is 100 + x*10 + y, so every saved cell is distinct. For example,
                    // (10,0) gives 200 and (14,4) gives 244.
                    saved.SetCell(Cell(x, y, (uint)(100 + x * 10 + y)));
                    // Saved columns 12..14 go into current at columns 15..17, the same cell moved
                    // three columns on.
                    if (x >= 12)
                        current.SetCell(Cell(x + 3, y, (uint)(100 + x * 10 + y)));
                }
            for (int y = 0; y < 5; y++)
            {
                // Columns 18 and 19 hold faces that saved does not contain.
                current.SetCell(Cell(18, y, 900));
                current.SetCell(Cell(19, y, 901));
            }

            Assert.True(MapObjectMerger.CompareMaps(current, saved, out int offsetX, out int offsetY));
            // The offset is current minus saved: 15 - 12 = 3 in x and 0 in y.
            Assert.Equal((3, 0), (offsetX, offsetY));
            MapObjectMerger.MergeMap(current, saved, offsetX, offsetY);
            // Saved (10,0), with face 200, lands at 10 + 3 = 13, a column that current did not
            // hold before the merge.
            Assert.Equal(200u, current.GetCell(13, 0).Layers[0].Face);
        }
    }
}
