using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers shared by the screens.
/// </summary>
public static class GUIHelper
{
	private static readonly HashSet<string> _visible = new HashSet<string>();

	/// <summary>
	/// Whether the named screen or popup is showing.
	/// </summary>
	public static bool IsUIVisble( string name )
	{
		return _visible.Contains( name );
	}

	public static void SetUIVisible( string name, bool visible )
	{
		if( visible ? _visible.Add( name ) : _visible.Remove( name ) )
		{
			Debug.Log( "UI " + name + ( visible ? " shown" : " hidden" ) );
		}
	}

	/// <summary>
	/// Keeps a normalised animation time within [0, 0.999], so a clip held at its end doesn't wrap
	/// back to its start.
	/// </summary>
	public static float ClampNormalisedAnimation( float time )
	{
		return Mathf.Clamp( time, 0.0f, 0.999f );
	}
}
