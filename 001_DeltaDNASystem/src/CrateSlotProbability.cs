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
}
