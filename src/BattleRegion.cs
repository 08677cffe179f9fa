using UnityEngine;

/// <summary>
/// An area of the arena made of rectangles: where units may go, or where a side may deploy. A
/// spawn region linked to an enemy tower opens once that tower has fallen.
/// </summary>
public class BattleRegion : MonoBehaviour
{
	public enum RegionType
	{
		Navigation,
		Spawn
	}

	public RegionType Type;
	public FixedRect[] Rects = new FixedRect[0];
	public string LinkedTo;
	public ArenaTower LinkedTower;

	public bool IsAvailable
	{
		get { return string.IsNullOrEmpty( LinkedTo ) || LinkedTower == null || !LinkedTower.IsAlive; }
	}
}
