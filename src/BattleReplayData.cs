using System;
using PlayerIOClient;

/// <summary>
/// A battle's ReplayData record: its home and away sides, when it ended, whether it was ranked,
/// and its deploys, as BattleRoom.Deploys keeps them.
/// </summary>
public class BattleReplayData
{
	public readonly BattleReplayPlayerData HomePlayer;
	public readonly BattleReplayPlayerData AwayPlayer;
	public readonly DateTime MatchEnd;
	public readonly bool Ranked;
	public readonly DatabaseObject Deploys;

	public BattleReplayData( DatabaseObject data )
	{
		HomePlayer = new BattleReplayPlayerData( data, "Home" );
		AwayPlayer = new BattleReplayPlayerData( data, "Away" );
		MatchEnd = new DateTime( data.GetLong( "MatchEnd", 0 ) );
		Ranked = data.GetBool( "Ranked", false );
		Deploys = data.GetObject( "Deploys" ) ?? new DatabaseObject();
	}
}
