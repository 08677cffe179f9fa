/*
 * Drives the admin tools' screens from end to end against players created by playing the game.
 * Each test signs players in through the game's normal start, writes their alias mappings to
 * storage, and restarts the game in tools mode. It then sets labels and values on a screen and
 * executes that screen's named functions. Queued processes run only after the "Run" function, and
 * their results appear only as Frames pumps the game state, the player cache and the clan updates.
 * To read a profile back, a test starts the game again as that player, which loads the profile
 * afresh.
 */
using System;
using PlayerIOClient;
using Xunit;

public class ToolsTests
{
	/// <summary>
	/// The "N" format gives 32 hex digits with no hyphens, so "admin" becomes "admin-" followed by
	/// 32 characters. This keeps ids from different tests and runs apart when they share one
	/// storage.
	/// </summary>
	static string NewId(string name)
	{
		return name + "-" + Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// Players made by playing, each with an account mapping of the alias; then the tools start.
	/// </summary>
	static string[] StartTools(params string[] aliases)
	{
		// Aliases map one to one onto fresh ids. With no aliases the array is empty and only the
		// tools start, which later tests use as a plain restart.
		string[] ids = Array.ConvertAll(aliases, NewId);
		for (int i = 0; i < ids.Length; i++)
		{
			// Each call starts the game anew as this player, so the profile is created and saved
			// by the same path a first start takes.
			Player player = TestGame.LoadPlayer(ids[i]);
			// Ratings rise with position: 100, 200 and 300 for three aliases. The search test's
			// minimum of 150 relies on this to drop only the first player.
			player.PlayerRating.RatingValue = 100 * (i + 1);
			player.PlayerRating.SaveUpdatedRatingValue();
			// Mappings with account type 1 are the ones the alias search filters on, since the
			// screen's AccountType is set to 1 before searching.
			ServerAPI_Storage.CreateData("PlayerAccountMappings", null, new DatabaseObject().Set("AccountType", 1).Set("Alias", aliases[i]).Set("PlayerId", ids[i]));
		}
		// Started last and in tools mode, so the tools screens are current when the test uses
		// them. The admin gets its own fresh id.
		TestGame.Start(NewId("admin"), true);
		return ids;
	}

	/// <summary>
	/// Advances the game by hand rather than through the engine loop, in 0.1 s steps. Each step
	/// updates the state, then the player cache, then the clans, and the tests rely on these calls
	/// for lookups and queued processes to complete.
	/// </summary>
	static void Frames(int count = 5)
	{
		for (int i = 0; i < count; i++)
		{
			GameState.Current.Update(0.1f);
			PlayerCache.Update();
			ServerAPI_Clan.UpdateClans();
		}
	}

	/// <summary>
	/// Queues each named function in order, then runs the queue and gives it 30 frames before the
	/// caller asserts.
	/// </summary>
	static void Run(params string[] functions)
	{
		foreach (string function in functions)
		{
			GUIToolManager.Instance.ExecuteFunction(function);
		}
		GUIToolManager.Instance.ExecuteFunction("Run");
		Frames(30);
	}

	[Fact]
	public void PlayersAreFoundByAliasAndIdAndFiltered()
	{
		// One shared suffix makes the prefix "Za" match only this test's players. Because "Zara"
		// and "zack" differ in case, finding both checks that alias search ignores case.
		string suffix = Guid.NewGuid().ToString("N");
		string[] ids = StartTools("Zara" + suffix, "zack" + suffix, "Yann" + suffix);
		// Gives the third player a second mapping, under account type 2, so that player has two
		// alias rows.
		ServerAPI_Storage.CreateData("PlayerAccountMappings", null, new DatabaseObject().Set("AccountType", 2).Set("Alias", "Zoe" + suffix).Set("PlayerId", ids[2]));
		GUIPlayerSearchTool screen = GUIPlayerSearchTool.Instance;
		screen.SetValue("AccountType", 1);
		screen.SetLabel("Alias", "Za");
		screen.ExecuteFunction("SearchByAlias");
		Frames();
		// The Searching state reads "Disabled" once the lookup has finished.
		Assert.Equal("Disabled", screen.GetState("Searching"));
		string results = screen.GetLabel("Results");
		Assert.Contains(ids[0], results);
		Assert.Contains(ids[1], results);
		Assert.DoesNotContain(ids[2], results);

		// Changing MinRating refilters the shown results without a new search. With ratings of 100
		// and 200, a minimum of 150 drops the first player and keeps the second.
		screen.SetValue("MinRating", 150);
		Assert.DoesNotContain(ids[0], screen.GetLabel("Results"));
		Assert.Contains(ids[1] + " ", screen.GetLabel("Results"));
		// Reset to 0 so the filter can't hide the results of the id search below.
		screen.SetValue("MinRating", 0);

		screen.SetLabel("PlayerId", ids[2]);
		screen.ExecuteFunction("SearchById");
		Frames();
		// The searched id comes first, at index 0, which is the entry that Select then picks.
		Assert.StartsWith(ids[2] + " ", screen.GetLabel("Results"));
		screen.SetValue("SelectedIndex", 0);
		screen.ExecuteFunction("Select");
		Assert.Equal(ids[2], GUIToolManager.Instance.GetLabel("PlayerId"));
		// The deck screen shows the selected player's cards.
		Assert.Same(PlayerCache.GetOrAddPlayer(ids[2]).GetOwnedCard(0), ((GUICard)GUIPlayerDeck.Instance.GetObject("Collection", 0)).Card);

		GUIToolManager.Instance.SetLabel("SearchTerm", "Yann" + suffix);
		// TestPlayerSearch runs as a queued process and logs one "result N : " line per hit. A
		// result 0 with no result 1 means the full alias matched only one player.
		string log = Log.During(() => Run("TestPlayerSearch"));
		Assert.Contains("result 0 : ", log);
		Assert.DoesNotContain("result 1 : ", log);

		// An unknown alias and an unknown id each leave Results empty instead of showing the
		// earlier search's text.
		screen.SetLabel("Alias", "Nobody" + suffix);
		screen.ExecuteFunction("SearchByAlias");
		Frames();
		Assert.Equal(string.Empty, screen.GetLabel("Results"));
		screen.SetLabel("PlayerId", "no-such-player");
		screen.ExecuteFunction("SearchById");
		Frames();
		Assert.Equal(string.Empty, screen.GetLabel("Results"));
	}

	[Fact]
	public void EachProcessChangesTheRecordAndTheQueueRunsInOrder()
	{
		string[] ids = StartTools("Ann");
		GUIToolManager tools = GUIToolManager.Instance;
		tools.SetLabel("PlayerId", ids[0]);
		// Every queued process reads its input from these shared tool fields. InstantUnlock set to
		// 1 goes with the crate placed in slot 3, which is checked below as unlocked.
		tools.SetValue("Supplies", 1234);
		tools.SetValue("Premium", 56);
		tools.SetValue("Level", 4);
		tools.SetValue("WinCount", 9);
		tools.SetValue("Rating", 700);
		tools.SetLabel("CrateId", "GoldCrate");
		tools.SetValue("Arena", 2);
		tools.SetValue("Slot", 3);
		tools.SetValue("InstantUnlock", 1);
		foreach (string function in new[] { "SetCurrency", "SetLevel", "SetPlayerStats", "AwardCrate", "SkipTutorial", "SetRating" })
		{
			tools.ExecuteFunction(function);
		}
		tools.ExecuteFunction("Run");
		Frames(1);
		// After one frame only the first queued process is InProgress and the second is still
		// Uninitialized, so the queue runs its processes one at a time in the order they were
		// added.
		Assert.StartsWith("Set Player Currency: InProgress\nSet Player Level: Uninitialized", tools.GetLabel("Processes"));
		Frames(30);
		// The label lists each process as "Name: State", separated by newlines and in queue order.
		Assert.Equal("Set Player Currency: Completed\nSet Player Level: Completed\nSet Player Stats: Completed\nAward Crate: Completed\nSkip Tutorial: Completed\nSet Rating: Completed", tools.GetLabel("Processes"));

		// Reloading the player shows that every change reached storage.
		Player again = TestGame.LoadPlayer(ids[0]);
		Assert.Equal(1234, again.Currency.Supplies);
		Assert.Equal(56, again.Currency.Premium);
		Assert.Equal(4, again.PlayerInfo.Level);
		Assert.Equal(9, again.PlayerStats.WinCount);
		Assert.Equal("GoldCrate", again.CrateData.CrateSlots[3].Definition.Id);
		Assert.True(again.CrateData.CrateSlots[3].IsUnlocked);
		Assert.True(again.TutorialData.TutorialData.TrueForAll(tutorial => tutorial.IsCompleted));
		Assert.Equal(700, again.PlayerRating.RatingValue);
	}

	[Fact]
	public void CardProcessesUnlockLevelFlattenAndReset()
	{
		string[] ids = StartTools("Cal");
		GUIToolManager.Instance.SetLabel("PlayerId", ids[0]);
		Run("UnlockAllCards", "GiveMaxLevels");
		Player player = TestGame.LoadPlayer(ids[0]);
		Assert.Equal(GameData<GameData_Cards>.Instance.NumCards, player.NumOwnedCards);
		// The maximum level is the length of the card's rarity upgrade table, so the check follows
		// that table whatever its size.
		int maxLevel = player.GetOwnedCard("Infantry").CardDefinition.RarityDefinition.RarityUpgradeDefinition.UpgradeLevels.Length;
		Assert.Equal(maxLevel, player.GetOwnedCard("Infantry").Level);

		// LoadPlayer left the game running as the player, so the tools are restarted and PlayerId
		// must be set again.
		StartTools();
		GUIToolManager.Instance.SetLabel("PlayerId", ids[0]);
		Run("FlattenCardLevels");
		player = TestGame.LoadPlayer(ids[0]);
		Assert.Equal(6, player.PlayerInfo.Level);

		StartTools();
		GUIToolManager.Instance.SetLabel("PlayerId", ids[0]);
		Run("ResetPlayer");
		player = TestGame.LoadPlayer(ids[0]);
		Assert.Equal(14, player.NumOwnedCards);
	}

	[Fact]
	public void ClanProcessesRankKickAndRenameThroughTheClan()
	{
		string[] ids = StartTools("Lea", "Mo");
		// The first player creates the clan and the second applies through its management. Every
		// rank check reads the clan object returned by this request.
		ClanServerRequest_Create create = ServerAPI_Clan.CreateClan(ids[0], "Old", "old words", 0, 0, true, false, "");
		Frames();
		create.Result.Management.Apply(ids[1]);
		Frames();
		// Clearing the cache means the players are looked up again once PlayerId is set, so the
		// lookups see the new membership.
		PlayerCache.Clear();
		GUIToolManager tools = GUIToolManager.Instance;
		tools.SetLabel("PlayerId", ids[1]);
		Frames();
		// Two promotions take the member to CoLeader, and one demotion brings it back to Elder.
		Run("Promote", "Promote");
		Assert.Equal(ClanMember.Rank.CoLeader, create.Result.Members.GetMember(ids[1]).MemberRank);
		Run("Demote");
		Assert.Equal(ClanMember.Rank.Elder, create.Result.Members.GetMember(ids[1]).MemberRank);

		// The leader can't be demoted; promoting a co-leader to leader demotes the old leader.
		tools.SetLabel("PlayerId", ids[0]);
		Run("Demote");
		Assert.Equal(ClanMember.Rank.Leader, create.Result.Members.GetMember(ids[0]).MemberRank);

		// The rename processes read the new text from the ClanName and ClanDescription labels.
		tools.SetLabel("ClanName", "New");
		tools.SetLabel("ClanDescription", "new words");
		Run("SetClanName", "SetClanDescription");
		Assert.Equal("New", create.Result.Information.Name);
		Assert.Equal("new words", create.Result.Information.Description);

		tools.SetLabel("PlayerId", ids[1]);
		Run("KickPlayerFromClan");
		// After the kick, GetMember returns null for that id.
		Assert.Null(create.Result.Members.GetMember(ids[1]));
	}

	[Fact]
	public void ABackupListsTheOtherProcessesRestoresAndTheViewerShowsTheRecords()
	{
		string[] ids = StartTools("Bea");
		GUIToolManager.Instance.SetLabel("PlayerId", ids[0]);
		// 7 is the value SetCurrency writes. The restore must bring back the earlier supplies,
		// read as 500 below.
		GUIToolManager.Instance.SetValue("Supplies", 7);
		GUIBackupTool.Instance.SetLabel("Comment", "before the fix");
		// The backup is taken before the queue runs. Its listed line then names the processes run
		// after it, followed by its comment in parentheses.
		GUIBackupTool.Instance.ExecuteFunction("Backup");
		Run("SetCurrency", "SkipTutorial");
		Assert.DoesNotContain("Error", GUIToolManager.Instance.GetLabel("Processes"));
		GUIBackupTool.Instance.ExecuteFunction("LoadBackups");
		Frames(1);
		Assert.Contains(" Set Player Currency, Skip Tutorial (before the fix)", GUIBackupTool.Instance.GetLabel("Backups"));

		// Clear empties the queue so that only the restore runs. The selected index is that of the
		// backup line ending with the matching comment.
		GUIToolManager.Instance.ExecuteFunction("Clear");
		GUIBackupTool.Instance.SetValue("SelectedBackup", Array.FindIndex(GUIBackupTool.Instance.GetLabel("Backups").Split('\n'), line => line.EndsWith("(before the fix)")));
		GUIBackupTool.Instance.ExecuteFunction("Restore");
		GUIToolManager.Instance.ExecuteFunction("Run");
		Frames(10);
		Assert.Equal("Restore Player: Completed", GUIToolManager.Instance.GetLabel("Processes"));
		Assert.Equal(500, TestGame.LoadPlayer(ids[0]).Currency.Supplies);
		// Restarted because LoadPlayer left the tools, so PlayerId is set again.
		StartTools();
		GUIToolManager.Instance.SetLabel("PlayerId", ids[0]);

		GUIDatabaseViewer.Instance.ExecuteFunction("ViewDeck");
		Assert.Equal(ids[0], GUIDatabaseViewer.Instance.GetLabel("Title"));
		Assert.Contains("Currency: ", GUIDatabaseViewer.Instance.GetLabel("Record"));
		GUIDatabaseViewer.Instance.ExecuteFunction("ViewRating");
		Assert.Equal("Rating", GUIDatabaseViewer.Instance.GetLabel("Title"));
		// A rating of 100 is what StartTools gave the first alias.
		Assert.Contains("Rating: 100", GUIDatabaseViewer.Instance.GetLabel("Record"));
	}
}
