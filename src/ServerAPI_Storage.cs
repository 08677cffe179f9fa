/*
 * Each method builds a request object whose State callers poll: Loading until the server answers,
 * then Loaded or Error. Deletion is the exception, going straight to BigDB with no object to poll,
 * so its failure reaches only the log.
 */
using PlayerIOClient;
using UnityEngine;

/// <summary>
/// Loads, commits, creates and deletes BigDB records through the default connection.
/// </summary>
public static class ServerAPI_Storage
{
	/// <summary>
	/// Callers such as the leaderboard requests take any value but Loading as finished.
	/// </summary>
	public enum State
	{
		Loading,
		Loaded,
		Error
	}

	public static StorageCache LoadData(string table, string key)
	{
		return new StorageCache(table, key);
	}

	public static StorageCacheListResult LoadRange(string table, string index, object[] path, object start, object stop, int limit)
	{
		return new StorageCacheListResult(table, index, path, start, stop, limit);
	}

	public static StorageCommitRequest CommitChanges(StorageCache cache)
	{
		return new StorageCommitRequest(new DatabaseObject[] { cache.DatabaseObject });
	}

	public static StorageCommitRequest CommitChanges(StorageCache[] caches)
	{
		// All the caches' records go into one commit request, in the order given.
		return new StorageCommitRequest(System.Array.ConvertAll(caches, cache => cache.DatabaseObject));
	}

	/// <summary>
	/// A null key gives the record a new unique key.
	/// </summary>
	public static StorageCache CreateData(string table, string key, DatabaseObject data)
	{
		return new StorageCache(table, key, data);
	}

	public static void DeleteData(string table, string key)
	{
		ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.DeleteKeys(table, new string[] { key },
			() => {}, error => Debug.LogError("Delete of " + table + " " + key + " failed: " + error.Message));
	}
}
