/// <summary>
/// Single-row table of battle settings: how long a battle lasts, in seconds, the shortest time
/// before a deploying unit can be targeted, the rating that a ranked battle wins or loses, and the
/// supplies for a win: given each day up to a number of wins, or also with a crate when always.
/// </summary>
public class GameData_BattleParameters : GameData<GameData_BattleParameters>
{
	public FixedFloat BattleDuration;
	public FixedFloat MinimumDeploymentTime;
	public int RatingWin;
	public int RatingLoss;
	public int DailyWinCap;
	public bool AlwaysRewardSupplies;

	public override string TableId()
	{
		return "BattleParameters";
	}

	public override void LoadEntry()
	{
		BattleDuration = GetFixedFloat("BattleDuration");
		MinimumDeploymentTime = GetFixedFloat("MinimumDeploymentTime");
		RatingWin = GetInt("RatingWin");
		RatingLoss = GetInt("RatingLoss");
		DailyWinCap = GetInt("DailyWinCap");
		AlwaysRewardSupplies = GetBool("AlwaysRewardSupplies");
	}
}
