using UnityEngine;

/// <summary>
/// Marks the root of one screen of the interface, for reporting which screen a touch was on.
/// </summary>
public class GUIGroup : MonoBehaviour
{
}
