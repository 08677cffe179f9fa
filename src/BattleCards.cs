using System;
using System.Collections.Generic;

/// <summary>
/// The local player's hand in a battle: four slots and the next card, drawn in the deck's order.
/// A played card's slot takes the next card, and the played card goes to the back of the order.
/// The card selected to be played is one of the hand; selecting and deselecting are told to the
/// tutorial.
/// </summary>
public class BattleCards
{
	public const int HandSize = 4;

	private readonly Card[] _cards;
	private readonly List<Card> _order;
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

	/// <summary>
	/// The first four cards are the hand; the rest wait in order, the first of them next.
	/// </summary>
	public BattleCards( Card[] cards )
	{
		_cards = new List<Card>( cards ).GetRange( 0, Math.Min( cards.Length, HandSize ) ).ToArray();
		_order = new List<Card>( cards ).GetRange( _cards.Length, cards.Length - _cards.Length );
	}

	public int Count
	{
		get { return _cards.Length; }
	}

	public Card NextCard
	{
		get { return _order.Count > 0 ? _order[0] : null; }
	}

	/// <summary>
	/// Null for an index outside the hand.
	/// </summary>
	public Card GetCard( int index )
	{
		return index >= 0 && index < _cards.Length ? _cards[index] : null;
	}

	/// <summary>
	/// The card's slot takes the next card, and the card goes to the back of the order.
	/// </summary>
	public void CardPlayed( Card card )
	{
		int slot = Array.IndexOf( _cards, card );
		if( slot >= 0 && _order.Count > 0 )
		{
			_cards[slot] = _order[0];
			_order.RemoveAt( 0 );
			_order.Add( card );
		}
	}
}
