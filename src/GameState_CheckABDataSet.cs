/// <summary>
/// Checks which set of data the player is given when the data is tested in two versions. There is
/// one set here.
/// </summary>
public class GameState_CheckABDataSet : GameState
{
	public override void Update( float elapsedTime )
	{
		GameState.Switch<GameState_LoadDeck>();
	}
}
