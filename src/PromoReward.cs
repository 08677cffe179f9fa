using PlayerIOClient;

/// <summary>
/// The promotion crates: one every TimeBetweenCrates seconds, up to MaxNumberOfCrates waiting. Both are
/// read from the CrateRewardParameters table.
/// </summary>
public class PromoReward : TimedCrateReward
{
	public static int TimeBetweenCrates;
	public static int MaxNumberOfCrates;

	public PromoReward( DatabaseObject data ) : base( data )
	{
	}

	protected override int SecondsBetweenCrates { get { return TimeBetweenCrates; } }
	protected override int MostCrates { get { return MaxNumberOfCrates; } }
}
