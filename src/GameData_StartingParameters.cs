/// <summary>
/// Single-row table: what a new player starts with.
/// </summary>
public class GameData_StartingParameters : GameData<GameData_StartingParameters>
{
	public int StartingPremium;
	public int StartingSupplies;

	public override string TableId()
	{
		return "StartingParameters";
	}

	public override void LoadEntry()
	{
		StartingPremium = GetInt("StartingPremium");
		StartingSupplies = GetInt("StartingSupplies");
	}
}
