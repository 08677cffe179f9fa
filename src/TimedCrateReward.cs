using System;
using PlayerIOClient;

/// <summary>
/// Crates that come one at a time on a timer, up to a most that can wait. The timer runs only
/// while fewer than the most are waiting.
/// </summary>
public abstract class TimedCrateReward
{
	public int NumberOfCrates;
	public DateTime NextCrateTime;

	protected TimedCrateReward( DatabaseObject data )
	{
		NumberOfCrates = data.GetInt( "Crates", 0 );
		NextCrateTime = new DateTime( data.GetLong( "NextCrateTime", ServerAPI_Time.Now.Ticks ) );
	}

	protected abstract int SecondsBetweenCrates { get; }
	protected abstract int MostCrates { get; }

	public void Save( DatabaseObject data )
	{
		data.Set( "Crates", NumberOfCrates );
		data.Set( "NextCrateTime", NextCrateTime.Ticks );
	}

	public void Update()
	{
		DateTime now = ServerAPI_Time.Now;
		if( NumberOfCrates >= MostCrates )
		{
			NextCrateTime = now + TimeSpan.FromSeconds( SecondsBetweenCrates );
			return;
		}
		while( NumberOfCrates < MostCrates && now >= NextCrateTime )
		{
			NumberOfCrates++;
			NextCrateTime += TimeSpan.FromSeconds( SecondsBetweenCrates );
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
}
