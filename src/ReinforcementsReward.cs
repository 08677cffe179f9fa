using System;
using PlayerIOClient;

/// <summary>
/// Reinforcement crates, earned with the stars of won battles, which the battle history adds to
/// CollectedCount while crates are still to be earned: every RequiredStars stars make a crate, up
/// to MaxNumberOfCrates in each period of TimeBetweenCrates seconds. A new period drops the stars
/// not yet made into a crate. The settings are read from the CrateRewardParameters table.
/// </summary>
public class ReinforcementsReward
{
	public static int TimeBetweenCrates;
	public static int MaxNumberOfCrates;
	public static int RequiredStars;

	public int CollectedCount;
	/// <summary>
	/// The stars of the newest battle counted.
	/// </summary>
	public int LastBattleResult;
	/// <summary>
	/// The crates earned and waiting to be collected.
	/// </summary>
	public int NumberOfCrates;
	public DateTime PeriodEnd;
	private int _numberPending;

	public ReinforcementsReward( DatabaseObject data )
	{
		CollectedCount = data.GetInt( "Stars", 0 );
		NumberOfCrates = data.GetInt( "Crates", 0 );
		_numberPending = data.GetInt( "Pending", MaxNumberOfCrates );
		PeriodEnd = new DateTime( data.GetLong( "PeriodEnd", ( ServerAPI_Time.Now + TimeSpan.FromSeconds( TimeBetweenCrates ) ).Ticks ) );
	}

	/// <summary>
	/// The crates still to be earned in this period.
	/// </summary>
	public int NumberPending
	{
		get { return _numberPending; }
	}

	public void Update()
	{
		if( ServerAPI_Time.Now >= PeriodEnd )
		{
			CollectedCount = 0;
			_numberPending = MaxNumberOfCrates;
			PeriodEnd = ServerAPI_Time.Now + TimeSpan.FromSeconds( TimeBetweenCrates );
		}
		while( RequiredStars > 0 && CollectedCount >= RequiredStars && _numberPending > 0 )
		{
			CollectedCount -= RequiredStars;
			_numberPending--;
			NumberOfCrates++;
		}
	}

	/// <summary>
	/// Takes a waiting crate, if there is one.
	/// </summary>
	public bool TakeCrate()
	{
		if( NumberOfCrates == 0 )
		{
			return false;
		}
		NumberOfCrates--;
		return true;
	}

	public void Save( DatabaseObject data )
	{
		data.Set( "Stars", CollectedCount );
		data.Set( "Crates", NumberOfCrates );
		data.Set( "Pending", _numberPending );
		data.Set( "PeriodEnd", PeriodEnd.Ticks );
	}
}
