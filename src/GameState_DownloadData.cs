/// <summary>
/// Brings the game's data up to date. The data tables ship with the game and were loaded at the
/// start; the store's products are then asked for.
/// </summary>
public class GameState_DownloadData : GameState
{
	public override void Update( float elapsedTime )
	{
		GameData_IAPs.LoadIAPsInStore();
		GameState.Switch<GameState_LoggingIn>();
	}
}
