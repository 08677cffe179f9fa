/// <summary>
/// Loads the clan that a player belongs to: the player's PlayerClans record names it, and the
/// Clans record holds it. A player in no clan completes with no result.
/// </summary>
public class ClanServerRequest_LoadFromPlayer : ClanServerRequest_Base
{
	private StorageCache _membership;
	private ClanServerRequest_Load _clan;

	public Clan Result;

	public ClanServerRequest_LoadFromPlayer( string playerId )
	{
		_state = LoadState.InProgress;
		_membership = ServerAPI_Storage.LoadData( "PlayerClans", playerId );
	}

	public override bool Update()
	{
		if( _state != LoadState.InProgress )
		{
			return true;
		}
		if( _clan == null )
		{
			if( _membership.State == ServerAPI_Storage.State.Error )
			{
				_state = LoadState.Error;
			}
			else if( _membership.State == ServerAPI_Storage.State.Loaded )
			{
				string clanId = _membership.DatabaseObject.GetString( "ClanId", string.Empty );
				if( string.IsNullOrEmpty( clanId ) )
				{
					_state = LoadState.Complete;
				}
				else
				{
					_clan = new ClanServerRequest_Load( clanId );
				}
			}
		}
		if( _clan != null && _clan.Update() )
		{
			Result = _clan.Result;
			_state = _clan.State;
		}
		return _state != LoadState.InProgress;
	}
}
