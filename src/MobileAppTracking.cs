using UnityEngine;

/// <summary>
/// Tells the mobile attribution service of milestones. That service is not part of this build,
/// so a milestone is only logged.
/// </summary>
public static class MobileAppTracking
{
	public static void ArenaChanged( int arena )
	{
		Debug.Log( "Tracking: arena " + arena + " reached" );
	}
}
