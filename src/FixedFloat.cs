/*
 * Fixed-point arithmetic in which each value is a 64-bit count of ten-thousandths, so 1.5 is
 * stored as 15000. The operators act directly on RawValue; multiplication and division rescale by
 * Scale so results stay in ten-thousandths. Sqrt corrects a floating estimate to an exact integer
 * root. Sin and Atan2 run power series at a finer scale of 10^8 and round back through FromFine,
 * and Cos reuses Sin. The float, TimeSpan and string conversions serve code outside the
 * simulation.
 */
using System;
using FixedStorageType = System.Int64;

/// <summary>
/// A fixed-point number: RawValue counts ten-thousandths. Every operation works on integers, so
/// both peers of a battle compute the same results. Angles are in radians.
/// </summary>
public struct FixedFloat
{
	public const FixedStorageType Scale = 10000;

	// Sine and arc tangent are summed at this finer scale before rounding back.
	private const FixedStorageType FineScale = 100000000;
	/// <summary>
	/// One raw unit is 10000 fine units.
	/// </summary>
	private const FixedStorageType FinePerRaw = FineScale / Scale;
	private const FixedStorageType FineHalfPi = 157079633;
	private const FixedStorageType FineQuarterPi = 78539816;

	public FixedStorageType RawValue;

	public static readonly FixedFloat Zero = FromFixedValue( 0 );
	public static readonly FixedFloat One = FromFixedValue( Scale );
	public static readonly FixedFloat Half = FromFixedValue( Scale / 2 );
	public static readonly FixedFloat PI = FromFixedValue( 31416 );
	public static readonly FixedFloat Deg2Rad = FromFixedValue( 175 );
	public static readonly FixedFloat Maximum = FromFixedValue( FixedStorageType.MaxValue );

	public static FixedFloat FromFixedValue( FixedStorageType rawValue )
	{
		FixedFloat result;
		result.RawValue = rawValue;
		return result;
	}

	public static FixedFloat FromIntValue( int value )
	{
		// 3 becomes raw 30000.
		return FromFixedValue( value * Scale );
	}

	/// <summary>
	/// Rounds to the nearest ten-thousandth. Only for values that don't feed the simulation.
	/// </summary>
	public static FixedFloat FromFloat( float value )
	{
		// The float is widened to double before scaling, and Math.Round's default sends exact
		// halves to the even neighbour.
		return FromFixedValue( (FixedStorageType)Math.Round( (double)value * Scale ) );
	}

	public static FixedFloat FromTimeSpan( TimeSpan time )
	{
		// TimeSpan.TicksPerSecond is 10,000,000, so each raw unit is 1000 ticks and any smaller
		// remainder is truncated; 1.5 seconds gives raw 15000.
		return FromFixedValue( time.Ticks / ( TimeSpan.TicksPerSecond / Scale ) );
	}

	public TimeSpan ToTimeSpan()
	{
		return TimeSpan.FromTicks( RawValue * ( TimeSpan.TicksPerSecond / Scale ) );
	}

	public static FixedFloat Abs( FixedFloat value )
	{
		return value.RawValue < 0 ? -value : value;
	}

	public static FixedFloat Min( FixedFloat a, FixedFloat b )
	{
		return a < b ? a : b;
	}

	public static FixedFloat Max( FixedFloat a, FixedFloat b )
	{
		return a > b ? a : b;
	}

	/// <summary>
	/// The integer square root of the raw value scaled up, so Sqrt(2.25) is exactly 1.5. A
	/// negative value gives zero.
	/// </summary>
	public static FixedFloat Sqrt( FixedFloat value )
	{
		if( value.RawValue <= 0 )
		{
			return Zero;
		}
		// Scaling by Scale first makes the root come out in ten-thousandths: for 2.25, n is
		// 225,000,000 and its root is 15000.
		FixedStorageType n = value.RawValue * Scale;
		FixedStorageType root = (FixedStorageType)Math.Sqrt( (double)n );
		// The double estimate can be one off for large n; these two loops settle root on the exact
		// floor of the square root of n.
		while( root * root > n )
		{
			root--;
		}
		while( ( root + 1 ) * ( root + 1 ) <= n )
		{
			root++;
		}
		return FromFixedValue( root );
	}

	public static FixedFloat Sin( FixedFloat angle )
	{
		// Wrap into [-pi, pi], then fold into [-pi/2, pi/2] where the series converges fast.
		FixedStorageType x = angle.RawValue * FinePerRaw % ( 4 * FineHalfPi );
		// C#'s % keeps the dividend's sign, so x arrives within one full turn either side of zero
		// and may need either correction.
		if( x > 2 * FineHalfPi ) x -= 4 * FineHalfPi;
		if( x < -2 * FineHalfPi ) x += 4 * FineHalfPi;
		// Uses sin(pi - x) = sin(x): angle 2.0 is 200,000,000 fine and becomes 114,159,266.
		if( x > FineHalfPi ) x = 2 * FineHalfPi - x;
		if( x < -FineHalfPi ) x = -2 * FineHalfPi - x;

		// Each term is the previous one times -x²/((2n)(2n+1)), so the sum runs from x through the
		// x^15 term.
		FixedStorageType xSquared = x * x / FineScale;
		FixedStorageType term = x;
		FixedStorageType sum = x;
		for( int n = 1; n <= 7; n++ )
		{
			term = -term * xSquared / FineScale / ( ( 2 * n ) * ( 2 * n + 1 ) );
			sum += term;
		}
		return FromFine( sum );
	}

