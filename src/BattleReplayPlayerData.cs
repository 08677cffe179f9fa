using PlayerIOClient;

/// <summary>
/// One side of a battle's replay record: the player or AI, their stars, their rating and their
/// level.
/// </summary>
public class BattleReplayPlayerData
{
	public string PlayerId;
	public bool IsAI;
	public string AIId;
	public int Score;
	public int Rating;
	public int Level;

	/// <summary>
	/// Reads the side's properties, named with the prefix "Home" or "Away".
	/// </summary>
	public BattleReplayPlayerData( DatabaseObject data, string side )
	{
		PlayerId = data.GetString( side + "PlayerId", string.Empty );
		IsAI = data.GetBool( side + "IsAI", false );
		AIId = data.GetString( side + "AIId", string.Empty );
		Score = data.GetInt( side + "Score", 0 );
		Rating = data.GetInt( side + "Rating", 0 );
		Level = data.GetInt( side + "Level", 1 );
	}
}
