using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clan search screen's search, by name or for clans with space, as the automated clan
/// searcher makes them: Update advances the request until its results come, Reset drops it.
/// </summary>
public class ClanSearch : Singleton<ClanSearch>
{
	public const int MaxResults = 10;

	private ClanServerRequest_SearchBase _request;
	public readonly List<Clan> Results = new List<Clan>();

	public bool Searching
	{
		get { return _request != null; }
	}

	public void SearchByName( string name )
	{
		Results.Clear();
		_request = ServerAPI_Clan.SearchForClan( name, MaxResults );
	}

	public void SearchWithSpace()
	{
		Results.Clear();
		_request = ServerAPI_Clan.SearchForClanWithSpace( MaxResults );
	}

	public void Reset()
	{
		_request = null;
		Results.Clear();
	}

	public void Update()
	{
		if( _request != null && _request.Update() )
		{
			if( _request.State == ClanServerRequest_Base.LoadState.Error )
			{
				Debug.LogError( "clan search failed" );
			}
			for( int i = 0; i < _request.NumResults; i++ )
			{
				Results.Add( _request.GetResult( i ) );
			}
			_request = null;
		}
	}
}
