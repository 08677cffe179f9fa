using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ghost models shown where a card would place its units.
/// </summary>
public static class ModelUtil
{
	private static readonly List<GameObject> _attached = new List<GameObject>();

	/// <summary>
	/// rotation is the side's facing in degrees.
	/// </summary>
	public static void AttachModel( Transform parent, string model, FixedVector2 offset, FixedFloat rotation, Vector3 scale )
	{
		GameObject ghost = (GameObject)GameObject.Instantiate( ResourceUtil.Load( model ) );
		ghost.SetActive( true );
		ghost.transform.SetParent( parent, false );
		ghost.transform.localPosition = FixedVector3.FromVector2( offset );
		ghost.transform.rotation = Quaternion.Euler( 0, rotation, 0 );
		ghost.transform.localScale = scale;
		_attached.Add( ghost );
	}

	public static void Clear()
	{
		foreach( GameObject ghost in _attached )
		{
			GameObject.Destroy( ghost );
		}
		_attached.Clear();
	}
}
