/// <summary>
/// Finds the port of the game's servers. The servers here answer on the connection already made.
/// </summary>
public class GameState_DeterminePort : GameState
{
	public override void Update( float elapsedTime )
	{
		GameState.Switch<GameState_SyncTime>();
	}
}
