/// <summary>
/// A buff that works while it is enabled; it starts enabled. Enabled again, it runs for the
/// definition's Duration, when that is set, and then stops.
/// </summary>
public class BuffPlugin : EntityPlugin< BuffPluginDefinition >
{
	private bool _enabled = true;

	public void Enable( bool enable )
	{
		_enabled = enable;
		if( enable && Definition.Duration > FixedFloat.Zero )
		{
			GameSimulation.Instance.TimedEventManager.AddTimedEvent( Definition.Duration, ( a, b, c, d ) => _enabled = false );
		}
	}

	public bool IsEnabled()
	{
		return _enabled;
	}

	/// <summary>
	/// The buffs in the data have no looping sound, so there is nothing to end.
	/// </summary>
	public void TerminateSound()
	{
	}
}
