using System.Collections.Generic;

/// <summary>
/// The card shop's kinds of offer, one per rarity: how many copies and what they cost.
/// </summary>
public class GameData_PurchasableCardDefinitions : GameData<GameData_PurchasableCardDefinitions>
{
	private List<PurchasableCardDefinition> _definitions = new List<PurchasableCardDefinition>();

	public override string TableId()
	{
		return "PurchasableCardDefinitions";
	}

	public override void Clear()
	{
		_definitions.Clear();
	}

	public override void LoadEntry()
	{
		PurchasableCardDefinition definition = new PurchasableCardDefinition();
		definition.Item = GetString("Item");
		definition.RarityType = GetEnum<RarityDefinition.RarityType>("Rarity", RarityDefinition.RarityType.Common);
		definition.Count = GetInt("Count");
		definition.BaseCost = GetInt("BaseCost");
		definition.CostIncrement = GetFloat("CostIncrement");
		_definitions.Add(definition);
	}

	public List<PurchasableCardDefinition> Definitions
	{
		get { return _definitions; }
	}

	/// <summary>
	/// Null for a rarity that the shop doesn't offer.
	/// </summary>
	public PurchasableCardDefinition GetDefinition(RarityDefinition.RarityType rarity)
	{
		return _definitions.Find(definition => definition.RarityType == rarity);
	}
}
