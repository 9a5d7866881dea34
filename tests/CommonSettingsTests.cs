using System;
using System.IO;
using System.Linq;

using Common.Settings;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.GameDialogs;
using RenmeFen.DockClient.GameSettings;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
    /// <summary>
    /// Each test works in its own new temporary folder, which Dispose deletes with everything in
    /// it.
    /// </summary>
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
            // This second manager reads the same file without any save call, so the change must be
            // written to disk when the property is set.
            var reread = new SettingsManager(FileName("settings"), "Settings").RequestSettingsPage<GameSettingsGeneral>("general");
            Assert.False(reread.EchoToolbarCommands);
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

            // Importing a file that does not exist returns false and leaves the page at its
            // default value of true.
            Assert.False(target.ImportSettings(FileName("missing")));
            Assert.True(page.EchoToolbarCommands);
            // The import updates the page that was already requested in place and raises
            // SettingChanged for it. A fresh request is not needed.
            Assert.True(target.ImportSettings(FileName("export")));

            Assert.False(page.EchoToolbarCommands);
            Assert.Equal(nameof(GameSettingsGeneral.EchoToolbarCommands), changed);
        }

        [Fact]
        public void RecentServers_AreSavedReloadedAndRemoved_WithoutThePasswordInPlainText()
        {
            // DataFolder is static. Pointing it at this test's folder keeps the server list out of
            // the user's own data.
            UserData.DataFolder = _folder;
            var list = RecentServerList.LoadRecents();
            list.AddRecent(new RecentServerInfo() { Host = "127.0.0.1", Port = 13327, UserName = "h18user", SavePassword = true, Password = "h18secret" });
            list.AddRecent(new RecentServerInfo() { Host = "server.example", Port = 13327 });

            Assert.DoesNotContain("h18secret", File.ReadAllText(UserData.BuildGlobalDataFileName("serverlist")));
            var reloaded = RecentServerList.LoadRecents();
            // The most recently added server comes first, and it still does after a reload from
            // the file.
            Assert.Equal(new[] { "server.example", "127.0.0.1" }, reloaded.Servers.Select(x => x.Host));
            // The password is absent from the file text but comes back after a reload, because it
            // is stored in a form other than plain text.
            Assert.Equal("h18secret", reloaded.Servers[1].Password);

            // The removal is written at once, as the fresh load that follows shows.
            reloaded.RemoveRecent(reloaded.Servers[0]);
            Assert.Equal(new[] { "127.0.0.1" }, RecentServerList.LoadRecents().Servers.Select(x => x.Host));
        }
    }
}
