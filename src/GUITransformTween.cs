using UnityEngine;

/// <summary>
/// Moves its object from where it starts to a destination over Duration seconds.
/// </summary>
public class GUITransformTween : MonoBehaviour
{
	public Vector3 Start;
	public Vector3 Destination;
	public float Duration = 1.0f;
	private float _elapsed;

	public bool DestinationReached
	{
		get { return _elapsed >= Duration; }
	}

	public void Advance( float elapsedTime )
	{
		_elapsed = Mathf.Min( _elapsed + elapsedTime, Duration );
		float t = Duration > 0 ? _elapsed / Duration : 1;
		transform.position = new Vector3( Mathf.Lerp( Start.x, Destination.x, t ), Mathf.Lerp( Start.y, Destination.y, t ), Mathf.Lerp( Start.z, Destination.z, t ) );
	}
}