	public static FixedFloat Cos( FixedFloat angle )
	{
		// The quarter turn is truncated to 15707 raw before being added.
		return Sin( angle + FromFixedValue( FineHalfPi / FinePerRaw ) );
	}

	/// <summary>
	/// The angle of (x, y) from the positive x axis, in [-pi, pi]. Atan2(0, 0) is zero.
	/// </summary>
	public static FixedFloat Atan2( FixedFloat y, FixedFloat x )
	{
		if( x.RawValue == 0 && y.RawValue == 0 )
		{
			return Zero;
		}
		FixedStorageType ax = Math.Abs( x.RawValue );
		FixedStorageType ay = Math.Abs( y.RawValue );
		bool swapped = ay > ax;
		// Dividing the smaller magnitude by the larger keeps the ratio in [0, 1] at fine scale; a
		// swapped ratio is taken from pi/2 afterwards.
		FixedStorageType ratio = swapped ? ax * FineScale / ay : ay * FineScale / ax;
		FixedStorageType offset = 0;
		// Above tan(pi/8), atan(r) = pi/4 + atan((r - 1) / (r + 1)).
		if( ratio > 41421356 )
		{
			// This maps a ratio in (0.414, 1] to (-0.414, 0], where the series converges quickly.
			ratio = ( ratio - FineScale ) * FineScale / ( ratio + FineScale );
			offset = FineQuarterPi;
		}
		FixedStorageType ratioSquared = ratio * ratio / FineScale;
		FixedStorageType power = ratio;
		FixedStorageType atan = 0;
		for( int n = 0; n < 12; n++ )
		{
			// Sums r - r³/3 + r⁵/5 and so on, twelve terms up to r^23.
			atan += ( n % 2 == 0 ? power : -power ) / ( 2 * n + 1 );
			power = power * ratioSquared / FineScale;
		}
		atan += offset;
		// Reflects into the right quadrant: for (x = -1, y = 0) the ratio is 0, and x < 0 turns
		// the result into pi.
		if( swapped ) atan = FineHalfPi - atan;
		if( x.RawValue < 0 ) atan = 2 * FineHalfPi - atan;
		if( y.RawValue < 0 ) atan = -atan;
		return FromFine( atan );
	}

	private static FixedFloat FromFine( FixedStorageType fine )
	{
		// Adds half a raw unit away from zero before the truncating division, so 123,456,789 fine
		// rounds to 12346 raw.
		return FromFixedValue( ( fine + ( fine < 0 ? -FinePerRaw / 2 : FinePerRaw / 2 ) ) / FinePerRaw );
	}

	public static FixedFloat operator +( FixedFloat a, FixedFloat b ) { return FromFixedValue( a.RawValue + b.RawValue ); }
	public static FixedFloat operator -( FixedFloat a, FixedFloat b ) { return FromFixedValue( a.RawValue - b.RawValue ); }
	public static FixedFloat operator -( FixedFloat a ) { return FromFixedValue( -a.RawValue ); }
	/// <summary>
	/// The raw product counts hundred-millionths, and division by Scale brings it back, truncating
	/// toward zero: 15000 * 20000 / 10000 gives 30000, that is 3.0.
	/// </summary>
	public static FixedFloat operator *( FixedFloat a, FixedFloat b ) { return FromFixedValue( a.RawValue * b.RawValue / Scale ); }
	public static FixedFloat operator *( FixedFloat a, float b ) { return a * FromFloat( b ); }
	/// <summary>
	/// A zero divisor throws DivideByZeroException, since this is integer division.
	/// </summary>
	public static FixedFloat operator /( FixedFloat a, FixedFloat b ) { return FromFixedValue( a.RawValue * Scale / b.RawValue ); }
	public static bool operator ==( FixedFloat a, FixedFloat b ) { return a.RawValue == b.RawValue; }
	public static bool operator !=( FixedFloat a, FixedFloat b ) { return a.RawValue != b.RawValue; }
	public static bool operator <( FixedFloat a, FixedFloat b ) { return a.RawValue < b.RawValue; }
	public static bool operator >( FixedFloat a, FixedFloat b ) { return a.RawValue > b.RawValue; }
	public static bool operator <=( FixedFloat a, FixedFloat b ) { return a.RawValue <= b.RawValue; }
	public static bool operator >=( FixedFloat a, FixedFloat b ) { return a.RawValue >= b.RawValue; }

	public static implicit operator float( FixedFloat value )
	{
		return (float)value.RawValue / Scale;
	}

	public override bool Equals( object other )
	{
		return other is FixedFloat && ( (FixedFloat)other ).RawValue == RawValue;
	}

	public override int GetHashCode()
	{
		return RawValue.GetHashCode();
	}

	public override string ToString()
	{
		// Dividing as decimal keeps the stored digits exact, and the invariant culture always
		// writes '.' as the separator.
		return ( (decimal)RawValue / Scale ).ToString( System.Globalization.CultureInfo.InvariantCulture );
	}
}
