using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lane that units follow across the arena: a line of points, each with the lane's width there.
/// </summary>
public class BattleChannel : MonoBehaviour
{
	public struct BattleChannelPoint
	{
		public FixedVector2 Centre;
		public FixedFloat Width;
	}

	public BattleChannelPoint[] Points = new BattleChannelPoint[0];

	private BattleChannelPoint[] _orderedPoints = new BattleChannelPoint[0];

	/// <summary>
	/// Orders the points across the arena, from -x to +x; call it after the points change.
	/// </summary>
	public void RecalculateChannelData()
	{
		List<BattleChannelPoint> ordered = new List<BattleChannelPoint>( Points );
		ordered.Sort( ( a, b ) => a.Centre.x.RawValue.CompareTo( b.Centre.x.RawValue ) );
		_orderedPoints = ordered.ToArray();
	}

	/// <summary>
	/// The points in the order met when travelling along x in the given direction (+1 or -1).
	/// </summary>
	public IEnumerable<BattleChannelPoint> OrderedPoints( FixedFloat direction )
	{
		for( int i = 0; i < _orderedPoints.Length; i++ )
		{
			yield return _orderedPoints[direction > FixedFloat.Zero ? i : _orderedPoints.Length - 1 - i];
		}
	}

	/// <summary>
	/// How far the position is outside the lane: its distance from the line between the points,
	/// less half the width there; zero inside the lane.
	/// </summary>
	public FixedFloat HowFarOutsidePath( FixedVector2 position )
	{
		FixedFloat best = FixedFloat.Maximum;
		for( int i = 0; i + 1 < _orderedPoints.Length; i++ )
		{
			FixedVector2 start = _orderedPoints[i].Centre;
			FixedVector2 segment = _orderedPoints[i + 1].Centre - start;
			FixedFloat length = segment.sqrMagnitude;
			FixedFloat t = length == FixedFloat.Zero ? FixedFloat.Zero : FixedVector2.Dot( position - start, segment ) / length;
			t = FixedFloat.Max( FixedFloat.Zero, FixedFloat.Min( FixedFloat.One, t ) );
			FixedFloat halfWidth = ( _orderedPoints[i].Width + ( _orderedPoints[i + 1].Width - _orderedPoints[i].Width ) * t ) * FixedFloat.Half;
			FixedFloat outside = FixedFloat.Max( ( position - ( start + segment * t ) ).magnitude - halfWidth, FixedFloat.Zero );
			best = FixedFloat.Min( best, outside );
		}
		return best;
	}
}
