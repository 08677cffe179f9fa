using System.Collections.Generic;

/// <summary>
/// The players other than the default one that the game has looked at, by id: each is loaded when
/// first asked for, and kept up to date each frame.
/// </summary>
public static class PlayerCache
{
	private static readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();

	public static Player GetOrAddPlayer( string playerId )
	{
		Player player;
		if( !_players.TryGetValue( playerId, out player ) )
		{
			player = _players[playerId] = new Player();
			player.Id = playerId;
			player.Load();
		}
		return player;
	}

	/// <summary>
	/// Null for a player not looked at.
	/// </summary>
	public static Player Find( string playerId )
	{
		Player player;
		_players.TryGetValue( playerId, out player );
		return player;
	}

	public static void Update()
	{
		foreach( Player player in _players.Values )
		{
			player.UpdateState();
		}
	}

	public static void Clear()
	{
		_players.Clear();
	}
}
