/// <summary>
/// The clan's card donations. It binds nothing of its own.
/// </summary>
public class GUIClanDonations : UIMappings
{
	public static GUIClanDonations Instance;
}
