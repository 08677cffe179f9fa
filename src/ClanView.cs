/// <summary>
/// The clan that the clan screens show. Its record is read again when it is viewed, and whenever
/// the copy held is older than the cache time.
/// </summary>
public class ClanView : Singleton<ClanView>
{
	public Clan Clan;

	public void ViewClan( Clan clan )
	{
		Clan = clan;
		Clan.Information.Refresh();
	}

	public void Reset()
	{
		Clan = null;
	}

	public void Update()
	{
		if( Clan != null && !Clan.Information.Refreshing && Clan.Information.Cache.HasCacheTimeExpired )
		{
			Clan.Information.Refresh();
		}
	}
}
