/// <summary>
/// Upgrade settings for one rarity type, with a cost entry per level.
/// </summary>
public class RarityUpgradeDefinition
{
	public RarityDefinition.RarityType Type;
	public int LevelOffset;
	public int RewardAboveMax;
	public int ExtraStorage;
	public RarityUpgradeLevel[] UpgradeLevels = new RarityUpgradeLevel[0];
}
