using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// A deck of up to eight of the player's cards, stored by card id.
/// </summary>
public class Deck
{
	private readonly List<Card> _cards = new List<Card>();

	public string Id = "Deck0";

	public Deck()
	{
	}

	/// <summary>
	/// Ids of cards the player no longer owns are left out.
	/// </summary>
	public Deck( List<Card> ownedCards, DatabaseObject data )
	{
		Id = data.GetString( "Id", Id );
		for( int i = 0; data.Contains( "Card" + i ); i++ )
		{
			string cardId = data.GetString( "Card" + i );
			Card card = ownedCards.Find( owned => owned.Id == cardId );
			if( card != null )
			{
				_cards.Add( card );
			}
		}
	}

	public void Save( DatabaseObject data )
	{
		data.Clear();
		data.Set( "Id", Id );
		for( int i = 0; i < _cards.Count; i++ )
		{
			data.Set( "Card" + i, _cards[i].Id );
		}
	}

	public void SetupDeck( Card[] cards )
	{
		_cards.Clear();
		_cards.AddRange( cards );
	}

	public void AddCard( Card card )
	{
		_cards.Add( card );
	}

	/// <summary>
	/// Puts newCard in the place of oldCard.
	/// </summary>
	public void SwapCard( Card oldCard, Card newCard )
	{
		int index = _cards.IndexOf( oldCard );
		if( index >= 0 )
		{
			_cards[index] = newCard;
		}
	}

	public int GetNumCards()
	{
		return _cards.Count;
	}

	public Card GetCard( int index )
	{
		return _cards[index];
	}

	public Card[] GetCards()
	{
		return _cards.ToArray();
	}
}
