using Common;
using Common.Settings;
using Discord;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePlugins;
using RenmeFen.DockClient.Plugins.Discord;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
	/// <summary>
	/// The Discord plugin, found through GamePluginLoader, run against the real game server named by
	/// CROSSFIRE_SERVER as in ServerTests; the Discord SDK stand-in keeps the activity it was given.
	/// </summary>
	public class DiscordPluginTests
	{
		private static Activity? WaitForActivity(Func<Activity, bool> done)
		{
			for (int i = 0; i < 300 && !(ActivityManager.LastActivity is Activity a && done(a)); i++)
				Thread.Sleep(100);
			return ActivityManager.LastActivity;
		}

		[Fact]
		public void ActivityShowsTheServerAndThePlayedCharacterWithItsLevel()
		{
			GlobalSettings.AddPluginLocation(typeof(GamePluginDiscord).Assembly);
			var plugin = new GamePluginLoader().GamePlugins.OfType<GamePluginDiscord>().Single();
			var game = new GameInstance();
			var settings = new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".settings"), "Settings");
			plugin.gameInstance = game;
			plugin.settingsManager = settings;
			// as FormMain does once loaded: the integration setting switches the SDK on
			settings.ManuallyTriggerSettingChanged(false);
			Assert.Equal("<Unknown Character>", ActivityManager.LastActivity?.State);

			var server = (Environment.GetEnvironmentVariable("CROSSFIRE_SERVER") ?? "127.0.0.1:13327").Split(':');
			string name = "Dc" + new string(Guid.NewGuid().ToString("N").Where(char.IsLetter).Take(8).ToArray()), password = "pw" + name;
			game.OnLogin += (s, e) => game.ClientToServer.SendProtocolAccountNew(name, password);
			game.ServerToClient.AccountPlayer += (s, e) =>
			{
				if (e.PlayerCount == 0)
					game.ClientToServer.SendProtocolCreatePlayer(name, password, new[] { "race human_player", "class warrior_class",
						"Str 12", "Dex 12", "Con 12", "Wis 12", "Cha 12", "Int 12", "Pow 12", "starting_map map_scorn" });
			};
			game.Connection.Connect(server[0], int.Parse(server[1]));
			try
			{
				// the server gives the character's name in its title ("Player: <name> the human")
				var played = WaitForActivity(a => a.State?.Contains(name) == true && game.PlayerManager.Player.Level > 0).Value;
				Assert.Equal(server[0], played.Details);
				Assert.Equal($"{game.PlayerManager.Player.Title} (Level {game.PlayerManager.Player.Level})", played.State);
			}
			finally
			{
				game.Connection.Disconnect();
			}

			// the host is shown only while connected
			Assert.Equal("<Unknown Server>", WaitForActivity(a => a.Details == "<Unknown Server>")?.Details);
			plugin.CleanupGamePlugin();
		}
	}
}
