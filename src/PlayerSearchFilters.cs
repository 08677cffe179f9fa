using System.Linq;

/// <summary>
/// Keeps the players whose rating lies in the search's range.
/// </summary>
public static class PlayerSearchFilters
{
	public static Player[] ApplyFilters( Player[] players, PlayerSearchParams searchParams )
	{
		return players.Where( player => player.PlayerRating.RatingValue >= searchParams.MinRating &&
			( searchParams.MaxRating == 0 || player.PlayerRating.RatingValue <= searchParams.MaxRating ) ).ToArray();
	}
}
