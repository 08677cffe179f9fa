using UnityEngine;

/// <summary>
/// The popups that end a store purchase: what was bought, or that it failed.
/// </summary>
public class GUIStorePurchase : UIMappings
{
	public static UIObjectInterface Purchased;

	private enum Objects
	{
		Purchased
	}

	public GUIStorePurchase()
	{
		AddObjects( typeof( Objects ), ( entry, index ) => Purchased );
	}

	public static void PurchaseComplete( UIObjectInterface iap )
	{
		Purchased = iap;
		GUIHelper.SetUIVisible( "StorePurchaseComplete", true );
	}

	public static void PurchaseError()
	{
		Debug.Log( "The store purchase failed" );
		GUIHelper.SetUIVisible( "StorePurchaseError", true );
	}
}
