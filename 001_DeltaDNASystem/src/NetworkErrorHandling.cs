using UnityEngine;

/// <summary>
/// Shows the player that the connection to the server has a problem, until it is dismissed.
/// </summary>
public class NetworkErrorHandling : Singleton<NetworkErrorHandling>
{
	public bool IsDisplayingError;

	public void DisplayConnectionIssue( ConnectionIssue issue, string message )
	{
		IsDisplayingError = true;
		Debug.LogError( "Connection issue " + issue + ": " + message );
	}

	public enum ConnectionIssue
	{
		PlayerDataFailedToLoad,
		PlayerDataFailedToSave,
		FailedToSyncTime
	}
}
