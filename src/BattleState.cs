using System;
using UnityEngine;

/// <summary>
/// How the battle stands: the towers left on each side and the time. It ends when a crown tower
/// falls, the other side winning, or when time runs out: the side with more towers standing
/// wins, and equal counts are a draw (winner -1).
/// </summary>
public class BattleState
{
	public static FixedFloat MinimumDeploymentTime = FixedFloat.One;
	public static bool BattleTimerDisabled;

	private readonly DateTime _endTime;

	public bool Ended;
	public int Winner = -1;

	public BattleState( DateTime startTime, FixedFloat duration )
	{
		_endTime = startTime + duration.ToTimeSpan();
	}

	/// <summary>
	/// The side's towers still standing, not counting its crown tower.
	/// </summary>
	public int GetTowerCount( int side )
	{
		int crown1, towers1, crown2, towers2;
		Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTowerCounts( out crown1, out towers1, out crown2, out towers2 );
		return side == 0 ? towers1 : towers2;
	}

	public FixedFloat TimeLeft
	{
		get { return FixedFloat.Max( FixedFloat.FromTimeSpan( _endTime - GameSimulation.Instance.SimulationTime ), FixedFloat.Zero ); }
	}

	public void Update()
	{
		if( Ended )
		{
			return;
		}

		int crown1, towers1, crown2, towers2;
		Singleton<ArenaLogicManager>.Instance.ArenaLogic.GetTowerCounts( out crown1, out towers1, out crown2, out towers2 );
		if( crown1 == 0 || crown2 == 0 )
		{
			End( crown1 == 0 && crown2 == 0 ? -1 : ( crown1 == 0 ? 1 : 0 ) );
		}
		else if( !BattleTimerDisabled && TimeLeft == FixedFloat.Zero )
		{
			int count1 = crown1 + towers1;
			int count2 = crown2 + towers2;
			End( count1 == count2 ? -1 : ( count1 > count2 ? 0 : 1 ) );
		}
	}

	private void End( int winner )
	{
		Ended = true;
		Winner = winner;
		Debug.Log( winner == -1 ? "Battle over: a draw" : "Battle over: side " + winner + " wins" );
	}
}
