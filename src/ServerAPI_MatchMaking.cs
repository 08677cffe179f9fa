/// <summary>
/// The matchmaking requests that the game makes to the server.
/// </summary>
public static class ServerAPI_MatchMaking
{
	/// <summary>
	/// Queues the player, at their rating, until the server pairs them with another.
	/// </summary>
	public static MatchMakingResult FindMatch( string playerId, int rating )
	{
		return new MatchMakingResult( playerId, rating );
	}
}
