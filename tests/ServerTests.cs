using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.DragDrop;
using RenmeFen.DockClient.Core.Managers.ServerPlayerManagement;
using RenmeFen.DockClient.Data;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.ItemManagement;
using RenmeFen.ServerInterface.Managers.PlayerManagement;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RenmeFen.DockClient.Tests
{
	/// <summary>
	/// Against the real game server named by CROSSFIRE_SERVER (host:port, default 127.0.0.1:13327),
	/// through GameInstance as FormMain creates it. Each test uses a new account.
	/// </summary>
	public class ServerTests : IDisposable
	{
		/// <summary>
		/// The limit applies to each WaitFor call separately.
		/// </summary>
		const int TimeoutMs = 10000;
		const string Password = "secret1";
		static readonly string Server = Environment.GetEnvironmentVariable("CROSSFIRE_SERVER") ?? "127.0.0.1:13327";

		readonly GameInstance game = new GameInstance();
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own account, "t" plus
		/// 10 hex digits.
		/// </summary>
		readonly string account = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
		readonly ConcurrentQueue<AccountPlayerEventArgs> accountPlayers = new ConcurrentQueue<AccountPlayerEventArgs>();

		public ServerTests()
		{
			// Subscribed before any connection, so no accountplayers reply is missed.
			game.ServerToClient.AccountPlayer += (s, e) => accountPlayers.Enqueue(e);
		}

		public void Dispose()
		{
			// Runs after each test, whether it passed or failed.
			game.Connection.Disconnect();
		}

		static void WaitFor(Func<bool> done, string what)
		{
			var clock = Stopwatch.StartNew();
			while (!done())
			{
				// Fails the test with what it was waiting for once 10 s pass.
				Assert.True(clock.ElapsedMilliseconds < TimeoutMs, "timed out waiting for " + what);
				Thread.Sleep(50);
			}
		}

		internal static int Connect(GameInstance instance)
		{
			// Stays at -1 until OnLogin fires. The handler stays subscribed to the instance.
			int method = -1;
			instance.OnLogin += (s, e) => method = e.LoginMethod;
			var hostPort = Server.Split(':');
			Assert.True(instance.Connection.Connect(hostPort[0], int.Parse(hostPort[1])));
			WaitFor(() => method >= 0, "version/setup to reach OnLogin");
			return method;
		}

		/// <summary>
		/// Asks for a character made from what InfoManager learnt (race, class, points, starting map).
		/// </summary>
		internal static void CreateCharacter(GameInstance game, string name, string password)
		{
			var info = game.InfoManager;
			// Read from the "V points N" line, third word.
			var points = int.Parse(info.NewCharInfo.First(x => x.StartsWith("V points ")).Split(' ')[2]);
			var stats = info.NewCharInfo.First(x => x.StartsWith("V statname ")).Split(' ').Skip(2).ToList();
			// Points are split evenly, with the remainder going to the first stat. For example, 17
			// points over 6 stats gives 7, 2, 2, 2, 2, 2.
			var options = stats.Select((x, i) => $"{x} {points / stats.Count + (i == 0 ? points % stats.Count : 0)}").ToList();
			// Prefers human_player and warrior_class when offered, otherwise the first one listed.
			options.Add("race " + (info.Races.Contains("human_player") ? "human_player" : info.Races[0]));
			options.Add("class " + (info.Classes.Contains("warrior_class") ? "warrior_class" : info.Classes[0]));
			options.Add("starting_map " + info.StartingMaps[0].Arch);
			game.ClientToServer.SendProtocolCreatePlayer(name, password, options);
		}

		/// <summary>
		/// New account, then a character made from what InfoManager learnt (race, class, points,
		/// starting map), played until the player object and its stats are there.
		/// </summary>
		void PlayNewCharacter()
		{
			Assert.Equal(2, Connect(game));
			game.ClientToServer.SendProtocolAccountNew(account, Password);
			WaitFor(() => accountPlayers.Any(), "accountplayers");
			// A new account has no characters.
			Assert.Equal(0, accountPlayers.First().PlayerCount);

			// The character's name is the account plus "c". The players test looks for that name.
			CreateCharacter(game, account + "c", Password);

			// MaxHealth above 0 shows the stats have arrived, not just the player object.
			WaitFor(() => game.PlayerManager.Player.ValidPlayer && game.PlayerManager.Player.MaxHealth > 0, "player and stats");
		}

		[Fact]
		public void NewCharacter_PlayerStatsMessagesItemsMapFacesAndSkillsArrive()
		{
			var playerChanges = new ConcurrentQueue<DataUpdatedEventArgs<Player>>();
			var messages = new ConcurrentQueue<MsgTypes>();
			game.PlayerManager.DataChanged += (s, e) => playerChanges.Enqueue(e);
			game.MessageManager.Message += (s, e) => messages.Enqueue(e.MessageType);

			PlayNewCharacter();

			var info = game.InfoManager;
			Assert.True(info.ExperienceTable.Length > 100);
			Assert.Equal(2000UL, info.ExperienceTable[2]);
			Assert.Contains("Fire", info.GetSpellPaths(2 | 4));

			var player = game.PlayerManager.Player;
			Assert.True(player.Level >= 1 && player.Health > 0 && player.Strength > 0);
			Assert.Contains(playerChanges, x => x.Modification == DataModificationTypes.Updated && x.UpdatedProperties?.Contains(nameof(Player.Health)) == true);
			WaitFor(() => messages.Any(x => x != MsgTypes.Client), "a drawextinfo message");

			WaitFor(() => game.ItemManager.Any(x => x.Location == ItemLocations.Player), "inventory items");
			var item = game.ItemManager.First(x => x.Location == ItemLocations.Player);
			Assert.False(string.IsNullOrEmpty(item.Name));
			WaitFor(() => game.FaceManager.GetFace(item.Face, null, true) != null, "the item's face image");

			WaitFor(() => game.MapManager.CurrentMap.Cells.Any(c => c.Layers.Any(l => l.Face != 0)), "map cells");

			WaitFor(() => game.SkillManager.Any(), "skills");
			Assert.All(game.SkillManager, x => Assert.True(info.Skills.ContainsKey(x.SkillID)));
		}

		[Fact]
		public void WrongPassword_GivesFailure_ThenRightPasswordLogsIn()
		{
			Connect(game);
			game.ClientToServer.SendProtocolAccountNew(account, Password);
			WaitFor(() => accountPlayers.Any(), "accountplayers after accountnew");

			// A second connection logs in to the account the first one created.
			var second = new GameInstance();
			try
			{
				var failed = new ConcurrentQueue<FailureEventArgs>();
				var loggedIn = new ConcurrentQueue<AccountPlayerEventArgs>();
				second.ServerToClient.Failure += (s, e) => failed.Enqueue(e);
				second.ServerToClient.AccountPlayer += (s, e) => loggedIn.Enqueue(e);
				Connect(second);

				second.ClientToServer.SendProtocolAccountLogin(account, "wrong" + Password);
				WaitFor(() => failed.Any(), "failure");
				// The failure names the command that failed.
				Assert.Equal("accountlogin", failed.First().ProtocolCommand);
				// A wrong password must not produce an accountplayers reply.
				Assert.Empty(loggedIn);

				second.ClientToServer.SendProtocolAccountLogin(account, Password);
				WaitFor(() => loggedIn.Any(), "accountplayers after the right password");
			}
			finally
			{
				second.Connection.Disconnect();
			}
		}

		[Fact]
		public void UpdItemChangesItem_DelInvEmptiesOpenedContainer()
		{
			PlayNewCharacter();
			WaitFor(() => game.ItemManager.Any(x => x.Name.StartsWith("sack")), "the sack");
			var changes = new ConcurrentQueue<DataUpdatedEventArgs<Item>>();
			game.ItemManager.DataChanged += (s, e) => changes.Enqueue(e);

			// Taking off a worn item: upditem clears its applied flags.
			var worn = game.ItemManager.First(x => x.IsApplied);
			game.ClientToServer.SendProtocolApply((int)worn.Tag);
			WaitFor(() => changes.Any(x => x.Data == worn && x.Modification == DataModificationTypes.Updated && x.WasUpdated(nameof(Item.Flags))), "upditem of the worn item");
			Assert.False(worn.IsApplied);

			// An item put into the sack is in a container carried by the player.
			var sack = game.ItemManager.First(x => x.Name.StartsWith("sack"));
			// (A sack only takes money.)
			var content = game.ItemManager.FirstOrDefault(x => x.Name.EndsWith(" coin"));
			// If no coin is carried, the message lists what is.
			Assert.True(content != null, "no coins among " + string.Join(", ", game.ItemManager.Select(x => x.Name)));
			game.ClientToServer.SendProtocolApply((int)sack.Tag);
			game.ClientToServer.SendProtocolMove((int)sack.Tag, (int)content.Tag, 0);
			WaitFor(() => game.ItemManager.GetItemByTag(content.Tag)?.IsInContainer == true, "the item in the sack");
			Assert.Equal(ItemLocations.Player, game.ItemManager.GetItemByTag(content.Tag).Location);
			Assert.False(game.ItemManager.HasOpenContainer);

			// Opening sends delinv for the sack (its contents go) and then the contents again.
			while (changes.TryDequeue(out _)) { }
			game.ClientToServer.SendProtocolApply((int)sack.Tag);
			WaitFor(() => game.ItemManager.HasOpenContainer, "the sack to open");
			WaitFor(() => changes.Any(x => x.Modification == DataModificationTypes.Added && x.Data?.Tag == content.Tag), "the item listed again");
			var order = changes.Where(x => x.Data?.Tag == content.Tag).Select(x => x.Modification).ToArray();
			// The coin must be removed with the sack's old contents before it is added back.
			Assert.Equal(new[] { DataModificationTypes.Removed, DataModificationTypes.Added }, order);
		}

		[Fact]
		public void DroppedItemSkillAndCommandBecomeCommands()
		{
			PlayNewCharacter();
			WaitFor(() => game.SkillManager.Any() && game.ItemManager.Any(x => x.Location == ItemLocations.Player && !x.IsInContainer), "skills and items");
			var item = game.ItemManager.First(x => x.Location == ItemLocations.Player && !x.IsInContainer);
			var skill = game.SkillManager.First();

			// what the inventory, skill and command panels drag
			Assert.Contains($"apply {item.Name}", Dropped(item));
			Assert.Contains($"use_skill {game.InfoManager.Skills[skill.SkillID].Name}", Dropped(skill));
			Assert.Equal(new[] { "who" }, Dropped("who"));
		}

		/// <summary>
		/// A drop target's DragOver then DragDrop, as the quick keys and the keybind list have them.
		/// </summary>
		List<string> Dropped(object data)
		{
			// The data is wrapped as a drag would carry it, with Link allowed.
			var e = new DragEventArgs(new System.Windows.Forms.DataObject(data), 0, 0, 0, DragDropEffects.Link, DragDropEffects.None);
			// DragOver runs first, as in the real drop targets, then the drop is converted.
			DragDropHelper.CheckDragOverCommand(e);
			return DragDropHelper.ConvertDragDropToCommands(game, e).Select(x => x.Command).ToList();
		}

		[Fact]
		public void AutoCompleteOffersGameDataCommandsWithThePlayersSkills()
		{
			// as FormMain: game data loaded, then the list rebuilt
			var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameData");
			// Game data must be loaded before the rebuild, and the rebuild must happen before
			// play. The player's skills are added once they arrive.
			GameDataLoader.LoadGameDataFile(Path.Combine(folder, "GameData.xml"));
			GameDataLoader.LoadGameDataFolder(Path.Combine(folder, "Commands"), "*.*");
			game.AutoCompleteManager.RebuildAutoCompleteCommands();
			PlayNewCharacter();

			WaitFor(() => game.SkillManager.Any(), "skills");
			var skill = game.InfoManager.Skills[game.SkillManager.First().SkillID].Name.ToLower();
			WaitFor(() => game.AutoCompleteManager.AutoCompleteCommands.Contains("use_skill " + skill), "use_skill with the player's skill");
			Assert.Contains("who", game.AutoCompleteManager.AutoCompleteCommands);
		}

		[Fact]
		public void ServerPlayersComeFromPlayersEnteringTheWhoListAndPlayersLeaving()
		{
			var players = game.ServerPlayerManager;
			// A second instance gives another GameInstance and account. Disposing it disconnects
			// that player, which must then show as logged out.
			var other = new ServerTests();
			try
			{
				other.PlayNewCharacter();
				PlayNewCharacter();
				// the server announces every player entering, this one too
				WaitFor(() => players.Any(x => x.PlayerName == account + "c" && x.Active && x.Action == ServerPlayerActions.LoggedIn), "the player entering");
				// the other player entered before: only who lists it
				game.UserCommandManager.SendUserCommand("who");
				// The other player entered before this one connected, so only the who list reports
				// it.
				WaitFor(() => players.Any(x => x.PlayerName == other.account + "c" && x.Active), "the other player in the who list");
			}
			finally
			{
				other.Dispose();
			}
			// Checked after Dispose, once the other connection is closed.
			WaitFor(() => players.Any(x => x.PlayerName == other.account + "c" && !x.Active && x.Action == ServerPlayerActions.LoggedOut), "the other player leaving");
		}
	}
}
