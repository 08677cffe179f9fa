using UnityEngine;

/// <summary>
/// Lets the editor draw an exclusion region on its entity.
/// </summary>
public class ExclusionRegionGizmo : MonoBehaviour
{
	public ExclusionRegion Region;
}
