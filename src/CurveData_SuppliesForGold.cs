/// <summary>
/// The supplies that an amount of premium buys.
/// </summary>
public class CurveData_SuppliesForGold : CurveDataLoader
{
	public override string TableId()
	{
		return "SuppliesForGold";
	}
}
