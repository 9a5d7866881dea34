using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Common;
using Common.Settings;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.DockClient.GameSettings;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    public class CoreTests
    {
        [Fact]
        public void TextFormat_TurnsGameMarkupIntoFormattedRtf()
        {
            using (var rtb = new RichTextBox())
            {
                rtb.Rtf = TextFormat.FormatToRtf("plain [b]bold[/b] [i]italic[/i] {x}", Color.Black, "Arial", 10);

                Assert.Equal("plain bold italic {x}", rtb.Text);
                rtb.Select(rtb.Text.IndexOf("bold"), 4);
                Assert.True(rtb.SelectionFont.Bold);
                rtb.Select(rtb.Text.IndexOf("italic"), 6);
                Assert.True(rtb.SelectionFont.Italic);
                Assert.False(rtb.SelectionFont.Bold);
            }
        }

        public class TestToolbarPage : ToolbarSettingsPage
        {
            private ToolbarDisplayStyles _Bar = ToolbarDisplayStyles.Text;
            public ToolbarDisplayStyles Bar { get => _Bar; set => UpdateSetting(ref _Bar, value); }
        }

        private class ToolbarPanel : GamePanel
        {
            public readonly ToolStrip Strip = new ToolStrip();

            public ToolbarPanel()
            {
                Name = "ToolbarPanel";
                Strip.Items.Add(new ToolStripButton("Go"));
                gwContent.Controls.Add(Strip);
                RegisterToolbar(Strip, true, nameof(TestToolbarPage.Bar));
            }

            protected override ToolbarSettingsPage CustomToolbarSettingsPage => new TestToolbarPage();
        }

        [Fact]
        public void GamePanel_ToolbarFollowsItsToolbarSettingsPage()
        {
            var settings = new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".settings"), "Settings");
            using (var panel = new ToolbarPanel() { settingsManager = settings })
            {
                var page = settings.SettingsDisplay.Select(x => x.Page).OfType<TestToolbarPage>().Single();
                Assert.Equal(ToolStripItemDisplayStyle.Text, panel.Strip.Items[0].DisplayStyle);

                page.Bar = ToolbarSettingsPage.ToolbarDisplayStyles.IconAndText;
                page.ToolbarLocation = TabAlignment.Left;

                Assert.Equal(ToolStripItemDisplayStyle.ImageAndText, panel.Strip.Items[0].DisplayStyle);
                Assert.Equal(DockStyle.Left, panel.Strip.Dock);
            }
        }

        [Export(typeof(GamePanelBase))]
        public class DebugTestPanel : GamePanelBase
        {
            public override GamePanelTypeFlags GamePanelType => GamePanelTypeFlags.Debug;
        }

        [Fact]
        public void GamePanelLoader_FindsExportedPanelsThatTheAdvancedConfigFilters()
        {
            GlobalSettings.AddPluginLocation(typeof(CoreTests).Assembly);
            var panels = new GamePanelLoader().GamePanels;
            var config = new GameSettingsAdvancedGamePanelConfig();

            Assert.Contains(panels, x => x is DebugTestPanel);
            Assert.DoesNotContain(panels.Where(x => config.HasEnabledFlag(x.GamePanelType)), x => x is DebugTestPanel);
            config.DebugPanels = true;
            Assert.Contains(panels.Where(x => config.HasEnabledFlag(x.GamePanelType)), x => x is DebugTestPanel);
        }
    }
}
