/// <summary>
/// The local player's cards in a battle, and the one that is selected to be played.
/// </summary>
public class BattleCards
{
	private readonly Card[] _cards;

	public Card SelectedCard;

	public BattleCards( Card[] cards )
	{
		_cards = cards;
	}

	/// <summary>
	/// Null for an index outside the cards.
	/// </summary>
	public Card GetCard( int index )
	{
		return index >= 0 && index < _cards.Length ? _cards[index] : null;
	}
}
