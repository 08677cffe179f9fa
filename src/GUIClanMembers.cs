using System.Collections.Generic;

/// <summary>
/// The members of the clan viewed, each as a player's panel, whose functions rank or kick them.
/// Each member keeps their panel while the player in memory is the same.
/// </summary>
public class GUIClanMembers : UIMappings
{
	public static GUIClanMembers Instance;

	private readonly Dictionary<string, GUIPlayerInfo> _panels = new Dictionary<string, GUIPlayerInfo>();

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
			Player player = playerId == Singleton<PlayerManager>.Instance.DefaultPlayer.Id ? Singleton<PlayerManager>.Instance.DefaultPlayer : PlayerCache.GetOrAddPlayer( playerId );
			GUIPlayerInfo panel;
			if( !_panels.TryGetValue( playerId, out panel ) || panel.PlayerObject != player )
			{
				panel = _panels[playerId] = new GUIPlayerInfo();
				if( player == Singleton<PlayerManager>.Instance.DefaultPlayer )
				{
					panel.SetPlayer( player );
				}
				else
				{
					panel.SetPlayerId( playerId, clan );
				}
			}
			return panel;
		} );
	}
}
