using UnityEngine;

/// <summary>
/// Where one side's towers and sea support stand; the other side's are the mirror image in x.
/// </summary>
public class BattleTowerPosition : MonoBehaviour
{
	public FixedVector3 CrownTowerPosition;
	public FixedVector3 Tower1Position;
	public FixedVector3 Tower2Position;
	public FixedVector3 SeaSupportLocation;
}
