/// <summary>
/// Single-row table of battle settings: how long a battle lasts, in seconds, and the shortest
/// time before a deploying unit can be targeted.
/// </summary>
public class GameData_BattleParameters : GameData<GameData_BattleParameters>
{
	public FixedFloat BattleDuration;
	public FixedFloat MinimumDeploymentTime;

	public override string TableId()
	{
		return "BattleParameters";
	}

	public override void LoadEntry()
	{
		BattleDuration = GetFixedFloat("BattleDuration");
		MinimumDeploymentTime = GetFixedFloat("MinimumDeploymentTime");
	}
}
