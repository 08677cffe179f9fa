using System.Collections.Generic;

/// <summary>
/// A curve read as a data table: each row is a point (X, Y), in rising X. Between two points the
/// curve is the straight line joining them; before the first and after the last it stays at
/// their Y.
/// </summary>
public abstract class CurveDataLoader : GameDataLoader
{
	private readonly List<float> _x = new List<float>();
	private readonly List<float> _y = new List<float>();

	public override void Clear()
	{
		_x.Clear();
		_y.Clear();
	}

	public override void LoadEntry()
	{
		_x.Add(GetFloat("X"));
		_y.Add(GetFloat("Y"));
	}

	public float Evaluate(float x)
	{
		if( x <= _x[0] )
		{
			return _y[0];
		}
		for( int i = 1; i < _x.Count; i++ )
		{
			if( x <= _x[i] )
			{
				return _y[i - 1] + (_y[i] - _y[i - 1]) * (x - _x[i - 1]) / (_x[i] - _x[i - 1]);
			}
		}
		return _y[_y.Count - 1];
	}
}
