/// <summary>
/// The members of the clan viewed, each as a player's panel, whose functions rank or kick them.
/// </summary>
public class GUIClanMembers : UIMappings
{
	public static GUIClanMembers Instance;

	private enum Lists
	{
		Members
	}

	public GUIClanMembers()
	{
		AddValues( typeof( Lists ), list => GUIClanMenu.Viewed == null ? 0 : GUIClanMenu.Viewed.Members.Count );
		AddObjects( typeof( Lists ), ( list, index ) =>
		{
			Clan clan = GUIClanMenu.Viewed;
			if( clan == null || index < 0 || index >= clan.Members.Count )
			{
				return null;
			}
			string playerId = clan.Members.GetMember( index ).PlayerId;
			GUIPlayerInfo panel = new GUIPlayerInfo();
			if( playerId == Singleton<PlayerManager>.Instance.DefaultPlayer.Id )
			{
				panel.SetPlayer( Singleton<PlayerManager>.Instance.DefaultPlayer );
			}
			else
			{
				panel.SetPlayerId( playerId, clan );
			}
			return panel;
		} );
	}
}
