using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The platform's store: the products the game offers and buying them. A paid purchase is
/// recorded in the player's purchases, and every purchase is reported to GameData_IAPs. A paid
/// premium purchase stays open until the game has completed it, and is reported again by Update
/// until then.
/// </summary>
public class Store
{
	private static readonly Store _instance = new Store();

	private readonly List<PlatformStore.Product> _products = new List<PlatformStore.Product>();
	private readonly List<KeyValuePair<string, string>> _open = new List<KeyValuePair<string, string>>();

	public static Store Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// The IAPs table column that holds this platform's product ids.
	/// </summary>
	public string GetStoreProductIdField()
	{
		return "PCProductId";
	}

	public void LoadProducts( string[] productIds )
	{
		_products.Clear();
		_products.AddRange( PlatformStore.GetProducts( productIds ) );
	}

	/// <summary>
	/// -1 for a product that isn't loaded.
	/// </summary>
	public int GetProductIndex( string productId )
	{
		return _products.FindIndex( product => product.Id == productId );
	}

	public float GetProductPrice( int index )
	{
		return index < 0 ? 0 : _products[index].Price;
	}

	public string GetProductPriceLocale( int index )
	{
		return index < 0 ? string.Empty : _products[index].Currency;
	}

	public void Purchase( string productId )
	{
		PlatformStore.Buy( productId, OnPurchased );
	}

	private void OnPurchased( string productId, string transactionId, bool paid )
	{
		Debug.Log( "Store purchase of " + productId + ( paid ? " paid" : " not paid" ) );
		if( paid )
		{
			Singleton<PlayerManager>.Instance.DefaultPlayer.Purchases.AddIAPPurchase( productId );
		}
		if( paid && IsPremiumProduct( productId ) )
		{
			_open.Add( new KeyValuePair<string, string>( productId, transactionId ) );
		}
		GameData_IAPs.OnProductPurchased( productId, transactionId, paid );
	}

	public void Update()
	{
		foreach( KeyValuePair<string, string> purchase in _open.ToArray() )
		{
			if( GameData_IAPs.OnProductPurchased( purchase.Key, purchase.Value, true ) )
			{
				_open.Remove( purchase );
			}
		}
	}

	private static bool IsPremiumProduct( string productId )
	{
		GameData_IAPs iaps = GameData<GameData_IAPs>.Instance;
		for( int i = 0; i < iaps.GetNumPremimumIAPs(); i++ )
		{
			if( iaps.GetPremiumIAP( i ).StoreIdentifier == productId )
			{
				return true;
			}
		}
		return false;
	}
}
