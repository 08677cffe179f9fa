/// <summary>
/// A fixed-point position or direction on the battlefield plane: x across the arena and y along
/// the world's z axis. Angles are measured as a yaw, so RotationVector(0) is (0, 1) and
/// RotationVector(pi / 2) is (1, 0).
/// </summary>
public struct FixedVector2
{
	public FixedFloat x;
	public FixedFloat y;

	public FixedVector2( FixedFloat x, FixedFloat y )
	{
		this.x = x;
		this.y = y;
	}

	public static FixedVector2 Zero { get { return new FixedVector2( FixedFloat.Zero, FixedFloat.Zero ); } }
	public static FixedVector2 xAxis { get { return new FixedVector2( FixedFloat.One, FixedFloat.Zero ); } }
	public static FixedVector2 yAxis { get { return new FixedVector2( FixedFloat.Zero, FixedFloat.One ); } }

	public FixedFloat sqrMagnitude
	{
		get { return x * x + y * y; }
	}

	public FixedFloat magnitude
	{
		get { return FixedFloat.Sqrt( sqrMagnitude ); }
	}

	/// <summary>
	/// Scales this vector to unit length and returns the length it had. A zero vector stays zero.
	/// </summary>
	public FixedFloat Normalize()
	{
		FixedFloat length = magnitude;
		if( length != FixedFloat.Zero )
		{
			x = x / length;
			y = y / length;
		}
		return length;
	}

	public static FixedFloat Dot( FixedVector2 a, FixedVector2 b )
	{
		return a.x * b.x + a.y * b.y;
	}

	public static FixedVector2 RotationVector( FixedFloat angle )
	{
		return new FixedVector2( FixedFloat.Sin( angle ), FixedFloat.Cos( angle ) );
	}

	public static FixedFloat AngleFromDirection( FixedVector2 direction )
	{
		return FixedFloat.Atan2( direction.x, direction.y );
	}

	public static FixedFloat AngleFromNormalisedDirection( FixedVector2 direction )
	{
		return AngleFromDirection( direction );
	}

	public static FixedVector2 FromVector3( FixedVector3 vector )
	{
		return new FixedVector2( vector.x, vector.z );
	}

	public static FixedVector2 operator +( FixedVector2 a, FixedVector2 b ) { return new FixedVector2( a.x + b.x, a.y + b.y ); }
	public static FixedVector2 operator -( FixedVector2 a, FixedVector2 b ) { return new FixedVector2( a.x - b.x, a.y - b.y ); }
	public static FixedVector2 operator -( FixedVector2 a ) { return new FixedVector2( -a.x, -a.y ); }
	public static FixedVector2 operator *( FixedVector2 a, FixedFloat b ) { return new FixedVector2( a.x * b, a.y * b ); }
	public static FixedVector2 operator /( FixedVector2 a, FixedFloat b ) { return new FixedVector2( a.x / b, a.y / b ); }
	public static bool operator ==( FixedVector2 a, FixedVector2 b ) { return a.x == b.x && a.y == b.y; }
	public static bool operator !=( FixedVector2 a, FixedVector2 b ) { return !( a == b ); }

	public override bool Equals( object other )
	{
		return other is FixedVector2 && (FixedVector2)other == this;
	}

	public override int GetHashCode()
	{
		return x.GetHashCode() ^ ( y.GetHashCode() << 1 );
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ")";
	}
}
