/// <summary>
/// An achievement: reaching Target in one of the player's stats, named by Stat.
/// </summary>
public class AchievementDefinition
{
	public string Id;
	public string GooglePlayId;
	public string Stat;
	public int Target;
}
