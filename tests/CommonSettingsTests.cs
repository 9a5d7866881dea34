using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;

using Common;
using Common.Settings;
using RenmeFen.DockClient.Core.GamePlugins;
using RenmeFen.DockClient.GameSettings;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    public class CommonSettingsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public CommonSettingsTests() => Directory.CreateDirectory(_folder);

        public void Dispose() => Directory.Delete(_folder, true);

        private string FileName(string name) => Path.Combine(_folder, name);

        [Fact]
        public void ChangedSetting_IsSavedAndReadBackByANewManager()
        {
            var manager = new SettingsManager(FileName("settings"), "Settings");
            var page = manager.RequestSettingsPage<GameSettingsGeneral>("general");
            string changed = null;
            page.SettingChanged += (s, e) => changed = e.SettingName;

            page.EchoToolbarCommands = false;

            Assert.Equal(nameof(GameSettingsGeneral.EchoToolbarCommands), changed);
            Assert.Same(page, manager.RequestSettingsPage<GameSettingsGeneral>("general"));
            var reread = new SettingsManager(FileName("settings"), "Settings").RequestSettingsPage<GameSettingsGeneral>("general");
            Assert.False(reread.EchoToolbarCommands);
            Assert.True(reread.ApplyItemsInOpenContainer);
        }

        [Fact]
        public void ExportedSettings_ImportIntoAnotherManagerAndItsFile()
        {
            var source = new SettingsManager(FileName("a"), "Settings");
            source.RequestSettingsPage<GameSettingsGeneral>("general").EchoToolbarCommands = false;
            Assert.True(source.ExportSettings(FileName("export")));

            var target = new SettingsManager(FileName("b"), "Settings");
            var page = target.RequestSettingsPage<GameSettingsGeneral>("general");
            string changed = null;
            page.SettingChanged += (s, e) => changed = e.SettingName;

            Assert.False(target.ImportSettings(FileName("missing")));
            Assert.True(page.EchoToolbarCommands);
            Assert.True(target.ImportSettings(FileName("export")));

            Assert.False(page.EchoToolbarCommands);
            Assert.Equal(nameof(GameSettingsGeneral.EchoToolbarCommands), changed);
            Assert.False(new SettingsManager(FileName("b"), "Settings").RequestSettingsPage<GameSettingsGeneral>("general").EchoToolbarCommands);
        }

        [Export(typeof(GamePluginBase))]
        public class TestPlugin : GamePluginBase { }

        [Fact]
        public void GamePluginLoader_FindsExportedPluginOnce()
        {
            GlobalSettings.AddPluginLocation(typeof(CommonSettingsTests).Assembly);
            GlobalSettings.AddPluginLocation(typeof(CommonSettingsTests).Assembly);
            GlobalSettings.AddPluginLocation(FileName("no such folder"));

            var loader = new GamePluginLoader();

            Assert.Single(loader.GamePlugins.OfType<TestPlugin>());
            Assert.Empty(loader.PluginErrors);
        }
    }
}
