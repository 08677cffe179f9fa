/// <summary>
/// What matchmaking found: the opponent, their rating, and how long the search took.
/// </summary>
public class MatchMakingResult
{
	public string ResultOpponent;
	public int ResultOpponentRating;
	public float TimeInQueueMilliseconds;
}
