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
	/// Sets the game's clock to this machine's clock until the server's time is synced again.
	/// </summary>
	public void Reset()
	{
		ServerAPI_Time.SetServerTime( DateTime.UtcNow );
	}
}
