/// <summary>
/// The timer settings of the Promo crates, read from the CrateRewardParameters table.
/// </summary>
public class PromoReward
{
	public static int TimeBetweenCrates;
	public static int MaxNumberOfCrates;
}
