/*
 * Tests that play single-player battles through the matchmaking screen and the game loop, then
 * check ratings, crates, replays, battle history, leaderboards and analytics. LoadPlayer starts
 * the battle environment, loads a fresh player, initialises analytics and loads that player's
 * battle history, so the battles that follow are both logged and recorded. Fight presses Battle
 * and steps the current game state in 0.1 s frames until the battle ends or 2500 frames pass,
 * capturing standard output for the log checks. Shared static settings that a test changes, such
 * as the AI switch, the multipliers or the replay cap, are set back before the test finishes.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// The Guid suffix makes each id new, so no earlier stored data is loaded under it.
	/// </summary>
	static string NewId(string name)
	{
		return name + "-" + Guid.NewGuid().ToString("N");
	}

	static Player LoadPlayer(string name)
	{
		Battle.Start();
		Player player = TestGame.LoadPlayer(NewId(name));
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		// History is loaded for this player's id so the replays its battles store can be counted.
		Singleton<PlayerBattleHistory>.Instance.LoadHistory(player.Id);
		return player;
	}

	/// <summary>
	/// Presses battle and runs the battle to its end, the player playing a tank whenever they can.
	/// </summary>
	static string Fight(bool aiPlays)
	{
		// The button press runs inside the capture so matchStarted is logged along with
		// matchEnded.
		return Log.During(() =>
		{
			GUIMatchMaking.Instance.ExecuteFunction("Battle");
			// With aiPlays false the test plays the local side itself; with true the AI plays it
			// and the loop never spawns a card.
			LocalAI.Enabled = aiPlays;
			BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
			// 2500 frames of 0.1 s cap the loop at 250 seconds of game time, so a battle that
			// never ends can't hang the test.
			for (int frame = 0; frame < 2500 && !room.BattleState.Ended; frame++)
			{
				if (!aiPlays && room.LocalPlayerCommandPoints.CanAfford(4))
				{
					room.LocalPlayerBattleCards.SelectedCard = room.LocalPlayerBattleCards.GetCard(1);
					Singleton<BattleInputManager>.Instance.SpawnSelectedAtScreenPos(new Vector2(-2, 3));
				}
				GameState.Current.Update(0.1f);
			}
			// Two more frames after the end give whatever runs once the battle state has ended its
			// updates before the checks.
			GameState.Current.Update(0.1f);
			GameState.Current.Update(0.1f);
			// LocalAI.Enabled is static, so it is turned back on for later tests.
			LocalAI.Enabled = true;
		});
	}

	[Fact]
	public void AWonRankedBattleRaisesTheRatingAndGivesTheAIsCrateAndAReplay()
	{
		Player player = LoadPlayer("winner");
		// 290 plus the 30 a win gives is 320, the rating the test then expects to place the player
		// in arena 2.
		player.PlayerRating.RatingValue = 290;
		string log = Fight(false);
		Assert.Contains("DDNA event matchStarted", log);
		Assert.Contains("DDNA event matchEnded", log);
		Assert.Contains("matchResult=win", log);
		Assert.Equal("Sergeant Drill", GUIMatchMaking.Instance.GetLabel("Opponent"));
		Assert.StartsWith("win ", GUIMatchMaking.Instance.GetLabel("Result"));
		Assert.Equal(320, player.PlayerRating.RatingValue);
		Assert.Equal(2, player.PlayerRating.Arena);
		Assert.Equal(1, player.PlayerStats.BattleCount);
		// The win's three stars count toward the reinforcement crate.
		Assert.Equal(3, player.CrateData.ReinforcementsReward.CollectedCount);
		// Three state updates let the player's deck statistics reach storage before they are read
		// back.
		for (int frame = 0; frame < 3; frame++)
		{
			player.UpdateState();
		}
		DatabaseObject tank = ServerAPI_Storage.LoadData("PlayerDecks", player.Id).DatabaseObject.GetObject("Cards").GetObject("Tank");
		Assert.Equal(1, tank.GetObject("Statistics").GetInt("MatchesPlayed"));
		Assert.Equal("Tutorial1", player.CrateData.CrateSlots[0].Definition.Id);
		Assert.True(player.TutorialData.GetTutorialData("Battle1").IsCompleted);
		Assert.Equal(1, Singleton<PlayerBattleHistory>.Instance.GetNumReplays());
		Assert.Equal(player.Id, Singleton<PlayerBattleHistory>.Instance.GetReplay(0).HomePlayer.PlayerId);
		// The stored rating record must agree with the rating in memory.
		Assert.Equal(320, ServerAPI_Storage.LoadData("PlayerRating", player.Id).DatabaseObject.GetInt("Rating"));
		// The static forced reward is cleared in case another test left it set.
		CrateManager.ForcedCrateReward = null;
	}

	/// <summary>
	/// A touch dragged from the hand's first slot to the point, as the battle screen's card object
	/// gets it.
	/// </summary>
	static void Drag(GUIDraggableBattleCard card, float seconds, float x, float y)
	{
		// clickTime is stamped with the current unscaled time, and Time.Advance moves that clock
		// before the drag ends, so the drag lasts exactly the given seconds.
		card.OnBeginDrag(new PointerEventData { clickTime = Time.unscaledTime });
		Time.Advance(seconds);
		card.OnEndDrag(new PointerEventData { position = new Vector2(x, y) });
	}

	[Fact]
	public void DraggedCardsCycleTheHand()
	{
		LoadPlayer("dragger");
		GUIMatchMaking.Instance.ExecuteFunction("Battle");
		LocalAI.Enabled = false;
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		BattleCards hand = room.LocalPlayerBattleCards;
		GameObject cardObject = new GameObject("Card");
		// A controller node with a Click responder and variable index 0 give the draggable card
		// the setup it reads; index 0 is the hand's first slot.
		cardObject.AddComponent<GUIControllerNode>().EventResponders = new[] { new GUIActionCallback { ActionId = "Click" } };
		cardObject.AddComponent<UIVariableObject>().VariableIndex = 0;
		GUIDraggableBattleCard card = cardObject.AddComponent<GUIDraggableBattleCard>();
		// A zero-length frame lets the new components start before any drag.
		EngineLoop.RunFrame(0);
		try
		{
			// Too short a drag plays nothing; a played card's slot takes the next card, which the
			// command points left can't pay for yet.
			Card first = hand.GetCard(0);
			Card next = hand.NextCard;
			// A 0.2 s drag is too short to play and keeps the first card; the 0.3 s drag below
			// plays it.
			Drag(card, 0.2f, -2, 3);
			Assert.Same(first, hand.GetCard(0));
			Drag(card, 0.3f, -2, 3);
			Assert.Same(next, hand.GetCard(0));
			// Dragged at once, the next card fails for lack of command points, logs "can't deploy"
			// and stays in slot 0.
			Assert.Contains("can't deploy", Log.During(() => Drag(card, 0.3f, -2, 3)));
			Assert.Same(next, hand.GetCard(0));

			// The played card comes back after the four that waited.
			for (int plays = 1, frame = 0; frame < 2500 && plays < 5; frame++)
			{
				// A card is dragged only when slot 0's card is affordable; each frame adds 0.1 s
				// so command points can grow.
				if (room.LocalPlayerCommandPoints.CanAfford(hand.GetCard(0).CardDefinition.CostDefinition.Cost))
				{
					Drag(card, 0.3f, -2, 3);
					plays++;
				}
				EngineLoop.RunFrame(0.1f);
			}
			Assert.Same(first, hand.GetCard(0));
		}
		finally
		{
			LocalAI.Enabled = true;
			// The card object is destroyed even when an assert fails, so it can't disturb later
			// tests.
			UnityEngine.Object.Destroy(cardObject);
		}
	}

	[Fact]
	public void TheRatingTicksUpOnceTheResultIsContinued()
	{
		Player player = LoadPlayer("ticker");
		player.PlayerRating.RatingValue = 100;
		Fight(false);
		UIMappings panel = (UIMappings)GUIPlayerInfoManager.Instance.GetObject("LocalPlayer", 0);
		// Right after the battle the panel still shows 100; 130 appears only after Continue and
		// half a second of frames.
		Assert.Equal("100", panel.GetLabel("Rating"));
		GUIMatchMaking.Instance.ExecuteFunction("Continue");
		EngineLoop.RunFrame(0.5f);
		Assert.Equal("130", panel.GetLabel("Rating"));
	}

	[Fact]
	public void ContinueActsOnlyOnTheResultAndTheNextBattleShowsNone()
	{
		LoadPlayer("continuer");
		Fight(false);
		GUIMatchMaking.Instance.ExecuteFunction("Continue");
		GUIMatchMaking.Instance.ExecuteFunction("Battle");
		// A new battle starts with an empty Result label, and a Continue pressed during it leaves
		// the game in the battle state.
		Assert.Equal(string.Empty, GUIMatchMaking.Instance.GetLabel("Result"));
		GUIMatchMaking.Instance.ExecuteFunction("Continue");
		Assert.IsType<GameState_Battle>(GameState.Current);
	}

	[Fact]
	public void TheHistorysReplayOfABattleEndsAlike()
	{
		LoadPlayer("replayer");
		Fight(false);
		// WatchNewest plays the newest replay and returns its result label, so equality means the
		// replay ended as the live battle did.
		Assert.Equal(GUIMatchMaking.Instance.GetLabel("Result"), Battle.WatchNewest());
		Assert.True(Singleton<BattleManager>.Instance.CurrentGame.Replay);
		((UIMappings)UIVariableMappingManager.GetMapping("ReplayControls")).ExecuteFunction("Back");
		Assert.IsType<GameState_FrontEnd>(GameState.Current);
	}

	[Fact]
	public void ABattleLeavesTheDataVersionAlone()
	{
		LoadPlayer("versioned");
		// Starting a battle must leave DataVersion unchanged.
		string dataVersion = Singleton<GameDataManager>.Instance.DataVersion;
		GUIMatchMaking.Instance.ExecuteFunction("Battle");
		Assert.Equal(dataVersion, Singleton<GameDataManager>.Instance.DataVersion);
	}

	[Fact]
	public void TheAIsMultipliersScaleEachSidesCommandPointsAndHealth()
	{
		LoadPlayer("scaled");
		LocalAIDefinition ai = GameData<GameData_LocalAI>.Instance.GetOpponent("Tutorial1");
		// The multipliers are set on the shared Tutorial1 definition, so the finally puts them
		// back to One along with the two static command point multipliers.
		ai.PlayerCommandPointMultiplier = FixedFloat.FromIntValue(2);
		ai.AIHealthScaleMultiplier = FixedFloat.FromIntValue(3);
		try
		{
			Singleton<MatchMakingManager>.Instance.JoinGame("Tutorial1", BattleRoom.GameType.SinglePlayerRanked);
			BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
			// The player's side grows command points at 2; the AI's side stays at One.
			Assert.Equal(FixedFloat.FromIntValue(2), room.GetCommandPoints(0).CommandPointGrowthRate);
			Assert.Equal(FixedFloat.One, room.GetCommandPoints(1).CommandPointGrowthRate);
			Battle.Play(room, 0, "Tank", -3, 0);
			Battle.Play(room, 1, "Tank", 3, 0);
			// The player's tank has 600 maximum health and the AI's has 600 × 3 = 1800.
			Assert.Equal(FixedFloat.FromIntValue(600), Battle.Find(room, 0, "Tank").Health.MaxHealth);
			Assert.Equal(FixedFloat.FromIntValue(1800), Battle.Find(room, 1, "Tank").Health.MaxHealth);
		}
		finally
		{
			ai.PlayerCommandPointMultiplier = FixedFloat.One;
			ai.AIHealthScaleMultiplier = FixedFloat.One;
			BattleCommandPoints.LocalPlayerCommandPointMutliplier = FixedFloat.One;
			BattleCommandPoints.EnemyPlayerCommandPointMutliplier = FixedFloat.One;
		}
	}

	[Fact]
	public void ALostRankedBattleCostsRatingAndGivesNoCrate()
	{
		Player player = LoadPlayer("loser");
		// With the AI playing the local side the battle is lost: 100 minus 20 leaves 80, and no
		// crate is given.
		player.PlayerRating.RatingValue = 100;
		string log = Fight(true);
		Assert.Contains("matchResult=loss", log);
		Assert.Equal(80, player.PlayerRating.RatingValue);
		Assert.Null(player.CrateData.CrateSlots[0]);
		// The stored replay keeps the final score, 0 to 3.
		Assert.Equal(0, Singleton<PlayerBattleHistory>.Instance.GetReplay(0).HomePlayer.Score);
		Assert.Equal(3, Singleton<PlayerBattleHistory>.Instance.GetReplay(0).AwayPlayer.Score);
	}

	[Fact]
	public void TheMatchMakingLoadTestKeepsTwentyOpenAndLogsEachMatch()
	{
		LoadPlayer("load");
		AutomatedTest_MatchMaking test = new AutomatedTest_MatchMaking();
		test.Activate();
		// One player is queued every 0.05 s; each pair is matched as the second arrives.
		string log = Log.During(() =>
		{
			for (int frame = 0; frame < 10; frame++)
			{
				test.Update(0.05f);
			}
		});
		// Split on "Player: " gives one more piece than there are matches, so ten pieces minus one
		// means ten logged matches.
		Assert.Equal(10, log.Split("Player: ").Length - 1);
		// Each logged match reads "Player: ", the player id with an underscore and number, a hex
		// room id in brackets, then "time:".
		Assert.Matches("Player: load-[0-9a-f]+_0 room\\[[0-9a-f]+\\] time:", log);
	}

	[Fact]
	public void TheHistoryMergesHomeAndAwayNewestFirstKeepsTenAndDropsBattlesBeforeTheFirstLogin()
	{
		Player player = LoadPlayer("history");
		Assert.Equal(0, Singleton<PlayerBattleHistory>.Instance.GetNumReplays());
		DateTime firstLogin = new DateTime(2026, 6, 1);
		StorageCache profile = ServerAPI_Storage.LoadData("PlayerDecks", player.Id);
		// FirstLogin is written into the stored statistics and the player reloaded, so the history
		// filter reads that value.
		profile.DatabaseObject.GetObject("Statistics").Set("FirstLogin", firstLogin.Ticks);
		ServerAPI_Storage.CommitChanges(profile);
		player = TestGame.LoadPlayer(player.Id);
		for (int i = 0; i < 14; i++)
		{
			// Fourteen replays end at minutes -2 to 11 from the first login, alternating home and
			// away; the default cap keeps the newest ten, minutes 11 down to 2.
			DatabaseObject replay = new DatabaseObject().Set("MatchEnd", firstLogin.AddMinutes(i - 2).Ticks).Set(i % 2 == 0 ? "HomePlayerId" : "AwayPlayerId", player.Id);
			ServerAPI_Storage.CreateData("ReplayData", null, replay);
		}
		PlayerBattleHistory history = Singleton<PlayerBattleHistory>.Instance;
		history.LoadHistory(player.Id);
		// UpdateLoad completes the load that LoadHistory started, after which IsLoaded is true.
		history.UpdateLoad();
		Assert.True(history.IsLoaded);
		Assert.Equal(10, history.GetNumReplays());
		Assert.Equal(firstLogin.AddMinutes(11), history.GetReplay(0).MatchEnd);
		Assert.Equal(firstLogin.AddMinutes(2), history.GetReplay(9).MatchEnd);
		// The history screen's label holds one line per battle.
		Assert.Equal(10, GUIBattleHistoryManager.Instance.GetLabel("Battles").Split('\n').Length);

		// Only battles since the first login count: of fourteen, two are dropped.
		PlayerBattleHistory.MaxNumberOfReplays = 20;
		// With the cap at 20, minutes -2 and -1 fall before the first login and are dropped,
		// leaving 12 with the oldest at minute 0; the cap goes back to 10 before the checks.
		history.LoadHistory(player.Id);
		history.UpdateLoad();
		PlayerBattleHistory.MaxNumberOfReplays = 10;
		Assert.Equal(12, history.GetNumReplays());
		Assert.Equal(firstLogin, history.GetReplay(11).MatchEnd);
	}

	[Fact]
	public void LeaderboardsRankPlayersAndClansAndRefuseASecondSearchTooSoon()
	{
		Player player = LoadPlayer("ranker");
		// The player's location, found at the start, is kept in their rating record.
		string location = player.PlayerRating.LocationId;
		Assert.Equal(location, ServerAPI_Storage.LoadData("PlayerRating", player.Id).DatabaseObject.GetString("Location"));
		string[] ids = { NewId("gold"), NewId("silver"), NewId("bronze") };
		// Very high ratings put these three ahead of other stored players; gold and silver players
		// share this player's location, while among the clans only bronze's does.
		int[] ratings = { 900003, 900002, 900001 };
		for (int i = 0; i < 3; i++)
		{
			ServerAPI_Storage.CreateData("PlayerRating", ids[i], new DatabaseObject().Set("Rating", ratings[i]).Set("Location", i < 2 ? location : "elsewhere"));
			ServerAPI_Storage.CreateData("Clans", null, new DatabaseObject().Set("Name", ids[i]).Set("Rating", ratings[i]).Set("LocationId", i == 2 ? location : "elsewhere"));
		}

		Leaderboard boards = Singleton<Leaderboard>.Instance;
		// Reset clears earlier searches so each refresh starts a new one.
		boards.Reset();
		foreach (string function in new[] { "RefreshGlobalPlayers", "RefreshLocalPlayers", "RefreshGlobalClans", "RefreshLocalClans" })
		{
			GUILeaderboard.Instance.ExecuteFunction(function);
		}
		// Five updates give the four searches time to finish.
		for (int frame = 0; frame < 5; frame++)
		{
			boards.OnUpdate();
		}
		Assert.Equal(ids[0], boards.GlobalPlayerLeaderboard.GetResult(0).Id);
		Assert.Equal(ids[2], boards.GlobalPlayerLeaderboard.GetResult(2).Id);
		// Bronze is elsewhere, so silver is second on the local board after gold.
		Assert.Equal(ids[1], boards.LocalPlayerLeaderboard.GetResult(1).Id);
		Assert.StartsWith("1. " + ids[0] + " 900003", GUILeaderboard.Instance.GetLabel("GlobalClans"));
		// Only bronze's clan shares the location, so it heads the local clans.
		Assert.StartsWith("1. " + ids[2] + " 900001", GUILeaderboard.Instance.GetLabel("LocalClans"));

		// A second refresh straight after the first is refused, so no search is in progress.
		GUILeaderboard.Instance.ExecuteFunction("RefreshGlobalPlayers");
		Assert.False(boards.GlobalPlayerLeaderboard.SearchInProgress);
	}
}
