/// <summary>
/// The settings of the reinforcement crates, read from the CrateRewardParameters table.
/// </summary>
public class ReinforcementsReward
{
	public static int TimeBetweenCrates;
	public static int MaxNumberOfCrates;
	public static int RequiredStars;
}
