using System;
using System.Diagnostics;

/// <summary>
/// The server's time, from this machine's clock and the offset found when the time was last
/// synced. A jump of the machine's clock against the time that has really passed is caught.
/// </summary>
public static class ServerAPI_Time
{
	private static readonly TimeSpan _allowedJump = TimeSpan.FromSeconds( 10 );
	private static TimeSpan _offset = TimeSpan.Zero;
	private static Stopwatch _elapsed = Stopwatch.StartNew();
	private static DateTime _clockAtStart = DateTime.UtcNow;

	public static DateTime Now
	{
		get { return DateTime.UtcNow + _offset; }
	}

	/// <summary>
	/// Takes the server's time as now.
	/// </summary>
	public static void SetServerTime( DateTime serverTime )
	{
		_offset = serverTime - DateTime.UtcNow;
	}

	/// <summary>
	/// True once each time the machine's clock has moved more than ten seconds away from the time
	/// that has passed.
	/// </summary>
	public static bool CheckTimeJump()
	{
		TimeSpan drift = ( DateTime.UtcNow - _clockAtStart ) - _elapsed.Elapsed;
		if( drift.Duration() > _allowedJump )
		{
			_clockAtStart = DateTime.UtcNow;
			_elapsed = Stopwatch.StartNew();
			return true;
		}
		return false;
	}
}
