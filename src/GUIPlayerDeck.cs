using System.Collections.Generic;

/// <summary>
/// The deck screen: the player's collection and current deck as card mappings, the selected
/// card, and the card waiting for a place in a full deck.
/// </summary>
public class GUIPlayerDeck : UIMappings
{
	public static GUIPlayerDeck Instance = new GUIPlayerDeck();

	public UIMappings SelectedCard;
	public GUICard UseCard;

	private readonly List<GUICard> _collection = new List<GUICard>();
	private readonly List<GUICard> _deck = new List<GUICard>();
	private int _comingSoon;

	private enum Lists
	{
		Collection,
		Deck
	}

	public GUIPlayerDeck()
	{
		AddValues( typeof( Lists ), list => ( list == (int)Lists.Collection ? _collection : _deck ).Count );
		AddObjects( typeof( Lists ), GetListEntry );
	}

	private UIObjectInterface GetListEntry( int list, int index )
	{
		List<GUICard> cards = list == (int)Lists.Collection ? _collection : _deck;
		return index >= 0 && index < cards.Count ? cards[index] : null;
	}

	/// <summary>
	/// Rebuilds the lists from the player, the default player when none is given. Another player's
	/// cards are shown only in tools mode, where the operator views players.
	/// </summary>
	public void SyncCards( Player player = null )
	{
		player = player ?? Singleton<PlayerManager>.Instance.DefaultPlayer;
		if( player != Singleton<PlayerManager>.Instance.DefaultPlayer && !Game.Instance.ToolsMode )
		{
			return;
		}
		_collection.Clear();
		_deck.Clear();
		for( int i = 0; i < player.NumOwnedCards; i++ )
		{
			_collection.Add( new GUICard { Card = player.GetOwnedCard( i ) } );
		}
		if( player.CurrentDeck != null )
		{
			foreach( Card card in player.CurrentDeck.GetCards() )
			{
				_deck.Add( new GUICard { Card = card } );
			}
		}
	}

	/// <summary>
	/// A card whose release date has come shows as available: the lists are rebuilt when fewer of
	/// the collection's cards are still to be released.
	/// </summary>
	public void UpdateComingSoonCards()
	{
		int comingSoon = _collection.FindAll( card => card.Card.CardDefinition.ReleaseDateDefinition != null && card.Card.CardDefinition.ReleaseDateDefinition.Countdown > 0 ).Count;
		if( comingSoon != _comingSoon )
		{
			_comingSoon = comingSoon;
			SyncCards();
		}
	}
}
