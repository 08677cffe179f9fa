using PlayerIOClient;
using UnityEngine;

/// <summary>
/// Stores the changes of loaded records in BigDB. Its state is Loaded once they are stored.
/// </summary>
public class StorageCommitRequest
{
	ServerAPI_Storage.State _state = ServerAPI_Storage.State.Loading;

	public StorageCommitRequest(DatabaseObject[] records)
	{
		ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.SaveChanges(records, Saved, Failed);
	}

	void Saved()
	{
		_state = ServerAPI_Storage.State.Loaded;
	}

	void Failed(PlayerIOError error)
	{
		Debug.LogError("Commit failed: " + error.Message);
		_state = ServerAPI_Storage.State.Error;
	}

	public ServerAPI_Storage.State State
	{
		get { return _state; }
	}
}
