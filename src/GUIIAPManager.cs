using System.Collections.Generic;

/// <summary>
/// The store screen: the premium offers, bought from the platform's store, and the supplies
/// offers, bought with premium.
/// </summary>
public class GUIIAPManager : UIMappings
{
	public static GUIIAPManager Instance = new GUIIAPManager();

	private readonly List<GUIIAP> _offers = new List<GUIIAP>();
	private readonly List<GUISuppliesIAP> _suppliesOffers = new List<GUISuppliesIAP>();

	private enum Lists
	{
		Premium,
		Supplies
	}

	public GUIIAPManager()
	{
		AddValues( typeof( Lists ), list => list == (int)Lists.Premium ? _offers.Count : _suppliesOffers.Count );
		AddObjects( typeof( Lists ), GetListEntry );
	}

	private UIObjectInterface GetListEntry( int list, int index )
	{
		if( list == (int)Lists.Premium )
		{
			return index >= 0 && index < _offers.Count ? _offers[index] : null;
		}
		return index >= 0 && index < _suppliesOffers.Count ? _suppliesOffers[index] : null;
	}

	public void SyncIAPs()
	{
		_offers.Clear();
		for( int i = 0; i < GameData<GameData_IAPs>.Instance.GetNumPremimumIAPs(); i++ )
		{
			_offers.Add( new GUIIAP { IAP = GameData<GameData_IAPs>.Instance.GetPremiumIAP( i ) } );
		}
		_suppliesOffers.Clear();
		for( int i = 0; i < GameData<GameData_IAPs>.Instance.GetNumSupplyIAPs(); i++ )
		{
			_suppliesOffers.Add( new GUISuppliesIAP { IAP = GameData<GameData_IAPs>.Instance.GetSupplyIAP( i ) } );
		}
	}

	/// <summary>
	/// Null for an offer that isn't on the screen.
	/// </summary>
	public GUIIAP GetIAP( PremiumIAP iap )
	{
		return _offers.Find( offer => offer.IAP == iap );
	}
}
