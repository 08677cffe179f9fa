using System.Collections.Generic;

/// <summary>
/// The players with the highest ratings, best first, everywhere or at a location: the PlayerRating
/// records ranked, each player not yet loaded but the signed-in one, who is the default player.
/// </summary>
public class ServerRequest_Leadboard
{
	private readonly StorageCacheListResult _ranking;
	private readonly List<Player> _results = new List<Player>();

	public ServerRequest_Leadboard( int size )
	{
		_ranking = ServerAPI_Storage.LoadRange( "PlayerRating", "ByRating", new object[0], null, null, size );
	}

	public ServerRequest_Leadboard( int size, string locationId )
	{
		_ranking = ServerAPI_Storage.LoadRange( "PlayerRating", "ByLocationRating", new object[] { locationId }, null, null, size );
	}

	public int NumResults
	{
		get { return _results.Count; }
	}

	public Player GetResult( int index )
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
			Player defaultPlayer = Singleton<PlayerManager>.Instance.DefaultPlayer;
			foreach( StorageCache rating in _ranking.Results )
			{
				if( defaultPlayer != null && rating.DatabaseObject.Key == defaultPlayer.Id )
				{
					_results.Add( defaultPlayer );
					continue;
				}
				Player player = new Player();
				player.Id = rating.DatabaseObject.Key;
				_results.Add( player );
			}
		}
		return _ranking.State != ServerAPI_Storage.State.Loading;
	}
}
