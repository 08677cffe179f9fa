/// <summary>
/// An offer of supplies for premium currency on the store screen.
/// </summary>
public class GUISuppliesIAP : UIMappings
{
	public SuppliesIAP IAP;

	private enum Function
	{
		Purchase
	}

	public GUISuppliesIAP()
	{
		AddFunctions( typeof( Function ), function => GUIPlayerPurchase.Purchase( 0, IAP.PremiumCost, Purchased, null ) );
	}

	/// <summary>
	/// A price changed in memory since it was loaded is refused.
	/// </summary>
	private void Purchased()
	{
		if( IAP.ValidateCRC() )
		{
			IAP.Purchased();
		}
		else
		{
			Singleton<NetworkErrorHandling>.Instance.DisplayConnectionIssue( NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToSave, "Invalid IAP memory CRC" );
		}
	}
}
