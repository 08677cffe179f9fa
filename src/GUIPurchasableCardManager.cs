/*
 * Wraps each offer from the player's purchasable cards in a card mapping, so the shop's single
 * list can count and fetch them. SyncCards rebuilds every wrapper, and it must run again before
 * changed offers show.
 */
using System.Collections.Generic;

/// <summary>
/// The card shop screen: today's offers, and the one selected.
/// </summary>
public class GUIPurchasableCardManager : UIMappings
{
	public static GUIPurchasableCardManager Instance = new GUIPurchasableCardManager();

	public GUICard SelectedCard;

	private readonly List<GUICard> _offers = new List<GUICard>();

	private enum Lists
	{
		Offers
	}

	public GUIPurchasableCardManager()
	{
		AddValues( typeof( Lists ), list => _offers.Count );
		// The list argument is ignored, because only one list exists; an out-of-range index gives
		// null.
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < _offers.Count ? _offers[index] : null );
	}

	public void SyncCards()
	{
		_offers.Clear();
		foreach( PurchaseableCard offer in Singleton<PurchasableCardManager>.Instance.PlayerData.PurchasableCards )
		{
			_offers.Add( new GUICard { Card = offer } );
		}
	}
}
