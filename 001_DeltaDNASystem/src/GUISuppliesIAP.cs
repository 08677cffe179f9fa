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
		AddFunctions( typeof( Function ), function => Purchase() );
	}

	/// <summary>
	/// A price changed in memory since it was loaded is refused before anything is paid.
	/// </summary>
	private void Purchase()
	{
		if( IAP.ValidateCRC() )
		{
			GUIPlayerPurchase.Purchase( 0, IAP.PremiumCost, Purchased, null );
		}
		else
		{
			Singleton<NetworkErrorHandling>.Instance.DisplayConnectionIssue( NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToSave, "Invalid IAP memory CRC" );
		}
	}

	private void Purchased()
	{
		IAP.Purchased();
	}
}
