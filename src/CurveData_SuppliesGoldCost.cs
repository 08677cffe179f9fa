/// <summary>
/// The premium that it costs to make up an amount of supplies.
/// </summary>
public class CurveData_SuppliesGoldCost : CurveDataLoader
{
	public override string TableId()
	{
		return "SuppliesGoldCost";
	}
}
