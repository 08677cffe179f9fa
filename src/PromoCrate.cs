using PlayerIOClient;

/// <summary>
/// The second promotion crate, which a store purchase unlocks.
/// </summary>
public class PromoCrate
{
	public bool Unlocked;

	public PromoCrate( DatabaseObject data )
	{
		Unlocked = data.GetBool( "Unlocked", false );
	}

	public void Save( DatabaseObject data )
	{
		data.Set( "Unlocked", Unlocked );
	}
}
