/*
 * Singleton list of players. The first player added is the default player, and after Reset
 * DefaultPlayer returns null until AddPlayer runs again.
 */
using System.Collections.Generic;

public class PlayerManager : Singleton<PlayerManager>
{
    public static bool PerformingPlayerReset = false;

    List<Player> _players = new List<Player>();

    public void Reset()
    {
        _players.Clear();
    }

    public Player DefaultPlayer
    {
        get { return _players.Count > 0 ? _players[0] : null; }
    }

    public Player AddPlayer()
    {
        Player newPlayer = new Player();
        _players.Add(newPlayer);
        return newPlayer;
    }

    public int GetNumPlayers()
    {
        return _players.Count;
    }

    public Player GetPlayer(int index)
    {
        return _players[index];
    }
}
