/// <summary>
/// Plays a loop while it is asked to each frame: PlayFromBattle and Stop set the wish, Update
/// applies it. Force play keeps it going regardless, until Terminate ends it for good.
/// </summary>
public class LoopingSoundController
{
	private LoopingSoundDefinition _definition;
	private bool _wantPlay;
	private bool _forcePlay;
	private bool _terminated;

	public LoopingSoundController( LoopingSoundDefinition definition )
	{
		_definition = definition;
	}

	public bool Playing { get; private set; }

	public void PlayFromBattle( float volume )
	{
		_wantPlay = true;
	}

	public void Stop()
	{
		_wantPlay = false;
	}

	public void EnableForcePlay( bool enable )
	{
		_forcePlay = enable;
	}

	public void Update()
	{
		Playing = !_terminated && ( _wantPlay || _forcePlay );
	}

	public void Terminate()
	{
		_terminated = true;
		Playing = false;
	}
}
