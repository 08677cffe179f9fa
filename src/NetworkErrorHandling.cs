using UnityEngine;

/// <summary>
/// Shows the player that the connection to the server has a problem, and reports it.
/// </summary>
public class NetworkErrorHandling : Singleton<NetworkErrorHandling>
{
	public bool IsDisplayingError;

	public void DisplayConnectionIssue( ConnectionIssue issue, string message )
	{
		IsDisplayingError = true;
		Debug.LogError( "Connection issue " + issue + ": " + message );
		DeltaDNASystem.PlayerErrorEvent.Send( issue, message );
	}

	public enum ConnectionIssue
	{
		PlayerDataFailedToLoad,
		PlayerDataFailedToSave,
		FailedToSyncTime
	}
}
