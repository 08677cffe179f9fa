/// <summary>
/// The matchmaking settings. The matchmaking room pairs players in the order they come, so its
/// rows are not read.
/// </summary>
public class GameData_MatchMaking : GameData<GameData_MatchMaking>
{
	public override string TableId()
	{
		return "MatchMaking";
	}

	public override void LoadEntry()
	{
	}
}
