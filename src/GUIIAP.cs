/// <summary>
/// A premium offer on the store screen: its name, the premium it gives and its price; buying it
/// goes to the platform's store.
/// </summary>
public class GUIIAP : UIMappings
{
	public PremiumIAP IAP;

	private enum Labels
	{
		Name,
		Amount,
		Price
	}

	private enum Function
	{
		Purchase
	}

	public GUIIAP()
	{
		AddLabels( typeof( Labels ), label =>
		{
			int product = Store.Instance.GetProductIndex( IAP.StoreIdentifier );
			return label == (int)Labels.Name ? IAP.Id : label == (int)Labels.Amount ? IAP.PremiumAmount.ToString() : Store.Instance.GetProductPrice( product ) + " " + Store.Instance.GetProductPriceLocale( product );
		} );
		AddFunctions( typeof( Function ), function => Store.Instance.Purchase( IAP.StoreIdentifier ) );
	}
}
