using System;
using System.Collections.Generic;

/// <summary>
/// Which of the player search's results are online: those who logged in within the last five
/// minutes. Update reads them again.
/// </summary>
public class PlayerOnlineIndicator
{
	private static readonly TimeSpan _onlineWindow = TimeSpan.FromMinutes( 5 );

	public readonly HashSet<string> OnlinePlayerIds = new HashSet<string>();

	public void Update()
	{
		OnlinePlayerIds.Clear();
		PlayerSearchTool search = Singleton<PlayerSearchTool>.Instance;
		for( int i = 0; i < search.GetNumResults(); i++ )
		{
			Player player = search.GetResult( i );
			if( player.PlayerLastLogin != null && ServerAPI_Time.Now - player.PlayerLastLogin.LastLogin < _onlineWindow )
			{
				OnlinePlayerIds.Add( player.Id );
			}
		}
	}
}
