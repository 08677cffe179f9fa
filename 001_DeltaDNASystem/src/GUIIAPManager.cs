using System.Collections.Generic;

/// <summary>
/// The store screen: the premium offers.
/// </summary>
public class GUIIAPManager : UIMappings
{
	public static GUIIAPManager Instance = new GUIIAPManager();

	private readonly List<GUIIAP> _offers = new List<GUIIAP>();

	private enum Lists
	{
		Premium
	}

	public GUIIAPManager()
	{
		AddValues( typeof( Lists ), list => _offers.Count );
		AddObjects( typeof( Lists ), ( list, index ) => index >= 0 && index < _offers.Count ? _offers[index] : null );
	}

	public void SyncIAPs()
	{
		_offers.Clear();
		for( int i = 0; i < GameData<GameData_IAPs>.Instance.GetNumPremimumIAPs(); i++ )
		{
			_offers.Add( new GUIIAP { IAP = GameData<GameData_IAPs>.Instance.GetPremiumIAP( i ) } );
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
