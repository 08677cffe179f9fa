using System.Collections.Generic;

/// <summary>
/// Cards the player has found and not yet looked at, and the new-card popup, which shows the card
/// looked at last.
/// </summary>
public class GUICardDiscoveryManager : UIMappings
{
	public static GUICardDiscoveryManager Instance = new GUICardDiscoveryManager();

	public readonly List<Card> NewlyDiscovered = new List<Card>();
	public Card LastDiscovered;

	private enum Lists
	{
		NewlyDiscovered
	}

	private enum Objects
	{
		LastDiscovered
	}

	public GUICardDiscoveryManager()
	{
		AddValues( typeof( Lists ), list => NewlyDiscovered.Count );
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < NewlyDiscovered.Count ? new GUICard { Card = NewlyDiscovered[index] } : null );
		AddObjects( typeof( Objects ), ( entry, index ) => LastDiscovered == null ? null : new GUICard { Card = LastDiscovered } );
	}

	public void AddNewlyDiscoveredCards( Card card )
	{
		NewlyDiscovered.Add( card );
	}

	/// <summary>
	/// The card has been looked at: it is no longer new.
	/// </summary>
	public void SetLastDiscoveredCard( Card card )
	{
		LastDiscovered = card;
		NewlyDiscovered.Remove( card );
	}

	public void TriggerNewCardPopupFromPurchase()
	{
		if( NewlyDiscovered.Count > 0 )
		{
			SetLastDiscoveredCard( NewlyDiscovered[NewlyDiscovered.Count - 1] );
			GUIHelper.SetUIVisible( "CardUnlock", true );
		}
	}
}
