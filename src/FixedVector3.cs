/*
 * Holds a fixed-point 3D position with exact value equality, arithmetic and conversion from the
 * plane type, where the plane's y maps to z and height is y.
 */
using UnityEngine;

/// <summary>
/// A fixed-point world position: y is height, and (x, z) is the battlefield plane.
/// </summary>
public struct FixedVector3
{
	public FixedFloat x;
	public FixedFloat y;
	public FixedFloat z;

	public FixedVector3( FixedFloat x, FixedFloat y, FixedFloat z )
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static FixedVector3 yAxis { get { return new FixedVector3( FixedFloat.Zero, FixedFloat.One, FixedFloat.Zero ); } }

	public static FixedVector3 FromVector2( FixedVector2 vector )
	{
		// A plane point gets height zero: (3, 4) becomes (3, 0, 4).
		return new FixedVector3( vector.x, FixedFloat.Zero, vector.y );
	}

	/// <summary>
	/// Scales this vector to unit length. A zero vector stays zero.
	/// </summary>
	public void Normalize()
	{
		// Example: (0, 3, 4) has length 5 and becomes (0, 0.6, 0.8).
		FixedFloat length = FixedFloat.Sqrt( x * x + y * y + z * z );
		if( length != FixedFloat.Zero )
		{
			x = x / length;
			y = y / length;
			z = z / length;
		}
	}

	public static FixedVector3 operator +( FixedVector3 a, FixedVector3 b ) { return new FixedVector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
	public static FixedVector3 operator -( FixedVector3 a, FixedVector3 b ) { return new FixedVector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
	public static FixedVector3 operator *( FixedVector3 a, FixedFloat b ) { return new FixedVector3( a.x * b, a.y * b, a.z * b ); }
	/// <summary>
	/// Equality compares each component exactly, with no tolerance.
	/// </summary>
	public static bool operator ==( FixedVector3 a, FixedVector3 b ) { return a.x == b.x && a.y == b.y && a.z == b.z; }
	public static bool operator !=( FixedVector3 a, FixedVector3 b ) { return !( a == b ); }

	public static implicit operator Vector3( FixedVector3 vector )
	{
		return new Vector3( vector.x, vector.y, vector.z );
	}

	public override bool Equals( object other )
	{
		return other is FixedVector3 && (FixedVector3)other == this;
	}

	public override int GetHashCode()
	{
		// Each component is shifted by a different amount, so swapping two components usually
		// changes the hash.
		return x.GetHashCode() ^ ( y.GetHashCode() << 1 ) ^ ( z.GetHashCode() << 2 );
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ", " + z + ")";
	}
}
