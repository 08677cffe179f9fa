/// <summary>
/// The start: the managers are reset for a fresh start, and the alerts that the game shows at
/// start-up (there are none here) pass; then the game waits for the platform's sign-in.
/// </summary>
public class GameState_ShowStartupAlerts : GameState
{
	public override void Activate()
	{
		Game.Instance.ResetManagers();
	}

	public override void Update( float elapsedTime )
	{
		GameState.Switch<GameState_WaitForSignIn>();
	}
}
