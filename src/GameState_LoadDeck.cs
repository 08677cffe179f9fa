/// <summary>
/// The player's cards and deck reach the screens, and the player's panel; then the front end, or
/// in tools mode the tools.
/// </summary>
public class GameState_LoadDeck : GameState
{
	public override void Update( float elapsedTime )
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		GUIPlayerDeck.Instance.SyncCards();
		GUIPlayerInfoManager.Instance.SetLocalPlayer( player );
		Singleton<BattleEnvironmentManager>.Instance.SetArena( player.PlayerRating.Arena, true );
		if( Game.Instance.ToolsMode )
		{
			GameState.Switch<GameState_Tools>();
		}
		else
		{
			GameState.Switch<GameState_FrontEnd>();
		}
	}
}
