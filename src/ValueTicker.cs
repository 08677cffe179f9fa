/// <summary>
/// Moves a value linearly from a begin value to an end value over a set duration, driven by Update
/// only after Launch; begin and end can change only while waiting. For example, 0 to 100 over 0.3
/// seconds reads 50 after 0.15 seconds. Passing the duration, or a zero duration, snaps the value
/// to 100 and finishes.
/// </summary>
public class ValueTicker
{
	public bool IsRunning { get { return _currentState == State.Running; } }
	public bool IsFinished { get { return _currentState == State.Finished; } }
	public float CurrentValue{ get{ return _currentValue; } }
	public float BeginValue { get { return _beginValue; } set { if (_currentState == State.Waiting) _beginValue = _currentValue = value; }	}
	public float EndValue { get { return _endValue; } set { if (_currentState == State.Waiting) _endValue = value; }	}

	public ValueTicker(float beginValue, float endValue, float duration)
	{
		_beginValue = beginValue;
		_endValue = endValue;
		_currentValue = _beginValue;
		_duration = duration;
	}

	public void Launch()
	{
		if (_currentState == State.Waiting)
		{
			_currentState = State.Running;
		}
	}

	public void Update(float elapsedTime)
	{
		if (_currentState == State.Running)
		{
			_timer += elapsedTime;

			if (_timer > _duration || _duration ==0.0f)
			{
				_currentValue = _endValue;
				_currentState = State.Finished;
			}
			else
			{
				_currentValue = _beginValue + ((_timer / _duration) * (_endValue - _beginValue));
			}
		}
	}

	/// <summary>
	/// In the case that a new ticker is set up while the old one is already running (not finished),
	/// call this method to have the old ticker quit nicely
	/// </summary>
	public void LevelDownToZero()
	{
		// Shifts the range so the current value becomes zero: begin 100, end 150 at 120 become
		// -20, 30 and 0, keeping the remaining distance.
		_beginValue -=  _currentValue;
		_endValue -=  _currentValue;

		_currentValue = 0;
	}

	public void ForceQuit()
	{
		_currentState = State.Finished;
	}

	private enum State
	{
		Waiting,
		Running,
		Finished
	}

	private float _beginValue;
	private float _currentValue;
	private float _endValue;
	private float _duration;
	private float _timer =0;

	private State _currentState = State.Waiting;
}
