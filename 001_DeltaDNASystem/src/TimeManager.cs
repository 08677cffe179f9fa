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
}
