/// <summary>
/// How units' stats rise with their level. The cards hold their per-level stats themselves, so
/// its rows are not read.
/// </summary>
public class GameData_UnitStatIncrease : GameData<GameData_UnitStatIncrease>
{
	public override string TableId()
	{
		return "UnitStatIncrease";
	}

	public override void LoadEntry()
	{
	}
}
