/// <summary>
/// An axis-aligned rectangle on the battlefield plane.
/// </summary>
public struct FixedRect
{
	public FixedVector2 min;
	public FixedVector2 max;

	public FixedRect( FixedRect other )
	{
		min = other.min;
		max = other.max;
	}

	public FixedVector2 Size
	{
		get { return max - min; }
	}

	/// <summary>
	/// Setting the centre moves the rectangle and keeps its size.
	/// </summary>
	public FixedVector2 Centre
	{
		get { return ( min + max ) * FixedFloat.Half; }
		set
		{
			FixedVector2 size = Size;
			min = value - size * FixedFloat.Half;
			max = min + size;
		}
	}

	/// <summary>
	/// True when the other rectangle is no wider and no taller than this one.
	/// </summary>
	public bool CanFit( FixedRect other )
	{
		return other.Size.x <= Size.x && other.Size.y <= Size.y;
	}

	public FixedVector2 GetClosestPoint( FixedVector2 point )
	{
		return new FixedVector2( Clamp( point.x, min.x, max.x ), Clamp( point.y, min.y, max.y ) );
	}

	/// <summary>
	/// The nearest centre for the other rectangle at which it lies wholly inside this one.
	/// </summary>
	public FixedVector2 GetClosestCentrePoint( FixedRect other )
	{
		FixedVector2 halfSize = other.Size * FixedFloat.Half;
		FixedVector2 centre = other.Centre;
		return new FixedVector2( Clamp( centre.x, min.x + halfSize.x, max.x - halfSize.x ), Clamp( centre.y, min.y + halfSize.y, max.y - halfSize.y ) );
	}

	private static FixedFloat Clamp( FixedFloat value, FixedFloat low, FixedFloat high )
	{
		if( high < low )
		{
			return ( low + high ) * FixedFloat.Half;
		}
		return FixedFloat.Max( low, FixedFloat.Min( high, value ) );
	}
}
