/// <summary>
/// A store product that gives a crate of an arena, opened at once.
/// </summary>
public class CrateIAP
{
	public string Id;
	public string ReportingId;
	public string StoreIdentifier;
	public string RewardedCrate;
	public int RewardedCrateArena;

	public void Purchased()
	{
		Singleton<CrateManager>.Instance.GenerateReward( GameData<GameData_Crates>.Instance.GetCrate( RewardedCrate ), RewardedCrateArena );
	}
}
