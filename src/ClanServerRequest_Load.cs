/// <summary>
/// Loads a clan by its id. A clan that doesn't exist completes with no result.
/// </summary>
public class ClanServerRequest_Load : ClanServerRequest_Base
{
	private readonly StorageCache _clan;

	public Clan Result;

	public ClanServerRequest_Load( string clanId )
	{
		_state = LoadState.InProgress;
		_clan = ServerAPI_Storage.LoadData( "Clans", clanId );
	}

	public override bool Update()
	{
		if( _state == LoadState.InProgress && _clan.State != ServerAPI_Storage.State.Loading )
		{
			if( _clan.State == ServerAPI_Storage.State.Error )
			{
				_state = LoadState.Error;
			}
			else
			{
				Result = _clan.DatabaseObject.ExistsInDatabase ? Clan.FromRecord( _clan ) : null;
				_state = LoadState.Complete;
			}
		}
		return _state != LoadState.InProgress;
	}
}
