using PlayerIOClient;

/// <summary>
/// The free crates: one every TimeBetweenCrates seconds, up to MaxNumberOfCrates waiting. Both are
/// read from the CrateRewardParameters table.
/// </summary>
public class FreeReward : TimedCrateReward
{
	public static int TimeBetweenCrates;
	public static int MaxNumberOfCrates;

	public FreeReward( DatabaseObject data ) : base( data )
	{
	}

	protected override int SecondsBetweenCrates { get { return TimeBetweenCrates; } }
	protected override int MostCrates { get { return MaxNumberOfCrates; } }
}
