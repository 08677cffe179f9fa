using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// Finds clans over an index of the Clans table, from start to stop (either end open when null),
/// at most count of them, and loads each one found.
/// </summary>
public class ClanServerRequest_SearchBase : ClanServerRequest_Base
{
	private readonly List<ClanServerRequest_Load> _loads = new List<ClanServerRequest_Load>();
	private readonly List<Clan> _results = new List<Clan>();

	public ClanServerRequest_SearchBase( string index, object start, object stop, int count )
	{
		_state = LoadState.InProgress;
		ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.LoadRange( "Clans", index, new object[0], start, stop, count, Found, error => _state = LoadState.Error );
	}

	private void Found( DatabaseObject[] clans )
	{
		foreach( DatabaseObject clan in clans )
		{
			_loads.Add( new ClanServerRequest_Load( clan.Key ) );
		}
	}

	public int NumResults
	{
		get { return _results.Count; }
	}

	public Clan GetResult( int index )
	{
		return _results[index];
	}

	public override bool Update()
	{
		if( _state == LoadState.InProgress && _loads.TrueForAll( load => load.Update() ) )
		{
			foreach( ClanServerRequest_Load load in _loads )
			{
				if( load.Result != null )
				{
					_results.Add( load.Result );
				}
			}
			_state = LoadState.Complete;
		}
		return _state != LoadState.InProgress;
	}
}
