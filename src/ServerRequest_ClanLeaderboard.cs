using System.Collections.Generic;

/// <summary>
/// The ids of the clans with the highest ratings, best first, everywhere or at a location.
/// </summary>
public class ServerRequest_ClanLeaderboard
{
	private readonly StorageCacheListResult _ranking;
	private readonly List<string> _results = new List<string>();

	public ServerRequest_ClanLeaderboard( int size )
	{
		_ranking = ServerAPI_Storage.LoadRange( "Clans", "ByRating", new object[0], null, null, size );
	}

	public ServerRequest_ClanLeaderboard( int size, string locationId )
	{
		_ranking = ServerAPI_Storage.LoadRange( "Clans", "ByLocationRating", new object[] { locationId }, null, null, size );
	}

	public int NumResults
	{
		get { return _results.Count; }
	}

	public string GetResult( int index )
	{
		return _results[index];
	}

	/// <summary>
	/// True once the ranking has come, or failed with no results.
	/// </summary>
	public bool Update()
	{
		if( _ranking.State == ServerAPI_Storage.State.Loaded && _results.Count == 0 )
		{
			_results.AddRange( _ranking.Results.ConvertAll( clan => clan.DatabaseObject.Key ) );
		}
		return _ranking.State != ServerAPI_Storage.State.Loading;
	}
}
