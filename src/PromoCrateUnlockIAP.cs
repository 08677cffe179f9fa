/// <summary>
/// A store product that unlocks the second promotion crate.
/// </summary>
public class PromoCrateUnlockIAP
{
	public string Id;
	public string ReportingId;
	public string StoreIdentifier;

	public void Purchased()
	{
		Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
		player.CrateData.PromoCrate.Unlocked = true;
		player.RequestSave();
	}
}
