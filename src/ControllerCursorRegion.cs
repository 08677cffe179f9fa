using UnityEngine;

/// <summary>
/// The area that a controller's cursor may move over.
/// </summary>
public class ControllerCursorRegion : MonoBehaviour
{
	public FixedRect Extents;
}
