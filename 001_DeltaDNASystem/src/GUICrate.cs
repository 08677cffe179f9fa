/// <summary>
/// A crate on the crates screen: a crate in one of the player's slots.
/// </summary>
public class GUICrate : UIMappings
{
	public PendingCrate Crate;

	public CrateDefinition CrateDefinition
	{
		get { return Crate.Definition; }
	}
}
