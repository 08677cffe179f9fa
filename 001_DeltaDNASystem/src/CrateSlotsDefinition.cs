/// <summary>
/// The slots of a crate: one CrateSlotProbability per slot.
/// </summary>
public class CrateSlotsDefinition
{
	public string Id;
	public CrateSlotProbability[] CrateRewardDefinitions;
}
