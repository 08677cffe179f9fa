using System;

/// <summary>
/// Runs a battle in fixed steps of simulation time, so both peers step the same way whatever
/// their frame rate. Each frame adds real time; every whole step that fits is run: StepStarting
/// before the step's time is reached, then timed events, then UpdateSimulation, then
/// PostUpdateSimulation. FrameUpdate follows once a frame.
/// </summary>
public class GameSimulation
{
	public static readonly FixedFloat TimeStep = FixedFloat.FromFixedValue( 1000 );

	public static GameSimulation Instance { get; private set; }

	public event Action StepStarting;
	public event Action<FixedFloat> UpdateSimulation;
	public event Action<FixedFloat> PostUpdateSimulation;
	public event Action FrameUpdate;

	private readonly TimedEventManager _timedEventManager;
	private DateTime _simulationTime;
	private DateTime _realTime;
	private double _timeMultiplier = 1;

	/// <summary>
	/// The render layer that battle objects are put on.
	/// </summary>
	public int Layer;

	public GameSimulation( DateTime startTime )
	{
		_simulationTime = startTime;
		_realTime = startTime;
		_timedEventManager = new TimedEventManager( this );
		Instance = this;
	}

	public void Shutdown()
	{
		if( Instance == this )
		{
			Instance = null;
		}
	}

	public TimedEventManager TimedEventManager
	{
		get { return _timedEventManager; }
	}

	public DateTime SimulationTime
	{
		get { return _simulationTime; }
	}

	public DateTime RealTime
	{
		get { return _realTime; }
	}

	/// <summary>
	/// Real time runs this many times as fast, e.g. 2 for a replay at double speed.
	/// </summary>
	public void SetTimeMultiplier( double multiplier )
	{
		_timeMultiplier = multiplier;
	}

	public void Update( float elapsedTime )
	{
		_realTime += TimeSpan.FromTicks( (long)( elapsedTime * _timeMultiplier * TimeSpan.TicksPerSecond ) );
		while( _simulationTime + TimeStep.ToTimeSpan() <= _realTime )
		{
			Step();
		}
		if( FrameUpdate != null )
		{
			FrameUpdate();
		}
	}

	public void Step()
	{
		if( StepStarting != null )
		{
			StepStarting();
		}
		_simulationTime += TimeStep.ToTimeSpan();
		_timedEventManager.Update( _simulationTime );
		if( UpdateSimulation != null )
		{
			UpdateSimulation( TimeStep );
		}
		if( PostUpdateSimulation != null )
		{
			PostUpdateSimulation( TimeStep );
		}
	}
}
