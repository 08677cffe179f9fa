/// <summary>
/// The chances of one crate slot. A slot without a forced card keeps ForcedCardId null.
/// </summary>
public class CrateSlotProbability
{
	public int Arena;
	public float SlotChance;
	public float SuppliesChance;
	public float PremiumChance;
	public float CommonChance;
	public float RareChance;
	public float EpicChance;
	public float LegendaryChance;
	public string ForcedCardId;
	public int ForcedCardCount;

	/// <summary>
	/// The rarity that a roll in [0, 1) gives, by the rarity chances taken as weights.
	/// </summary>
	public RarityDefinition.RarityType PickRarity( float roll )
	{
		float[] chances = { CommonChance, RareChance, EpicChance, LegendaryChance };
		float total = CommonChance + RareChance + EpicChance + LegendaryChance;
		float sum = 0;
		for( int i = 0; i < chances.Length; i++ )
		{
			sum += chances[i];
			if( chances[i] > 0 && roll * total < sum )
			{
				return (RarityDefinition.RarityType)i;
			}
		}
		return RarityDefinition.RarityType.Common;
	}

	/// <summary>
	/// Whether the slot is sure to give a card of the rarity at the 1-based arena level: it
	/// always opens there and can give nothing else.
	/// </summary>
	public bool AlwaysGives( RarityDefinition.RarityType rarity, int arenaLevel )
	{
		float[] chances = { CommonChance, RareChance, EpicChance, LegendaryChance };
		float total = CommonChance + RareChance + EpicChance + LegendaryChance;
		return ( Arena == -1 || Arena <= arenaLevel ) && SlotChance >= 1 && SuppliesChance + PremiumChance <= 0 &&
			string.IsNullOrEmpty( ForcedCardId ) && chances[(int)rarity] > 0 && chances[(int)rarity] == total;
	}
}
