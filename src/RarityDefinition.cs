/// <summary>
/// A card's rarity. The values run from 0 without gaps, in the column order of the data tables.
/// </summary>
public class RarityDefinition : EntityPluginDefinition< RarityDefinition >
{
	public enum RarityType
	{
		Common = 0,
		Rare,
		Epic,
		Legendary
	}

	/// <summary>
	/// The rarities' names, indexed by RarityType.
	/// </summary>
	public static readonly string[] RarityStrings = { "Common", "Rare", "Epic", "Legendary" };

	public RarityType Rarity;
	public RarityUpgradeDefinition RarityUpgradeDefinition;
}
