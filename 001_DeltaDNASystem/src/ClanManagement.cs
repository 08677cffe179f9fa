using System;
using System.Linq;
using PlayerIOClient;

/// <summary>
/// The actions on a clan. Each is queued on the clan's action list and sent by the clan's Update;
/// the server side of each (who may join, who may be accepted, kicked or given a rank) is made
/// here, on the records that the action loads.
/// </summary>
public class ClanManagement
{
	private readonly Clan _clan;

	public ClanManagement( Clan clan )
	{
		_clan = clan;
	}

	private ClanActionRequest Queue( ClanActionRequest action )
	{
		_clan.Queue( action );
		return action;
	}

	private ClanActionRequest Set( string property, object value )
	{
		return Queue( new ClanActionRequest( _clan, new string[0], ( record, memberships ) => { record.Set( property, value ); return string.Empty; } ) );
	}

	/// <summary>
	/// Makes the player a Member when there is room and they are in no clan.
	/// </summary>
	internal static bool Join( DatabaseObject record, DatabaseObject membership, string playerId )
	{
		DatabaseObject members = record.GetObjectOrAdd( "Members" );
		if( members.Count() >= ServerAPI_Clan.MaxMembers || !string.IsNullOrEmpty( membership.GetString( "ClanId", string.Empty ) ) )
		{
			return false;
		}
		members.Set( playerId, ClanMember.Rank.Member.ToString() );
		record.GetObjectOrAdd( "Applicants" ).Remove( playerId );
		membership.Set( "ClanId", record.Key );
		return true;
	}

	/// <summary>
	/// A player asks to join: an open clan takes them at once, an invite-only clan refuses them,
	/// and any other clan keeps them as an applicant until they are accepted.
	/// </summary>
	public void Apply( string playerId )
	{
		DeltaDNASystem.RequestClanEvent.Send( _clan );
		Queue( new ClanActionRequest( _clan, new string[] { playerId }, ( record, memberships ) =>
		{
			if( record.GetBool( "InviteOnly", false ) || record.GetObjectOrAdd( "Members" ).Contains( playerId ) )
			{
				return null;
			}
			if( record.GetBool( "Open", false ) )
			{
				return Join( record, memberships[0], playerId ) ? playerId + " joined" : null;
			}
			record.GetObjectOrAdd( "Applicants" ).Set( playerId, true );
			return playerId + " asked to join";
		} ) );
	}

	public ClanActionRequest_AcceptPlayer Accept( string playerId )
	{
		return (ClanActionRequest_AcceptPlayer)Queue( new ClanActionRequest_AcceptPlayer( _clan, playerId ) );
	}

	/// <summary>
	/// Any member but the leader may be kicked.
	/// </summary>
	public void Kick( string playerId )
	{
		Queue( new ClanActionRequest( _clan, new string[] { playerId }, ( record, memberships ) =>
		{
			DatabaseObject members = record.GetObjectOrAdd( "Members" );
			if( !members.Contains( playerId ) || members.GetString( playerId ) == ClanMember.Rank.Leader.ToString() )
			{
				return null;
			}
			members.Remove( playerId );
			memberships[0].Set( "ClanId", string.Empty );
			return playerId + " was kicked";
		} ) );
	}

	/// <summary>
	/// Gives a member the rank named.
	/// </summary>
	public void Promote( string playerId, string rank )
	{
		Queue( new ClanActionRequest( _clan, new string[0], ( record, memberships ) =>
		{
			ClanMember.Rank newRank;
			DatabaseObject members = record.GetObjectOrAdd( "Members" );
			if( !members.Contains( playerId ) || !Enum.TryParse( rank, out newRank ) )
			{
				return null;
			}
			members.Set( playerId, newRank.ToString() );
			return playerId + " is now " + newRank;
		} ) );
	}

	/// <summary>
	/// Every member leaves, and the clan's record goes.
	/// </summary>
	public void Disband()
	{
		DeltaDNASystem.LeaveClanEvent.Send( _clan, "Disband" );
		string[] players = Enumerable.Range( 0, _clan.Members.Count ).Select( i => _clan.Members.GetMember( i ).PlayerId ).ToArray();
		ClanActionRequest action = new ClanActionRequest( _clan, players, ( record, memberships ) =>
		{
			foreach( DatabaseObject membership in memberships )
			{
				membership.Set( "ClanId", string.Empty );
			}
			return string.Empty;
		} );
		action.DeletesClan = true;
		Queue( action );
	}

	public ClanActionRequest_SetName SetName( string name )
	{
		return (ClanActionRequest_SetName)Queue( new ClanActionRequest_SetName( _clan, name ) );
	}

	public ClanActionRequest_SetDescription SetDescription( string description )
	{
		return (ClanActionRequest_SetDescription)Queue( new ClanActionRequest_SetDescription( _clan, description ) );
	}

	public void SetOpen( bool open )
	{
		Set( "Open", open );
	}

	public void SetInviteOnly( bool inviteOnly )
	{
		Set( "InviteOnly", inviteOnly );
	}

	public void SetRequiredRating( int rating )
	{
		Set( "RatingRequired", rating );
	}

	public void ChangeLocation( string locationId )
	{
		Set( "LocationId", locationId );
	}

	/// <summary>
	/// Asks the clan for up to count copies of the card, as the player's ClanDonations record
	/// in this clan, keyed by the clan and player ids.
	/// </summary>
	public void CreateDonation( string cardId, int count )
	{
		DatabaseObject request = new DatabaseObject();
		request.Set( "ClanId", _clan.Information.Id );
		request.Set( "PlayerId", Singleton<PlayerManager>.Instance.DefaultPlayer.Id );
		request.Set( "CardId", cardId );
		request.Set( "Count", count );
		request.Set( "Received", 0 );
		request.Set( "Time", ServerAPI_Time.Now.Ticks );
		ServerAPI_Storage.CreateData( "ClanDonations", _clan.Information.Id + "-" + Singleton<PlayerManager>.Instance.DefaultPlayer.Id, request );
	}
}
