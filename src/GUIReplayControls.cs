/// <summary>
/// The controls of a replay: its result once it has ended, and Back to the front end.
/// </summary>
public class GUIReplayControls : UIMappings
{
	private enum Labels
	{
		Result
	}

	private enum Function
	{
		Back
	}

	public GUIReplayControls()
	{
		AddLabels( typeof( Labels ), label => GameState.Instance<GameState_WatchReplay>().Result );
		AddFunctions( typeof( Function ), function => GameState.Switch<GameState_FrontEnd>() );
	}
}
