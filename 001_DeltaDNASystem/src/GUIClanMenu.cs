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

	public GUIClanMenu()
	{
		AddLabels( typeof( Labels ), label => Viewed == null ? string.Empty : new GUIClan { ClanObject = Viewed }.GetLabel( ( (Labels)label ).ToString() ) );
		AddValues( typeof( Values ), value => Viewed == null ? 0 : Viewed.Members.Count );
		AddFunctions( typeof( Function ), function =>
		{
			Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
			if( Viewed != null && Viewed.Members.GetLeader() != null && Viewed.Members.GetLeader().PlayerId == player.Id )
			{
				Viewed.Management.Disband();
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
