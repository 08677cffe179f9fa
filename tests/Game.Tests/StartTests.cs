/*
 * Starts the game as a new process would and checks sign-in, restarts and account conflicts. Run
 * feeds scripted console lines to UnityPlayer.Main with a new id manager and returns the logged
 * output, so a second Run with the same account shows what the first one saved. The other tests
 * change state directly and step EngineLoop frames until the game state machine settles. They then
 * check GameState.Current and the default player.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	static string NewId(string name)
	{
		return name + "-" + Guid.NewGuid().ToString("N");
	}

	/// <summary>
	/// Each frame advances 0.1 s; 20 frames are used wherever a full restart must finish.
	/// </summary>
	static void Frames(int count)
	{
		for (int frame = 0; frame < count; frame++)
		{
			EngineLoop.RunFrame(0.1f);
		}
	}

	/// <summary>
	/// The program run with these arguments and typed lines, as a new process signs in afresh: what
	/// it wrote.
	/// </summary>
	static string Run(string lines, params string[] args)
	{
		// Keeps the real console input so finally can restore it, even if Main throws.
		TextReader input = Console.In;
		Console.SetIn(new StringReader(lines));
		// Replacing the shared manager discards any account a previous run or test signed in.
		PlayerId.PlayerIdManager.Instance = new PlayerId.PlayerIdManager();
		try
		{
			return Log.During(() => UnityPlayer.Main(args));
		}
		finally
		{
			Console.SetIn(input);
		}
	}

	[Fact]
	public void TheGameStartsAsTheAccountAndFindsItsProfileAgain()
	{
		string id = NewId("starter");
		// Sets a clan name, creates the clan, waits and quits; once the run quits, no player
		// manager remains.
		string log = Run("set ClanCreation.Name Hawks\npress ClanCreation.Create\nwait 3\nquit\n", "-account", id);
		Assert.Contains("Game state GameState_FrontEnd", log);
		Assert.Null(Singleton<PlayerManager>.Instance);

		// The second run with the same account reads back the clan name, premium of 100 - 50 = 50
		// after the clan's cost, and a deck of 8.
		log = Run("show PlayerInfoManager/LocalPlayer/0\nshow PlayerInfoManager/LocalPlayer/0/PlayerCurrency/0\nshow PlayerDeck\nquit\n", "-account", id);
		Assert.Contains("PlayerId: " + id, log);
		Assert.Contains("ClanName: Hawks", log);
		Assert.Contains("Premium: 50", log);
		Assert.Contains("Deck = 8", log);
	}

	[Fact]
	public void FocusIsReportedAndNamesTheAccountsPlayer()
	{
		string id = NewId("focus");
		Player player = TestGame.LoadPlayer(id);
		// Losing focus logs a focus event and refreshes local notifications; regaining focus logs
		// the event again.
		string log = Log.During(() => EngineLoop.ApplicationFocus(false));
		Assert.Contains("DDNA event focus", log);
		Assert.Contains("Local notifications refreshed", log);
		Assert.Contains("DDNA event focus", Log.During(() => EngineLoop.ApplicationFocus(true)));
		// With no name chosen, the display name is the account's player id.
		Assert.Equal(id, player.PlayerInfo.DisplayName);
	}

	[Fact]
	public void AUserChangeRestartsAndAChangedPlayerIdReconnects()
	{
		TestGame.LoadPlayer(NewId("first"));
		// A platform user change restarts through the startup-alerts state, and 20 frames bring
		// the game back to the front end.
		Game.Instance.PlatformUserChanged();
		Assert.IsType<GameState_ShowStartupAlerts>(GameState.Current);
		Frames(20);
		Assert.IsType<GameState_FrontEnd>(GameState.Current);

		string second = NewId("second");
		// Signing in a different id switches to Connecting, and that id becomes the default player
		// once frames run.
		PlayerId.PlayerIdManager.Instance.SignIn(second, second, PlayerId.AccountType.Steam);
		Assert.IsType<GameState_Connecting>(GameState.Current);
		Frames(20);
		Assert.Equal(second, Singleton<PlayerManager>.Instance.DefaultPlayer.Id);
	}

	[Fact]
	public void AnAccountConflictKeepsTheChosenProfileOrIsCancelled()
	{
		string other = NewId("other");
		TestGame.LoadPlayer(other);
		string id = NewId("device");
		TestGame.LoadPlayer(id);

		// Outside the conflict, its choices do nothing.
		GUIMatchMaking.Instance.ExecuteFunction("Battle");
		// Cancel outside the conflict state leaves the battle state in place.
		GUIAccountConflict.Instance.ExecuteFunction("Cancel");
		Assert.IsType<GameState_Battle>(GameState.Current);
		// Returns to the front end before the merge requests are made.
		GameState.Switch<GameState_FrontEnd>();

		// Cancelled: the platform account is unlinked, and the game goes on as before.
		PlayerId.PlayerId.RequestMerge(new PlayerId.PlayerAccount { Id = other });
		// The pending merge takes effect when the front end is entered and switches to the
		// conflict state.
		GameState.Switch<GameState_FrontEnd>();
		Assert.IsType<GameState_AccountConflict>(GameState.Current);
		Frames(3);
		// Each label starts with a player's id and a space, with the device's own profile first.
		Assert.StartsWith(id + " ", GUIAccountConflict.Instance.GetLabel("Player1"));
		Assert.StartsWith(other + " ", GUIAccountConflict.Instance.GetLabel("Player2"));
		GUIAccountConflict.Instance.ExecuteFunction("Cancel");
		Assert.IsType<GameState_FrontEnd>(GameState.Current);
		// Cancelling unlinks the platform account, so no user accounts remain.
		Assert.Empty(PlayerId.PlayerIdManager.Instance.CurrentAccount.UserAccounts);

		// Keeping the other profile restarts as it, even after a later request came in.
		PlayerId.PlayerId.RequestMerge(new PlayerId.PlayerAccount { Id = other });
		GameState.Switch<GameState_FrontEnd>();
		Frames(3);
		// A later merge request made before the choice does not replace the one shown; keeping the
		// second still restarts as the other profile.
		PlayerId.PlayerId.RequestMerge(new PlayerId.PlayerAccount { Id = NewId("late") });
		GUIAccountConflict.Instance.ExecuteFunction("KeepSecond");
		Assert.IsType<GameState_ShowStartupAlerts>(GameState.Current);
		Frames(20);
		Assert.Equal(other, Singleton<PlayerManager>.Instance.DefaultPlayer.Id);
	}

	[Fact]
	public void TheStartNamesANewAccountsPlayerWithoutFocus()
	{
		string id = NewId("visitor");
		// A new account run through Main shows its id as its name with no focus event involved.
		Assert.Contains("Name: " + id, Run("show PlayerInfoManager/LocalPlayer/0\nquit\n", "-account", id));
	}

	[Fact]
	public void ARestartAfterAConnectionIssueUpdatesTheLeaderboardsAgain()
	{
		TestGame.LoadPlayer(NewId("reconnected"));
		// A connection issue is raised before the restart; the leaderboard must still refresh and
		// return results afterwards.
		NetworkErrorHandling.Instance.DisplayConnectionIssue(NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToLoad, "lost");
		Game.Instance.PlatformUserChanged();
		Frames(20);
		GUILeaderboard.Instance.ExecuteFunction("RefreshGlobalPlayers");
		Frames(5);
		Assert.NotEqual(0, Singleton<Leaderboard>.Instance.GlobalPlayerLeaderboard.GetNumResults());
	}
}
