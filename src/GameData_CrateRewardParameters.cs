/// <summary>
/// Copies crate timer and count limits from the CrateRewardParameters entry into FreeReward,
/// ReinforcementsReward and PromoReward, plus the reinforcement star requirement, and stores
/// ChanceOfLowestCard in a static field shared by all code; each load overwrites these values and
/// Clear leaves them as they are.
/// </summary>
public class GameData_CrateRewardParameters : GameData<GameData_CrateRewardParameters>
{
	static public float ChanceOfLowestCard;

	public GameData_CrateRewardParameters() { }

	public override string TableId()
	{
		return "CrateRewardParameters";
	}

	public override void Clear()
	{
		
	}

	public override void LoadEntry()
	{
		FreeReward.TimeBetweenCrates 					= GetInt("FreeCrateTime");
		FreeReward.MaxNumberOfCrates 					= GetInt("MaxFreeCrates");

		ReinforcementsReward.TimeBetweenCrates			= GetInt("ReinforcementCrateTime");
		ReinforcementsReward.MaxNumberOfCrates			= GetInt("MaxReinforcementCrates");
		ReinforcementsReward.RequiredStars				= GetInt("ReinforcementStarRequirement");
		
		ChanceOfLowestCard = GetFloat("ChanceOfLowestCard");

		PromoReward.TimeBetweenCrates = GetInt("PromoCrateTime");
		PromoReward.MaxNumberOfCrates = GetInt("MaxPromoCrates");
	}
}
