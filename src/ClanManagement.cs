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
	/// in this clan, keyed by the clan and player ids. It is refused for no cards, and until the
	/// initial cooldown after joining and the cooldown after the last request have run; it sets the
	/// request time, and once the record has come the player takes in what was given to the older
	/// request before the new one replaces it.
	/// </summary>
	public void CreateDonation( string cardId, int count )
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		GameData_Clan settings = GameData<GameData_Clan>.Instance;
		DateTime now = ServerAPI_Time.Now;
		if( count < 1 )
		{
			UnityEngine.Debug.Log( "No " + cardId + " can be requested at this arena" );
			return;
		}
		DateTime next = new DateTime( Math.Max( ( player.PlayerClanData.ClanJoinedTime + settings.InitialDonationCooldown ).Ticks, ( player.PlayerClanData.DonationRequestTime + settings.DonationRequestCooldown ).Ticks ) );
		if( now < next )
		{
			UnityEngine.Debug.Log( "No card can be requested before " + next );
			return;
		}
		player.PlayerClanData.DonationRequestTime = now;
		Queue( new ClanActionRequest( _clan, new string[] { _clan.Information.Id + "-" + player.Id }, ( record, requests ) =>
		{
			TakeDonations( requests[0] );
			requests[0].Set( "ClanId", _clan.Information.Id ).Set( "PlayerId", player.Id ).Set( "CardId", cardId );
			requests[0].Set( "Count", count ).Set( "Received", 0 ).Set( "Time", now.Ticks ).Remove( "Givers" );
			player.PlayerClanData.CurrentDonationCount = 0;
			return string.Empty;
		}, "ClanDonations" ) );
	}

	/// <summary>
	/// The player has the cards given to their own request since they last took them in.
	/// </summary>
	public static void TakeDonations( DatabaseObject request )
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		int received = request.GetInt( "Received", 0 );
		if( request.GetString( "PlayerId", string.Empty ) == player.Id && received > player.PlayerClanData.CurrentDonationCount )
		{
			player.AddCards( new Card( request.GetString( "CardId", string.Empty ), received - player.PlayerClanData.CurrentDonationCount ), CardStatistics.CardSource.Donation );
			player.PlayerClanData.CurrentDonationCount = received;
		}
	}

	/// <summary>
	/// The player gives one card to another member's open request, within the interval's give
	/// limit and, to one request, the give limit of the card's rarity at their arena: the card goes
	/// from their collection, the donation is counted and rewarded with XP and supplies, and the
	/// request counts it and what each member gave. False when refused.
	/// </summary>
	public bool Donate( StorageCache request )
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		DatabaseObject data = request.DatabaseObject;
		Card card = player.GetOwnedCard( data.GetString( "CardId", string.Empty ) );
		int received = data.GetInt( "Received", 0 );
		if( card == null || card.NumberOfCards < 1 || data.GetString( "PlayerId", string.Empty ) == player.Id || received >= data.GetInt( "Count", 0 ) )
		{
			return false;
		}
		RarityDefinition.RarityType rarity = card.CardDefinition.RarityDefinition.Rarity;
		GameData_Clan settings = GameData<GameData_Clan>.Instance;
		int given = data.GetObjectOrEmpty( "Givers" ).GetInt( player.Id, 0 );
		if( player.PlayerClanData.DonationsGiven >= settings.DonationGiveLimit || given >= settings.GetDonationGiveLimit( player.PlayerRating.Arena, rarity ) )
		{
			return false;
		}
		player.DonatedCards( card.Id, 1 );
		player.PlayerClanData.RecordDonations( 1 );
		player.PlayerStats.TotalDonations += 1;
		player.PlayerInfo.AddXP( settings.GetDonationXP( rarity ) );
		player.Currency.Supplies += settings.GetDonationSupplies( rarity );
		data.Set( "Received", received + 1 );
		data.GetObjectOrAdd( "Givers" ).Set( player.Id, given + 1 );
		ServerAPI_Storage.CommitChanges( request );
		return true;
	}
}
