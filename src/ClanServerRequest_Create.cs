/*
 * Creates a clan and makes the leader its member. The constructor builds the new clan record and
 * starts loading the leader's PlayerClans record. Update must then be called until it returns
 * true, and it moves through three stages: check that the player has no clan, create the Clans
 * record, then write the clan's key into PlayerClans and commit it. Each stage starts only once
 * the step before it has stopped loading. An error at any stage ends the request as Error.
 */
using PlayerIOClient;

/// <summary>
/// Creates a clan led by the player: refused when the player is in a clan already. Once created,
/// it is the clan of the player, when that is the default player.
/// </summary>
public class ClanServerRequest_Create : ClanServerRequest_Base
{
	private readonly string _leaderId;
	/// <summary>
	/// The new clan's fields, filled in by the constructor and written as the Clans record. Members
	/// maps the leader's id to the rank name Leader.
	/// </summary>
	private readonly DatabaseObject _data = new DatabaseObject();
	private readonly StorageCache _membership;
	private StorageCache _clan;
	private StorageCommitRequest _commit;

	public Clan Result;

	public ClanServerRequest_Create( string leaderId, string name, string description, int customisation, int requiredRating, bool open, bool inviteOnly, string locationId )
	{
		_state = LoadState.InProgress;
		_leaderId = leaderId;
		_data.Set( "Name", name ).Set( "Description", description ).Set( "Customisation", customisation );
		_data.Set( "RatingRequired", requiredRating ).Set( "Open", open ).Set( "InviteOnly", inviteOnly );
		_data.Set( "LocationId", locationId ).Set( "Rating", 0 ).Set( "NumMembers", 1 );
		_data.Set( "Members", new DatabaseObject().Set( leaderId, ClanMember.Rank.Leader.ToString() ) );
		_membership = ServerAPI_Storage.LoadData( "PlayerClans", leaderId );
	}

	public override bool Update()
	{
		// A request that has finished stays finished, so later calls do nothing.
		if( _state != LoadState.InProgress )
		{
			return true;
		}
		// The _clan == null guard makes the Clans record get created only once.
		if( _clan == null && _membership.State != ServerAPI_Storage.State.Loading )
		{
			// A missing ClanId reads as empty, so the player counts as having no clan.
			if( _membership.State == ServerAPI_Storage.State.Error || !string.IsNullOrEmpty( _membership.DatabaseObject.GetString( "ClanId", string.Empty ) ) )
			{
				_state = LoadState.Error;
				return true;
			}
			_clan = ServerAPI_Storage.CreateData( "Clans", null, _data );
		}
		// Waits for the create to finish. The _commit == null guard makes the commit start only
		// once.
		if( _clan != null && _commit == null && _clan.State != ServerAPI_Storage.State.Loading )
		{
			if( _clan.State == ServerAPI_Storage.State.Error )
			{
				_state = LoadState.Error;
				return true;
			}
			_membership.DatabaseObject.Set( "ClanId", _clan.DatabaseObject.Key );
			_commit = ServerAPI_Storage.CommitChanges( _membership );
		}
		if( _commit != null && _commit.State != ServerAPI_Storage.State.Loading )
		{
			if( _commit.State == ServerAPI_Storage.State.Error )
			{
				_state = LoadState.Error;
				return true;
			}
			Result = Clan.FromRecord( _clan );
			Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
			// Only the default player's clan is set here; any other leader id is left alone.
			if( player != null && player.Id == _leaderId )
			{
				player.SetClan( Result );
			}
			_state = LoadState.Complete;
		}
		// Still true on the calls after Complete or Error, through the early return above.
		return _state != LoadState.InProgress;
	}
}
