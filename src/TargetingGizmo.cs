using UnityEngine;

/// <summary>
/// Lets the editor draw a unit's targeting on it.
/// </summary>
public class TargetingGizmo : MonoBehaviour
{
}
