using UnityEngine;

/// <summary>
/// The facing of the first side's units, in degrees; the other side faces the mirror angle.
/// </summary>
public class BattleUnitOrientation : MonoBehaviour
{
	public FixedFloat Rotation;
}
