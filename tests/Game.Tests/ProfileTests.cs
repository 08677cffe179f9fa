/*
 * Checks that player profiles are created, saved and loaded back through storage. A new id gets a
 * starting profile. Changes made in memory reach storage only when saves run inside UpdateState,
 * which Frames calls. Loading the same id again reads what was stored. Stored reads the saved
 * record straight from storage to compare with memory. Other tests cover tools-mode saves, the
 * check that blocks a tampered save, level and arena thresholds, and the reset of an old profile.
 */
using System;
using System.Linq;
using PlayerIOClient;
using Xunit;

public class ProfileTests
{
	static string NewId()
	{
		return "player-" + Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// Saves are carried out inside UpdateState, so tests step it a few times before reading
	/// storage.
	/// </summary>
	static void Frames(Player player, int count)
	{
		for (int i = 0; i < count; i++)
		{
			player.UpdateState();
		}
	}

	static DatabaseObject Stored(string playerId)
	{
		// Reads the PlayerDecks record, which holds the whole profile: currency, cards and
		// tutorial data as well as the decks.
		return ServerAPI_Storage.LoadData("PlayerDecks", playerId).DatabaseObject;
	}

	[Fact]
	public void ANewPlayerGetsTheStartingCardsAndTheProfileComesBack()
	{
		string id = NewId();
		Player player = TestGame.LoadPlayer(id);
		Assert.Equal(Player.DataState.Loaded, player.State);
		// A new profile is stored at once and starts with a fixed card set, deck order and
		// currencies.
		Assert.Equal(14, player.NumOwnedCards);
		Assert.Equal(new[] { "Riflemen", "LightTank", "Rocket", "MachinegunNest", "MediumTank", "Bazooka", "Infantry", "Tank" },
			Array.ConvertAll(player.CurrentDeck.GetCards(), card => card.Id));
		Assert.Equal(3, player.GetOwnedCard("Infantry").NumberOfCards);
		Assert.Equal(500, player.Currency.Supplies);
		Assert.Equal(100, player.Currency.Premium);
		Assert.True(Stored(id).ExistsInDatabase);

		player.PlayerInfo.AddXP(5);
		// 500 + 25 = 525, which the reloaded profile must read.
		player.Currency.Supplies += 25;
		player.PlayerStats.PremiumPurchased = 80;
		player.CrateData.NextBattleCrateIndex = 2;
		player.TutorialData.TutorialData[0].IsCompleted = true;
		player.OptionsData.MusicVolume = 0.25f;
		// Two updates write the changes before the profile is loaded again from storage.
		Frames(player, 2);

		Player again = TestGame.LoadPlayer(id);
		Assert.Equal(14, again.NumOwnedCards);
		Assert.Equal(8, again.CurrentDeck.GetNumCards());
		Assert.Equal(525, again.Currency.Supplies);
		Assert.Equal(5, again.PlayerInfo.XP);
		Assert.Equal(80, again.PlayerStats.PremiumPurchased);
		Assert.Equal(2, again.CrateData.NextBattleCrateIndex);
		Assert.True(again.TutorialData.TutorialData[0].IsCompleted);
		Assert.Equal(0.25f, again.OptionsData.MusicVolume);
	}

	[Fact]
	public void SavesHappenOnlyWhenRequestedAndInToolsModeOnlyForTheTools()
	{
		string id = NewId();
		Player player = TestGame.LoadPlayer(id);
		Frames(player, 3);
		player.Currency.Supplies = 600;
		Frames(player, 3);
		// With no save request, changes stay in memory and storage still holds the starting 500.
		Assert.Equal(500, Stored(id).GetObject("Currency").GetInt("Supplies"));

		Game.Instance.ToolsMode = true;
		player.RequestSave();
		Frames(player, 3);
		// In tools mode an ordinary save request is ignored; only the tools request writes 600.
		Assert.Equal(500, Stored(id).GetObject("Currency").GetInt("Supplies"));
		player.RequestSaveFromTools();
		Frames(player, 3);
		Assert.Equal(600, Stored(id).GetObject("Currency").GetInt("Supplies"));
		// ToolsMode is shared game state, so it is switched back for the tests that follow.
		Game.Instance.ToolsMode = false;
	}

	[Fact]
	public void AValueChangedBehindTheProfilesBackStopsTheSave()
	{
		string id = NewId();
		Player player = TestGame.LoadPlayer(id);
		// Setting the count outside the player's own setters leaves the profile's checksum stale,
		// so the save is refused with an error and storage keeps 1.
		player.GetOwnedCard("Tank").SetNonPlayerNumberOfCards(99);
		player.RequestSave();
		Frames(player, 2);
		Assert.Equal(Player.DataState.Error, player.State);
		Assert.Equal("Invalid player CRC", player.LastError);
		Assert.Equal(1, Stored(id).GetObject("Cards").GetObject("Tank").GetInt("Count"));
	}

	[Fact]
	public void XPCarriesOverIntoTheNextLevel()
	{
		Player player = TestGame.LoadPlayer(NewId());
		// From level 1, 25 XP gives level 2 with 5 left over, so the first level takes 20.
		player.PlayerInfo.AddXP(25);
		Assert.Equal(2, player.PlayerInfo.Level);
		Assert.Equal(5, player.PlayerInfo.XP);
	}

	[Fact]
	public void TheArenaFollowsTheRatingAndTheHighestRatingIsKept()
	{
		string id = NewId();
		Player player = TestGame.LoadPlayer(id);
		Assert.Equal(1, player.PlayerRating.Arena);
		// 350 moves the player into arena 2 and flags a pending promotion; only
		// SaveUpdatedRatingValue writes it to the PlayerRating record.
		player.PlayerRating.RatingValue = 350;
		Assert.Equal(2, player.PlayerRating.Arena);
		Assert.True(player.PlayerRating.PendingArenaPromotion);
		player.PlayerRating.SaveUpdatedRatingValue();
		Assert.Equal(350, ServerAPI_Storage.LoadData("PlayerRating", id).DatabaseObject.GetInt("Rating"));

		// 280 still counts as arena 2, while 100 drops back to arena 1; the highest rating, 350,
		// is kept throughout.
		player.PlayerRating.RatingValue = 280;
		Assert.Equal(2, player.PlayerRating.Arena);
		player.PlayerRating.RatingValue = 100;
		Assert.Equal(1, player.PlayerRating.Arena);
		Assert.Equal(350, player.PlayerStats.HighestRating);
	}

	[Fact]
	public void ANewPlayerIsRankedAtRatingZeroAndAPlayerResetStartsAgainAtIt()
	{
		string id = NewId();
		Player player = TestGame.LoadPlayer(id);
		// Loads the whole ByRating index from 0 upward; a new profile is already listed in it.
		StorageCacheListResult ranked = ServerAPI_Storage.LoadRange("PlayerRating", "ByRating", new object[0], 0, 0, int.MaxValue);
		Assert.Contains(ranked.Results, rating => rating.DatabaseObject.Key == id);
		player.PlayerRating.RatingValue = 450;
		player.PlayerRating.SaveUpdatedRatingValue();

		// A profile from before the current tutorials, stopped after the first battle, is reset.
		StorageCache profile = ServerAPI_Storage.LoadData("PlayerDecks", id);
		// Replaces the stored Tutorial object with one showing only Battle1 as done.
		profile.DatabaseObject.Set("Tutorial", new DatabaseObject().Set("Battle1", true));
		ServerAPI_Storage.CommitChanges(profile);
		// The assertion reads a second load, so the reset must have been stored and not only
		// applied in memory.
		TestGame.LoadPlayer(id);
		Assert.Equal(0, TestGame.LoadPlayer(id).PlayerRating.RatingValue);
	}

	[Fact]
	public void OptionsSetAfterTheLeaderboardListsThePlayerAreSaved()
	{
		string id = NewId();
		Player player = TestGame.LoadPlayer(id);
		// The large rating places the player among the global results the refresh below fetches.
		player.PlayerRating.RatingValue = 800000;
		player.PlayerRating.SaveUpdatedRatingValue();
		GUILeaderboard.Instance.ExecuteFunction("RefreshGlobalPlayers");
		for (int frame = 0; frame < 5; frame++)
		{
			UnityEngine.EngineLoop.RunFrame(0.1f);
		}
		PlayerLeaderboard board = Singleton<Leaderboard>.Instance.GlobalPlayerLeaderboard;
		Assert.Contains(player, Enumerable.Range(0, board.GetNumResults()).Select(board.GetResult));

		((UIMappings)UIVariableMappingManager.GetMapping("Options")).SetValue("MusicVolume", 0.25f);
		// Setting the option through its UI mapping and running one frame saves it, as the new
		// load shows.
		UnityEngine.EngineLoop.RunFrame(0.1f);
		Assert.Equal(0.25f, TestGame.LoadPlayer(id).OptionsData.MusicVolume);
	}
}
