/// <summary>
/// A premium offer on the store screen; buying it goes to the platform's store.
/// </summary>
public class GUIIAP : UIMappings
{
	public PremiumIAP IAP;

	private enum Function
	{
		Purchase
	}

	public GUIIAP()
	{
		AddFunctions( typeof( Function ), function => Store.Instance.Purchase( IAP.StoreIdentifier ) );
	}
}
