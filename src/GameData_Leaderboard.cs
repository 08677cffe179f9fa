/// <summary>
/// Reads clan and player leaderboard sizes, the player batch size and the refresh interval from the
/// Leaderboard entry into public fields; each load overwrites them and Clear resets nothing.
/// </summary>
public class GameData_Leaderboard : GameData<GameData_Leaderboard>
{
	public int		ClanLeaderboardSize;
	public int		PlayerLeaderboardSize;
	public int		PlayerBatchSize;
	public float	LeaderboardRefreshInterval;

	public GameData_Leaderboard() {}

	public override string TableId()
	{
		return "Leaderboard";
	}

	public override void Clear()
	{
	}
	
	public override void LoadEntry()
	{
		ClanLeaderboardSize = GetInt("ClanLeaderboardSize");
		PlayerLeaderboardSize = GetInt("PlayerLeaderboardSize");
		PlayerBatchSize = GetInt("PlayerBatchSize");
		LeaderboardRefreshInterval = GetFloat("LeaderboardRefreshInterval");
	}
}
