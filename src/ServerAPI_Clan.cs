using System.Collections.Generic;

/// <summary>
/// The requests about clans that the game makes to the server. UpdateClans, each frame, advances
/// the requests made here and the actions of every clan loaded.
/// </summary>
public static class ServerAPI_Clan
{
	public const int MaxMembers = 50;

	private static readonly List<ClanServerRequest_Base> _requests = new List<ClanServerRequest_Base>();

	private static T Add<T>( T request ) where T : ClanServerRequest_Base
	{
		_requests.Add( request );
		return request;
	}

	public static ClanServerRequest_LoadFromPlayer LoadPlayerClan( string playerId )
	{
		return Add( new ClanServerRequest_LoadFromPlayer( playerId ) );
	}

	public static ClanServerRequest_Load LoadClan( string clanId )
	{
		return Add( new ClanServerRequest_Load( clanId ) );
	}

	public static ClanServerRequest_Create CreateClan( string leaderId, string name, string description, int customisation, int requiredRating, bool open, bool inviteOnly, string locationId )
	{
		return Add( new ClanServerRequest_Create( leaderId, name, description, customisation, requiredRating, open, inviteOnly, locationId ) );
	}

	/// <summary>
	/// Clans whose name starts with the one given, in name order; an empty name finds them all.
	/// </summary>
	public static ClanServerRequest_SearchBase SearchForClan( string name, int count )
	{
		return Add( new ClanServerRequest_SearchBase( "ByName", name, name + char.MaxValue, count ) );
	}

	/// <summary>
	/// Clans with room for another member, the emptiest first.
	/// </summary>
	public static ClanServerRequest_SearchBase SearchForClanWithSpace( int count )
	{
		return Add( new ClanServerRequest_SearchBase( "ByMembers", null, MaxMembers - 1, count ) );
	}

	public static void UpdateClans()
	{
		_requests.RemoveAll( request => request.Update() );
		foreach( Clan clan in Clan.LoadedClans )
		{
			clan.Update();
		}
	}
}
