using System;

/// <summary>
/// The game's clock: the server's time.
/// </summary>
public class TimeManager : Singleton<TimeManager>
{
	public static DateTime Now
	{
		get { return ServerAPI_Time.Now; }
	}

	/// <summary>
	/// Forgets the server's time until it is synced again.
	/// </summary>
	public void Reset()
	{
		ServerAPI_Time.SetServerTime( DateTime.UtcNow );
	}
}
