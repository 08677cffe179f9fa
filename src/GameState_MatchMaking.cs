/// <summary>
/// Looking for a battle: the matchmaking screen shows until the battle starts.
/// </summary>
public class GameState_MatchMaking : GameState
{
	public override void Activate()
	{
		GUIHelper.SetUIVisible( "MatchMaking", true );
	}

	public override void Deactivate()
	{
		GUIHelper.SetUIVisible( "MatchMaking", false );
	}
}
