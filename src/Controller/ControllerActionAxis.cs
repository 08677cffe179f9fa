using System.Collections.Generic;
using UnityEngine;

namespace Controller
{
	/// <summary>
	/// A named action read from axes of the controller and from a pair of keys (the negative then
	/// the positive), wrapping round when it is a rotation, at a speed.
	/// </summary>
	public class ControllerActionAxis
	{
		public readonly string Name;
		public readonly bool Wraps;
		public readonly float Speed;
		public readonly List<Axis> Axes = new List<Axis>();
		public readonly List<KeyCode[]> Keys = new List<KeyCode[]>();

		public ControllerActionAxis( string name, bool wraps, float speed )
		{
			Name = name;
			Wraps = wraps;
			Speed = speed;
		}

		public void MapAxis( Axis axis )
		{
			Axes.Add( axis );
		}

		public void MapKeys( KeyCode negative, KeyCode positive )
		{
			Keys.Add( new[] { negative, positive } );
		}
	}
}
