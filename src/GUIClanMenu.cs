/// <summary>
/// The clan menu: the clan that ClanView holds, else the player's own: its name, description,
/// rating, location and member count. Its leader can disband it.
/// </summary>
public class GUIClanMenu : UIMappings
{
	public static GUIClanMenu Instance;

	private enum Labels
	{
		Name,
		Description,
		Rating,
		Location
	}

	private enum Values
	{
		Members
	}

	private enum Function
	{
		Disband
	}

	private readonly GUIClan _clan = new GUIClan();

	public GUIClanMenu()
	{
		AddLabels( typeof( Labels ), label =>
		{
			_clan.ClanObject = Viewed;
			return _clan.GetLabel( ( (Labels)label ).ToString() );
		} );
		AddValues( typeof( Values ), value => Viewed == null ? 0 : Viewed.Members.Count );
		AddFunctions( typeof( Function ), function =>
		{
			Clan clan = Viewed;
			ClanMember leader = clan == null ? null : clan.Members.GetLeader();
			if( leader != null && leader.PlayerId == Singleton<PlayerManager>.Instance.DefaultPlayer.Id )
			{
				clan.Management.Disband();
			}
		} );
	}

	/// <summary>
	/// The clan the clan screens show.
	/// </summary>
	public static Clan Viewed
	{
		get { return Singleton<ClanView>.Instance.Clan ?? Singleton<PlayerManager>.Instance.DefaultPlayer.Clan; }
	}
}
