using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward particles that fly from where a reward was won to the HUD. Each one is the particle
/// asset under "UI/Particles", moved by a tween, and destroyed a frame after it arrives.
/// </summary>
public class GUIParticleController : Singleton<GUIParticleController>
{
	private readonly List<GUITransformTween> _flying = new List<GUITransformTween>();

	public GameObject CreateParticle( string particleName, Transform start )
	{
		GameObject particle = (GameObject)GameObject.Instantiate( ResourceUtil.Load( "UI/Particles/" + particleName ) );
		particle.SetActive( true );
		GUITransformTween tween = particle.GetComponent<GUITransformTween>() ?? particle.AddComponent<GUITransformTween>();
		tween.Start = start != null ? start.position : new Vector3();
		particle.transform.position = tween.Start;
		_flying.Add( tween );
		return particle;
	}

	public void OnUpdate( float elapsedTime )
	{
		foreach( GUITransformTween tween in _flying.ToArray() )
		{
			if( tween.DestinationReached )
			{
				_flying.Remove( tween );
				GameObject.Destroy( tween.gameObject );
			}
			else
			{
				tween.Advance( elapsedTime );
			}
		}
	}
}
