/// <summary>
/// An offer of supplies for premium currency on the store screen: its name, the supplies it gives
/// and their cost in premium.
/// </summary>
public class GUISuppliesIAP : UIMappings
{
	public SuppliesIAP IAP;

	private enum Labels
	{
		Name,
		Amount,
		Cost
	}

	private enum Function
	{
		Purchase
	}

	public GUISuppliesIAP()
	{
		AddLabels( typeof( Labels ), label => label == (int)Labels.Name ? IAP.Id : ( label == (int)Labels.Amount ? IAP.SuppliesAmount : IAP.PremiumCost ).ToString() );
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
