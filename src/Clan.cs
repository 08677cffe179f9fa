using System;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;

/// <summary>
/// A clan, from its Clans record: its information, rating, members with their ranks, its history,
/// and the actions that its members send. Each clan is loaded once: a clan loaded again by id is
/// the same object, refreshed, until ClearClans empties the cache.
/// </summary>
public class Clan
{
	public class ClanInformation
	{
		public string Id;
		public string Name;
		public string Description;
		public bool Open;
		public bool InviteOnly;
		public int RatingRequired;
		public int Customisation;
		public bool Ready;
		public StorageCache Cache;

		internal Clan _clan;

		public int NumMembers
		{
			get { return _clan.Members.Count; }
		}

		public bool Refreshing
		{
			get { return _clan._refresh != null; }
		}

		/// <summary>
		/// Loads the clan's record again; Update reads it once it has come.
		/// </summary>
		public void Refresh()
		{
			_clan._refresh = ServerAPI_Storage.LoadData( "Clans", Id );
		}
	}

	public class ClanRating
	{
		public int Rating;
		public string LocationId;
		public bool Ready;
	}

	public class ClanMembers
	{
		internal List<ClanMember> _members = new List<ClanMember>();
		internal Clan _clan;

		public int Count
		{
			get { return _members.Count; }
		}

		public bool Refreshing
		{
			get { return _clan._refresh != null; }
		}

		/// <summary>
		/// Members are in rank order, the leader first.
		/// </summary>
		public ClanMember GetMember( int index )
		{
			return _members[index];
		}

		/// <summary>
		/// Null for a player who isn't a member.
		/// </summary>
		public ClanMember GetMember( string playerId )
		{
			return _members.Find( member => member.PlayerId == playerId );
		}

		public ClanMember GetLeader()
		{
			return _members.Find( member => member.MemberRank == ClanMember.Rank.Leader );
		}
	}

	/// <summary>
	/// What has happened in the clan, oldest first, as its actions wrote it.
	/// </summary>
	public class ClanHistory
	{
		public readonly List<string> Entries = new List<string>();
		internal Clan _clan;

		public void RefreshOnFocus()
		{
			_clan.Information.Refresh();
		}
	}

	public class ClanActionList
	{
		internal readonly List<ClanActionRequest> _actions = new List<ClanActionRequest>();

		public int NumberOfActionsInProgress
		{
			get { return _actions.Count; }
		}
	}

	private static readonly Dictionary<string, Clan> _clans = new Dictionary<string, Clan>();

	public readonly ClanInformation Information = new ClanInformation();
	public readonly ClanRating Rating = new ClanRating();
	public readonly ClanMembers Members = new ClanMembers();
	public readonly ClanHistory History = new ClanHistory();
	public readonly ClanActionList ActionList = new ClanActionList();
	public readonly ClanManagement Management;

	private StorageCache _refresh;

	private Clan()
	{
		Information._clan = this;
		Members._clan = this;
		History._clan = this;
		Management = new ClanManagement( this );
	}

	/// <summary>
	/// The clan of a loaded Clans record: the one already loaded under its id, read again, or a
	/// new one.
	/// </summary>
	public static Clan FromRecord( StorageCache record )
	{
		Clan clan;
		if( !_clans.TryGetValue( record.DatabaseObject.Key, out clan ) )
		{
			clan = _clans[record.DatabaseObject.Key] = new Clan();
		}
		clan.Read( record );
		return clan;
	}

	public static void ClearClans()
	{
		_clans.Clear();
	}

	/// <summary>
	/// Every clan loaded.
	/// </summary>
	public static IEnumerable<Clan> LoadedClans
	{
		get { return _clans.Values.ToList(); }
	}

	private void Read( StorageCache record )
	{
		DatabaseObject data = record.DatabaseObject;
		Information.Cache = record;
		Information.Id = data.Key;
		Information.Name = data.GetString( "Name", string.Empty );
		Information.Description = data.GetString( "Description", string.Empty );
		Information.Open = data.GetBool( "Open", false );
		Information.InviteOnly = data.GetBool( "InviteOnly", false );
		Information.RatingRequired = data.GetInt( "RatingRequired", 0 );
		Information.Customisation = data.GetInt( "Customisation", 0 );
		Information.Ready = true;
		Rating.Rating = data.GetInt( "Rating", 0 );
		Rating.LocationId = data.GetString( "LocationId", string.Empty );
		Rating.Ready = true;

		List<ClanMember> members = new List<ClanMember>();
		foreach( KeyValuePair<string, object> member in data.GetObjectOrEmpty( "Members" ) )
		{
			// A member read again is the same object, so those holding it see the new rank.
			ClanMember clanMember = Members.GetMember( member.Key ) ?? new ClanMember();
			clanMember.PlayerId = member.Key;
			clanMember.MemberRank = (ClanMember.Rank)Enum.Parse( typeof( ClanMember.Rank ), (string)member.Value );
			members.Add( clanMember );
		}
		Members._members = members.OrderBy( member => member.MemberRank ).ToList();

		History.Entries.Clear();
		DatabaseObject history = data.GetObjectOrEmpty( "History" );
		for( int i = 0; history.Contains( i.ToString() ); i++ )
		{
			History.Entries.Add( history.GetString( i.ToString() ) );
		}
	}

	/// <summary>
	/// Sends the actions in turn, each once the one before has finished, and reads the clan again
	/// after each; a refreshed record is read once it has come.
	/// </summary>
	public void Update()
	{
		if( _refresh != null && _refresh.State != ServerAPI_Storage.State.Loading )
		{
			if( _refresh.State == ServerAPI_Storage.State.Loaded && _refresh.DatabaseObject.ExistsInDatabase )
			{
				Read( _refresh );
			}
			_refresh = null;
		}

		if( ActionList._actions.Count > 0 )
		{
			ClanActionRequest action = ActionList._actions[0];
			if( !action.Started )
			{
				action.Execute();
			}
			action.Update();
			if( action.Completed )
			{
				ActionList._actions.RemoveAt( 0 );
				Information.Refresh();
			}
		}
	}

	internal void Queue( ClanActionRequest action )
	{
		ActionList._actions.Add( action );
	}
}
