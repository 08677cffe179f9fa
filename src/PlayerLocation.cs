/// <summary>
/// Where a player plays from: a region of the Location table.
/// </summary>
public class PlayerLocation
{
	public string Id;
	public string DisplayName;
}
