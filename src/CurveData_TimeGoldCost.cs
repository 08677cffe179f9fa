/// <summary>
/// The premium that it costs to finish a wait at once, by the seconds left.
/// </summary>
public class CurveData_TimeGoldCost : CurveDataLoader
{
	public override string TableId()
	{
		return "TimeGoldCost";
	}
}
