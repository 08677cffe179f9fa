using UnityEngine;

/// <summary>
/// Questions about the parameters that an animator's controller defines.
/// </summary>
public static class AnimatorExtensions
{
	public static bool HasParameter( Animator animator, int hash )
	{
		foreach( AnimatorControllerParameter parameter in animator.parameters )
		{
			if( parameter.nameHash == hash )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Sets found[i] to whether the controller defines the parameter hashes[i].
	/// </summary>
	public static void GetParameters( this Animator animator, int[] hashes, bool[] found )
	{
		for( int i = 0; i < hashes.Length && i < found.Length; i++ )
		{
			found[i] = HasParameter( animator, hashes[i] );
		}
	}
}
