/// <summary>
/// Loads the signed-in account's profile as the default player (a new account gets the starting
/// cards), with their clan, then goes on to the player's clan.
/// </summary>
public class GameState_LoggingIn : GameState
{
	private Player _player;

	public override void Activate()
	{
		Singleton<PlayerManager>.Instance.Reset();
		_player = Singleton<PlayerManager>.Instance.AddPlayer();
		_player.Id = PlayerId.PlayerIdManager.Instance.CurrentAccount.Id;
		_player.Load();
	}

	public override void Update( float elapsedTime )
	{
		if( _player.State == Player.DataState.Error )
		{
			Singleton<NetworkErrorHandling>.Instance.DisplayConnectionIssue( NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToLoad, _player.LastError );
		}
		else if( _player.Ready )
		{
			GameState.Switch<GameState_LoadingPlayerClan>();
		}
	}
}
