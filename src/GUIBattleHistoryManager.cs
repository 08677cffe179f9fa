using System.Collections.Generic;

/// <summary>
/// The battle history screen: a line per battle in the player's history, newest first, with its
/// two sides and their stars, and an entry per battle whose Watch replays it. Refresh reads the
/// history again.
/// </summary>
public class GUIBattleHistoryManager : UIMappings
{
	public static GUIBattleHistoryManager Instance = new GUIBattleHistoryManager();

	private readonly List<string> _battles = new List<string>();
	private readonly List<Entry> _entries = new List<Entry>();

	private enum Labels
	{
		Battles
	}

	private enum Lists
	{
		Entries
	}

	/// <summary>
	/// One battle of the history: its line, and Watch.
	/// </summary>
	private class Entry : UIMappings
	{
		private enum Labels
		{
			Battle
		}

		private enum Function
		{
			Watch
		}

		public Entry( BattleReplayData replay, string line )
		{
			AddLabels( typeof( Labels ), label => line );
			AddFunctions( typeof( Function ), function =>
			{
				GameState.Instance<GameState_WatchReplay>().ReplayData = replay;
				GameState.Switch<GameState_WatchReplay>();
			} );
		}
	}

	public GUIBattleHistoryManager()
	{
		AddLabels( typeof( Labels ), label => string.Join( "\n", _battles ) );
		AddValues( typeof( Lists ), list => _entries.Count );
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < _entries.Count ? _entries[index] : null );
	}

	private static string Side( BattleReplayPlayerData side )
	{
		return ( side.IsAI ? side.AIId : side.PlayerId ) + " " + side.Score;
	}

	public void Refresh()
	{
		_battles.Clear();
		_entries.Clear();
		PlayerBattleHistory history = Singleton<PlayerBattleHistory>.Instance;
		for( int i = 0; i < history.GetNumReplays(); i++ )
		{
			BattleReplayData replay = history.GetReplay( i );
			_battles.Add( replay.MatchEnd.ToString( "yyyy-MM-dd HH:mm" ) + " " + Side( replay.HomePlayer ) + " - " + Side( replay.AwayPlayer ) + ( replay.Ranked ? " ranked" : string.Empty ) );
			_entries.Add( new Entry( replay, _battles[i] ) );
		}
	}
}
