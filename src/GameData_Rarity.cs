using System.Collections.Generic;

/// <summary>
/// Per rarity, the steps of upgrading a card: per level the cards and supplies it takes and the
/// XP it gives, and what a card beyond its last level is worth.
/// </summary>
public class GameData_Rarity : GameData<GameData_Rarity>
{
	private List<RarityUpgradeDefinition> _definitions = new List<RarityUpgradeDefinition>();

	public override string TableId()
	{
		return "Rarity";
	}

	public override void Clear()
	{
		_definitions.Clear();
	}

	public override void LoadEntry()
	{
		RarityUpgradeDefinition definition = new RarityUpgradeDefinition();
		definition.Type = GetEnum<RarityDefinition.RarityType>("Rarity", RarityDefinition.RarityType.Common);
		definition.LevelOffset = GetInt("LevelOffset");
		definition.RewardAboveMax = GetInt("RewardAboveMax");
		definition.ExtraStorage = GetInt("ExtraStorage");
		definition.UpgradeLevels = new RarityUpgradeLevel[NumLevels];
		for (int i = 0; i < NumLevels; i++)
		{
			SetParsingLevel(i);
			definition.UpgradeLevels[i] = new RarityUpgradeLevel();
			definition.UpgradeLevels[i].CardsRequired = GetInt("CardsRequired");
			definition.UpgradeLevels[i].SuppliesRequired = GetInt("SuppliesRequired");
			definition.UpgradeLevels[i].XPReward = GetInt("XPReward");
		}
		SetParsingLevel(0);
		_definitions.Add(definition);
	}

	/// <summary>
	/// An empty definition for a rarity the table doesn't list.
	/// </summary>
	public RarityUpgradeDefinition GetDefinition(RarityDefinition.RarityType rarity)
	{
		return _definitions.Find(definition => definition.Type == rarity) ?? new RarityUpgradeDefinition();
	}
}
