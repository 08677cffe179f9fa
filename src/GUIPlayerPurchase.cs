using System;
using DeltaDNASystem;
using UnityEngine;

/// <summary>
/// Buying something with the player's supplies and premium: the costs are spent and the callback
/// gets what was bought. A player who can't afford it is told so, and the cancel callback runs.
/// </summary>
public class GUIPlayerPurchase : UIMappings
{
	public static void Purchase( int suppliesCost, int premiumCost, Action purchased, Action cancelled )
	{
		PlayerCurrency currency = Singleton<PlayerManager>.Instance.DefaultPlayer.Currency;
		if( currency.Supplies < suppliesCost || currency.Premium < premiumCost )
		{
			Debug.Log( "Not enough currency: " + suppliesCost + " supplies and " + premiumCost + " premium needed" );
			GUIHelper.SetUIVisible( "NotEnoughCurrency", true );
			if( cancelled != null )
			{
				cancelled();
			}
			return;
		}

		currency.Supplies -= suppliesCost;
		currency.Premium -= premiumCost;
		purchased();
		TransactionEvent.Purchase( suppliesCost, premiumCost, purchased );
		Singleton<PlayerManager>.Instance.DefaultPlayer.RequestSave();
	}
}
