using UnityEngine;

/// <summary>
/// The device's local notifications, such as a crate being ready. Notifications are the
/// platform's, which this build doesn't have, so a refresh only logs that it ran.
/// </summary>
public class NotificationSystem : Singleton<NotificationSystem>
{
	public void RefreshLocalNotifications()
	{
		Debug.Log( "Local notifications refreshed" );
	}
}
