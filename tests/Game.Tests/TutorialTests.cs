/*
 * Plays the scripted tutorials through the tutorial screen's named functions and a simple bot that
 * puts down its second hand card whenever it can afford it. Progress is checked by the
 * tutorialStep values written to the log. Each test makes a new recruit after starting a battle,
 * and the game's start shuts that battle down. Most tests that start a tutorial reset the
 * tutorials at the end.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>
	/// The battle and tutorial reset come before the random recruit loads. The battle history is
	/// then loaded for that player's id.
	/// </summary>
	static Player NewPlayer()
	{
		Battle.Start();
		Singleton<TutorialManager>.Instance.Reset();
		Player player = TestGame.LoadPlayer("recruit-" + Guid.NewGuid().ToString("N"));
		Singleton<DeltaDNASystem.DeltaDNALogin>.Instance.DelayedInit();
		Singleton<PlayerBattleHistory>.Instance.LoadHistory(player.Id);
		return player;
	}

	static void Press(string function)
	{
		GUITutorial.Instance.ExecuteFunction(function);
	}

	/// <summary>
	/// Ten seconds of battle, the player putting down a card whenever they can afford it; then the
	/// losing side's crown tower falls.
	/// </summary>
	static void Fight(BattleRoom room, int losingSide)
	{
		// 100 updates of 0.1 s make up the ten seconds. After that, 100000 damage to the losing
		// side's crown tower ends the battle, and five more updates let its end run.
		for (int frame = 0; frame < 100; frame++)
		{
			PlayAFrame(room);
		}
		Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetCrownTower(losingSide, losingSide).Entity.Health.TakeDamage(FixedFloat.FromIntValue(100000));
		for (int frame = 0; frame < 5; frame++)
		{
			GameState.Current.Update(0.1f);
		}
	}

	/// <summary>
	/// A frame of battle, the player putting down a card if they can afford it.
	/// </summary>
	static void PlayAFrame(BattleRoom room)
	{
		// Hand slot 1 is the only card tried. In the first tutorial that slot holds LightTank, the
		// card the tutorial asks for.
		Card card = room.LocalPlayerBattleCards.GetCard(1);
		if (room.LocalPlayerCommandPoints.CanAfford(card.CardDefinition.CostDefinition.Cost))
		{
			room.LocalPlayerBattleCards.SelectedCard = card;
			// The same drop point the first test uses when it places the card by hand.
			Singleton<BattleInputManager>.Instance.SpawnSelectedAtScreenPos(new Vector2(-2, 3));
		}
		GameState.Current.Update(0.1f);
	}

	static string Steps(string log)
	{
		// Collects every tutorialStep value in log order. For example, a log with tutorialStep=1.0
		// and then tutorialStep=1.01 gives "1.0 1.01".
		return string.Join(" ", Regex.Matches(log, "tutorialStep=([0-9.]+)").Select(match => match.Groups[1].Value));
	}

	[Fact]
	public void TheFirstBattleIsTheScriptedTutorial()
	{
		Player player = NewPlayer();
		TutorialManager tutorials = Singleton<TutorialManager>.Instance;
		string log = Log.During(() =>
		{
			// Three hides of the character panel take the steps from 1.0 to 1.05, ending on the
			// overlay that asks the player to select the light tank.
			tutorials.StartTutorial();
			Press("FirstBattle");
			GameState.Current.Update(0.1f);
			Press("TutorialCharacterHidden");
			Press("TutorialCharacterHidden");
			Press("TutorialCharacterHidden");
		});
		Assert.Equal("Battle1", tutorials.Current.Id);
		Assert.Equal("1.0 1.01 1.02 1.03 1.04 1.05", Steps(log));
		Assert.Equal("Battle1_SelectLightTank", GUITutorial.Instance.OverlayPanel);

		// The hand is the tutorial's: its four cards, then the rest of the deck.
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		// Slots 0 to 3, followed by NextCard.
		Assert.Equal("Riflemen LightTank Rocket MachinegunNest MediumTank", string.Join(" ", Enumerable.Range(0, 4).Select(slot => room.LocalPlayerBattleCards.GetCard(slot).Id)) + " " + room.LocalPlayerBattleCards.NextCard.Id);

		// Selecting, deselecting and selecting again, then placing the card.
		log = Log.During(() =>
		{
			room.LocalPlayerBattleCards.SelectedCard = room.LocalPlayerBattleCards.GetCard(1);
			room.LocalPlayerBattleCards.SelectedCard = null;
			room.LocalPlayerBattleCards.SelectedCard = room.LocalPlayerBattleCards.GetCard(1);
			Singleton<BattleInputManager>.Instance.SpawnSelectedAtScreenPos(new Vector2(-2, 3));
			for (int frame = 0; frame < 10; frame++)
			{
				GameState.Current.Update(0.1f);
			}
		});
		// Reselecting after a deselect logs each of steps 1.06 and 1.07 twice instead of moving
		// further.
		Assert.Equal("1.06 1.06 1.07 1.07", Steps(log));
		Assert.Equal("Battle1_CPBarExplanation", GUITutorial.Instance.Panel);
		log = Log.During(() =>
		{
			Press("TutorialCharacterHidden");
			Fight(room, 1);
		});
		// Side 1 losing is a win for the player. It logs 1.08 and 1.09, completes Battle1 and puts
		// the Tutorial1 crate in slot 0.
		Assert.Equal("1.08 1.09", Steps(log));
		Assert.Equal("Battle1_EndOfBattle", GUITutorial.Instance.OverlayPanel);
		Assert.True(player.TutorialData.GetTutorialData("Battle1").IsCompleted);
		Assert.Null(tutorials.Current);
		Assert.Equal("Tutorial1", player.CrateData.CrateSlots[0].Definition.Id);

		// Back at the front end, the next tutorial starts.
		log = Log.During(() => tutorials.StartTutorial());
		Assert.Equal("Battle2", tutorials.Current.Id);
		Assert.Equal("4.0", Steps(log));
		tutorials.Reset();
	}

	[Fact]
	public void ALostTutorialBattleIsFoughtAgainAndTheOthersFollowInOrder()
	{
		Player player = NewPlayer();
		TutorialManager tutorials = Singleton<TutorialManager>.Instance;
		tutorials.StartTutorial();
		Press("FirstBattle");
		GameState.Current.Update(0.1f);
		// Side 0 losing is the player's defeat, which logs 1.081 and shows the defeat overlay.
		string log = Log.During(() => Fight(Singleton<BattleManager>.Instance.CurrentGame, 0));
		Assert.Equal("1.081", Steps(log));
		Assert.Equal("EndOfBattleDefeat", GUITutorial.Instance.OverlayPanel);
		BattleRoom lost = Singleton<BattleManager>.Instance.CurrentGame;
		Assert.True(GUIHelper.IsUIVisble("BattleResult"));
		// Hiding the character after a defeat replaces the battle with a new one for Battle1 and
		// closes the result screen.
		Press("TutorialCharacterHidden");
		Assert.NotSame(lost, Singleton<BattleManager>.Instance.CurrentGame);
		Assert.False(GUIHelper.IsUIVisble("BattleResult"));
		Assert.Equal("Battle1", tutorials.Current.Id);
		Fight(Singleton<BattleManager>.Instance.CurrentGame, 1);
		Assert.Null(tutorials.Current);

		UIMappings highlights = (UIMappings)UIVariableMappingManager.GetMapping("TutorialHighlight");
		for (int battle = 2; battle <= 5; battle++)
		{
			log = Log.During(() =>
			{
				tutorials.StartTutorial();
				Press("BattleHomeVisible");
				GUIMatchMaking.Instance.ExecuteFunction("Battle");
				// Thirty updates with a hide at steps 0, 5, 10, 15, 20 and 25, six hides in all,
				// before the theater info shows.
				for (int step = 0; step < 30; step++)
				{
					GameState.Current.Update(0.1f);
					if (step % 5 == 0)
					{
						Press("TutorialCharacterHidden");
					}
				}
				Press("TheaterInfoVisible");
				Fight(Singleton<BattleManager>.Instance.CurrentGame, 1);
			});
			// The array is indexed by battle number, so entries 0 and 1 are empty. Each remaining
			// entry gives the first steps that battle's tutorial logs.
			Assert.StartsWith(new[] { "", "", "4.0 4.01", "7.0 7.01 7.02", "11.0 11.01", "14.0 14.01" }[battle], Steps(log));
			Assert.True(player.TutorialData.GetTutorialData("Battle" + battle).IsCompleted);
			Assert.Equal("Battle" + battle + "_EndOfBattle", GUITutorial.Instance.OverlayPanel);
			// Each battle's AI opponent carries the matching id, from Tutorial2 to Tutorial5.
			Assert.Equal("Tutorial" + battle, LocalAI.Opponent.Id);
			Assert.Equal("Disabled", highlights.GetState("TheaterInfoBack"));
		}
		// The last one hands back the replay and settings screens' back buttons.
		Assert.Equal("Disabled", highlights.GetState("ReplayBack"));
	}

	[Fact]
	public void ASkippedPlayerHasNoTutorialAndAPlayerNeedingAResetStartsAgain()
	{
		Player player = NewPlayer();
		// With every save entry marked as completed, StartTutorial starts nothing.
		foreach (PlayerTutorialData.TutorialSaveData tutorial in player.TutorialData.TutorialData)
		{
			tutorial.IsCompleted = true;
		}
		TutorialManager tutorials = Singleton<TutorialManager>.Instance;
		tutorials.StartTutorial();
		Assert.Null(tutorials.Current);

		// A profile from before the current tutorials, stopped after the first battle.
		StorageCache profile = ServerAPI_Storage.LoadData("PlayerDecks", player.Id);
		// The Tutorial field is replaced by an object holding only Battle1 set to true. After a
		// reload, Battle1 counts as not completed and starts again.
		profile.DatabaseObject.Set("Tutorial", new PlayerIOClient.DatabaseObject().Set("Battle1", true));
		ServerAPI_Storage.CommitChanges(profile);
		player = TestGame.LoadPlayer(player.Id);
		Assert.False(player.TutorialData.GetTutorialData("Battle1").IsCompleted);
		tutorials = Singleton<TutorialManager>.Instance;
		tutorials.StartTutorial();
		Assert.Equal("Battle1", tutorials.Current.Id);
		tutorials.Reset();
	}

	[Fact]
	public void TutorialOnesWinWatchedFromTheHistoryDeploysEveryCardAndEndsAlike()
	{
		NewPlayer();
		Singleton<TutorialManager>.Instance.StartTutorial();
		Press("FirstBattle");
		GameState.Current.Update(0.1f);
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		// Up to 2500 frames, 250 s in all, until the battle ends, with the character hidden every
		// frame so the dialogue doesn't hold the bot up.
		for (int frame = 0; frame < 2500 && !room.BattleState.Ended; frame++)
		{
			Press("TutorialCharacterHidden");
			PlayAFrame(room);
		}
		GameState.Current.Update(0.1f);
		string result = GUIMatchMaking.Instance.GetLabel("Result");
		Assert.StartsWith("win ", result);
		string replay = null;
		Assert.DoesNotContain("can't deploy", Log.During(() => replay = Battle.WatchNewest()));
		// Watching the newest history entry must log no deploy failure and reproduce the same
		// result label.
		Assert.Equal(result, replay);
		Singleton<TutorialManager>.Instance.Reset();
	}
}
