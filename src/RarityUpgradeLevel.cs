/// <summary>
/// Cards and supplies needed for one upgrade level, and the XP granted.
/// </summary>
public class RarityUpgradeLevel
{
	public int CardsRequired;
	public int SuppliesRequired;
	public int XPReward;
}
