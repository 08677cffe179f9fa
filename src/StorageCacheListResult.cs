using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The records of a range load, each as a loaded cache, once the load has come.
/// </summary>
public class StorageCacheListResult
{
	private ServerAPI_Storage.State _state = ServerAPI_Storage.State.Loading;
	private readonly List<StorageCache> _results = new List<StorageCache>();

	public StorageCacheListResult( string table, string index, object[] path, object start, object stop, int limit )
	{
		ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.LoadRange( table, index, path, start, stop, limit, Loaded, error => _state = ServerAPI_Storage.State.Error );
	}

	private void Loaded( DatabaseObject[] records )
	{
		foreach( DatabaseObject record in records )
		{
			_results.Add( new StorageCache( record ) );
		}
		_state = ServerAPI_Storage.State.Loaded;
	}

	public ServerAPI_Storage.State State
	{
		get { return _state; }
	}

	public List<StorageCache> Results
	{
		get { return _results; }
	}
}
