/// <summary>
/// Waits until the platform's user has signed in, then connects as their account.
/// </summary>
public class GameState_WaitForSignIn : GameState
{
	public override void Update( float elapsedTime )
	{
		if( PlayerId.PlayerIdManager.Instance.SignedIn )
		{
			GameState.Switch<GameState_Connecting>();
		}
	}
}
