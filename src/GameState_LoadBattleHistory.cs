/// <summary>
/// Loads the player's battle history; battles that ended while the game was away give their
/// rewards now.
/// </summary>
public class GameState_LoadBattleHistory : GameState
{
	public override void Activate()
	{
		Singleton<PlayerBattleHistory>.Instance.LoadHistory( Singleton<PlayerManager>.Instance.DefaultPlayer.Id );
	}

	public override void Update( float elapsedTime )
	{
		PlayerBattleHistory history = Singleton<PlayerBattleHistory>.Instance;
		history.UpdateLoad();
		if( history.HasError )
		{
			Singleton<NetworkErrorHandling>.Instance.DisplayConnectionIssue( NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToLoad, "Battle history" );
		}
		else if( history.IsLoaded )
		{
			history.FixupMissingBattles();
			GameState.Switch<GameState_CheckABDataSet>();
		}
	}
}
