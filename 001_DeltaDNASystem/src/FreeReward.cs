/// <summary>
/// The timer settings of the Free crates, read from the CrateRewardParameters table.
/// </summary>
public class FreeReward
{
	public static int TimeBetweenCrates;
	public static int MaxNumberOfCrates;
}
