/// <summary>
/// Brings the game's data up to date. The data tables ship with the game and were loaded at the
/// start.
/// </summary>
public class GameState_DownloadData : GameState
{
	public override void Update( float elapsedTime )
	{
		GameState.Switch<GameState_LoggingIn>();
	}
}
