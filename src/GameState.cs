using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A state of the game: one instance of each registered state, one of them current. Switching
/// deactivates the current state and activates the new one; the game updates the current state
/// each frame.
/// </summary>
public class GameState
{
	private static readonly Dictionary<Type, GameState> _states = new Dictionary<Type, GameState>();
	private static GameState _current;

	public static GameState Current
	{
		get { return _current; }
	}

	public static void Register<T>() where T : GameState, new()
	{
		_states[typeof( T )] = new T();
	}

	public static T Instance<T>() where T : GameState
	{
		return (T)_states[typeof( T )];
	}

	public static void Switch<T>() where T : GameState
	{
		if( _current != null )
		{
			_current.Deactivate();
		}
		_current = _states[typeof( T )];
		Debug.Log( "Game state " + typeof( T ).Name );
		_current.Activate();
	}

	/// <summary>
	/// Deactivates the current state; the registered states stay.
	/// </summary>
	public static void Shutdown()
	{
		if( _current != null )
		{
			_current.Deactivate();
		}
		_current = null;
	}

	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}

	public virtual void Update( float elapsedTime )
	{
	}
}
