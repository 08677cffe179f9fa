/// <summary>
/// Changes made to the player's record from outside the game, taken in while it runs. Nothing
/// outside the game changes a record while it runs here.
/// </summary>
public class PlayerModifications : Singleton<PlayerModifications>
{
	public void OnUpdate()
	{
	}
}
