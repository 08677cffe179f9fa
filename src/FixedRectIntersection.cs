/// <summary>
/// Where a line segment crosses the edges of an axis-aligned rectangle.
/// </summary>
public static class FixedRectIntersection
{
	/// <summary>
	/// Writes the crossings into results, nearest to the start first, and returns how many there
	/// are (at most two).
	/// </summary>
	public static int GetLineIntersections( FixedVector2 rectMin, FixedVector2 rectMax, FixedVector2 start, FixedVector2 end, FixedVector2[] results )
	{
		int count = 0;
		FixedVector2 delta = end - start;
		FixedFloat[] edges = { rectMin.x, rectMax.x, rectMin.y, rectMax.y };
		for( int i = 0; i < 4 && count < 2; i++ )
		{
			bool vertical = i < 2;
			FixedFloat along = vertical ? delta.x : delta.y;
			if( along == FixedFloat.Zero )
			{
				continue;
			}
			FixedFloat t = ( edges[i] - ( vertical ? start.x : start.y ) ) / along;
			if( t < FixedFloat.Zero || t > FixedFloat.One )
			{
				continue;
			}
			FixedVector2 point = start + delta * t;
			FixedFloat across = vertical ? point.y : point.x;
			if( across < ( vertical ? rectMin.y : rectMin.x ) || across > ( vertical ? rectMax.y : rectMax.x ) )
			{
				continue;
			}
			if( count == 1 && ( results[0] - start ).sqrMagnitude > ( point - start ).sqrMagnitude )
			{
				results[1] = results[0];
				results[0] = point;
			}
			else
			{
				results[count] = point;
			}
			count++;
		}
		return count;
	}
}
