/// <summary>
/// A buff that works while it is enabled; it starts enabled. Enabled again, it runs for the
/// definition's Duration, when that is set, and then stops. Its looping sound, when it has one,
/// plays while it is enabled.
/// </summary>
public class BuffPlugin : EntityPlugin< BuffPluginDefinition >
{
	private bool _enabled = true;
	private LoopingSoundController _loopSound;

	public void Enable( bool enable )
	{
		_enabled = enable;
		if( _loopSound == null && Definition.LoopSound != null )
		{
			_loopSound = new LoopingSoundController( Definition.LoopSound );
		}
		if( _loopSound != null )
		{
			_loopSound.EnableForcePlay( enable );
			_loopSound.Update();
		}
		if( enable && Definition.Duration > FixedFloat.Zero )
		{
			GameSimulation.Instance.TimedEventManager.AddTimedEvent( Definition.Duration, ( a, b, c, d ) => Enable( false ) );
		}
	}

	public bool IsEnabled()
	{
		return _enabled;
	}

	/// <summary>
	/// Ends the looping sound for good.
	/// </summary>
	public void TerminateSound()
	{
		if( _loopSound != null )
		{
			_loopSound.Terminate();
			_loopSound = null;
		}
	}
}
