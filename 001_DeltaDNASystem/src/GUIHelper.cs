using UnityEngine;

/// <summary>
/// Helpers shared by the screens.
/// </summary>
public static class GUIHelper
{
	/// <summary>
	/// Keeps a normalised animation time within [0, 0.999], so a clip held at its end doesn't wrap
	/// back to its start.
	/// </summary>
	public static float ClampNormalisedAnimation( float time )
	{
		return Mathf.Clamp( time, 0.0f, 0.999f );
	}
}
