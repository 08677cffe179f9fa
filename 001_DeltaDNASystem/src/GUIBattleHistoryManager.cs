using System.Collections.Generic;

/// <summary>
/// The battle history screen: a line per battle in the player's history, newest first, with its
/// two sides and their stars. Refresh reads the history again.
/// </summary>
public class GUIBattleHistoryManager : UIMappings
{
	public static GUIBattleHistoryManager Instance = new GUIBattleHistoryManager();

	private readonly List<string> _battles = new List<string>();

	private enum Labels
	{
		Battles
	}

	public GUIBattleHistoryManager()
	{
		AddLabels( typeof( Labels ), label => string.Join( "\n", _battles ) );
	}

	private static string Side( BattleReplayPlayerData side )
	{
		return ( side.IsAI ? side.AIId : side.PlayerId ) + " " + side.Score;
	}

	public void Refresh()
	{
		_battles.Clear();
		PlayerBattleHistory history = Singleton<PlayerBattleHistory>.Instance;
		for( int i = 0; i < history.GetNumReplays(); i++ )
		{
			BattleReplayData replay = history.GetReplay( i );
			_battles.Add( replay.MatchEnd.ToString( "yyyy-MM-dd HH:mm" ) + " " + Side( replay.HomePlayer ) + " - " + Side( replay.AwayPlayer ) + ( replay.Ranked ? " ranked" : string.Empty ) );
		}
	}
}
