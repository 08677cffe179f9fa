/// <summary>
/// The local player's cards in a battle, and the one that is selected to be played; selecting and
/// deselecting are told to the tutorial.
/// </summary>
public class BattleCards
{
	private readonly Card[] _cards;
	private Card _selectedCard;

	public Card SelectedCard
	{
		get { return _selectedCard; }
		set
		{
			_selectedCard = value;
			Singleton<TutorialManager>.Instance.OnGUIEvent( value != null ? "CardSelected" : "CardDeselected" );
		}
	}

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
