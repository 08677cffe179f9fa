/// <summary>
/// One reward of an opened crate: cards, premium or supplies. Cards beyond what the player can
/// hold are counted as extra, and paid out as supplies.
/// </summary>
public class CrateReward
{
	public Card Card;
	public int NumberOfCards;
	public int ExtraCards;
	public int ExtraSupplies;
	public int Premium;
	public int Supplies;
}
