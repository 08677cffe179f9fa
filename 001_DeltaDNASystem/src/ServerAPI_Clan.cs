/// <summary>
/// The requests about clans that the game makes to the server.
/// </summary>
public static class ServerAPI_Clan
{
	public static ClanServerRequest_LoadFromPlayer LoadPlayerClan( string playerId )
	{
		return new ClanServerRequest_LoadFromPlayer( playerId );
	}
}
