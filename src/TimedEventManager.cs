using System;
using System.Collections.Generic;

/// <summary>
/// Calls back after a delay of simulation time. Events due at the same time run in the order
/// they were added, and an event added while others run still runs in the same step if it is
/// due.
/// </summary>
public class TimedEventManager
{
	private class TimedEvent
	{
		public DateTime Time;
		public long Order;
		public TimedEventCallback Callback;
		public object Value1, Value2, Value3, Value4;
	}

	private readonly GameSimulation _simulation;
	private readonly List<TimedEvent> _events = new List<TimedEvent>();
	private long _added;

	public TimedEventManager( GameSimulation simulation )
	{
		_simulation = simulation;
	}

	public void AddTimedEvent( FixedFloat delay, TimedEventCallback callback, object value1 = null, object value2 = null, object value3 = null, object value4 = null )
	{
		TimedEvent timedEvent = new TimedEvent();
		timedEvent.Time = _simulation.SimulationTime + delay.ToTimeSpan();
		timedEvent.Order = _added++;
		timedEvent.Callback = callback;
		timedEvent.Value1 = value1;
		timedEvent.Value2 = value2;
		timedEvent.Value3 = value3;
		timedEvent.Value4 = value4;
		_events.Add( timedEvent );
	}

	public int Count
	{
		get { return _events.Count; }
	}

	public void Update( DateTime now )
	{
		while( true )
		{
			TimedEvent next = null;
			foreach( TimedEvent timedEvent in _events )
			{
				if( timedEvent.Time <= now && ( next == null || timedEvent.Time < next.Time || ( timedEvent.Time == next.Time && timedEvent.Order < next.Order ) ) )
				{
					next = timedEvent;
				}
			}
			if( next == null )
			{
				return;
			}
			_events.Remove( next );
			next.Callback( next.Value1, next.Value2, next.Value3, next.Value4 );
		}
	}
}
