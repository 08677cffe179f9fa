using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// A clan, from its Clans record: its name, rating, members with their ranks, and what its
/// members can do.
/// </summary>
public class Clan
{
	public class ClanInformation
	{
		public string Id;
		public string Name;
		public bool Ready;

		public int NumMembers
		{
			get { return _clan.Members.Count; }
		}

		internal Clan _clan;
	}

	public class ClanRating
	{
		public int Rating;
		public bool Ready;
	}

	public class ClanMembers
	{
		private readonly List<ClanMember> _members = new List<ClanMember>();

		public int Count
		{
			get { return _members.Count; }
		}

		public void Add( ClanMember member )
		{
			_members.Add( member );
		}

		/// <summary>
		/// Null for a player who isn't a member.
		/// </summary>
		public ClanMember GetMember( string playerId )
		{
			return _members.Find( member => member.PlayerId == playerId );
		}
	}

	public class ClanManagement
	{
		internal Clan _clan;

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

	public readonly ClanInformation Information = new ClanInformation();
	public readonly ClanRating Rating = new ClanRating();
	public readonly ClanMembers Members = new ClanMembers();
	public readonly ClanManagement Management = new ClanManagement();

	public Clan( StorageCache record )
	{
		DatabaseObject data = record.DatabaseObject;
		Information._clan = this;
		Management._clan = this;
		Information.Id = data.Key;
		Information.Name = data.GetString( "Name", string.Empty );
		Information.Ready = true;
		Rating.Rating = data.GetInt( "Rating", 0 );
		Rating.Ready = true;
		foreach( KeyValuePair<string, object> member in data.GetObjectOrEmpty( "Members" ) )
		{
			ClanMember clanMember = new ClanMember();
			clanMember.PlayerId = member.Key;
			clanMember.MemberRank = (ClanMember.Rank)System.Enum.Parse( typeof( ClanMember.Rank ), (string)member.Value );
			Members.Add( clanMember );
		}
	}
}
