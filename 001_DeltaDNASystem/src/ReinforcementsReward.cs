using System;
using PlayerIOClient;

/// <summary>
/// Reinforcement crates, earned with the stars of won battles: every RequiredStars stars make a
/// crate, up to MaxNumberOfCrates waiting. Stars not yet made into a crate are dropped when the
/// period of TimeBetweenCrates seconds ends. The settings are read from the CrateRewardParameters
/// table.
/// </summary>
public class ReinforcementsReward
{
	public static int TimeBetweenCrates;
	public static int MaxNumberOfCrates;
	public static int RequiredStars;

	public int CollectedCount;
	private int _numberPending;
	private DateTime _periodEnd;

	public ReinforcementsReward( DatabaseObject data )
	{
		CollectedCount = data.GetInt( "Stars", 0 );
		_numberPending = data.GetInt( "Crates", 0 );
		_periodEnd = new DateTime( data.GetLong( "PeriodEnd", ( ServerAPI_Time.Now + TimeSpan.FromSeconds( TimeBetweenCrates ) ).Ticks ) );
	}

	public int NumberPending
	{
		get { return _numberPending; }
	}

	/// <summary>
	/// The stars of the battle just played.
	/// </summary>
	public int LastBattleResult
	{
		set
		{
			CollectedCount += value;
			Update();
		}
	}

	public void Update()
	{
		if( ServerAPI_Time.Now >= _periodEnd )
		{
			CollectedCount = 0;
			_periodEnd = ServerAPI_Time.Now + TimeSpan.FromSeconds( TimeBetweenCrates );
		}
		while( RequiredStars > 0 && CollectedCount >= RequiredStars && _numberPending < MaxNumberOfCrates )
		{
			CollectedCount -= RequiredStars;
			_numberPending++;
		}
	}

	public void Save( DatabaseObject data )
	{
		data.Set( "Stars", CollectedCount );
		data.Set( "Crates", _numberPending );
		data.Set( "PeriodEnd", _periodEnd.Ticks );
	}
}
