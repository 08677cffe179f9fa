using UnityEngine;

/// <summary>
/// Starts the game as the program does: the first scene's object with Commanders, the platform's
/// user signed in, and frames run until the start reaches the front end (or the tools) and the
/// profile's first save is done. A start loads the first scene afresh, which ends the game
/// started before as quitting does, and a battle still current is shut down first. The new
/// account's first tutorial is reset, so that a test plays the game past it.
/// </summary>
public static class TestGame
{
	public static void Start(string userId, bool toolsMode = false)
	{
		if (Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.CurrentGame != null)
		{
			Singleton<BattleManager>.Instance.CurrentGame.Shutdown();
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
		PlayerId.PlayerIdManager.Instance = new PlayerId.PlayerIdManager();
		PlayerId.PlayerIdManager.Instance.SignIn(userId, userId, PlayerId.AccountType.Steam);
		new GameObject("Game").AddComponent<Commanders>().ToolsMode = toolsMode;
		for (int frame = 0; frame < 100 && !(GameState.Current is GameState_FrontEnd || GameState.Current is GameState_Tools); frame++)
		{
			EngineLoop.RunFrame(0.1f);
		}
		for (int frame = 0; frame < 10 && Singleton<PlayerManager>.Instance.DefaultPlayer.State == Player.DataState.Saving; frame++)
		{
			EngineLoop.RunFrame(0.1f);
		}
		Singleton<TutorialManager>.Instance.Reset();
	}

	/// <summary>
	/// The signed-in account's profile, once the start has loaded it.
	/// </summary>
	public static Player LoadPlayer(string playerId)
	{
		Start(playerId);
		return Singleton<PlayerManager>.Instance.DefaultPlayer;
	}
}
