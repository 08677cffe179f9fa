using PlayerIOClient;

/// <summary>
/// A record loaded from BigDB by table and key. A record that isn't stored yet loads as an empty
/// one, which the first commit stores.
/// </summary>
public class StorageCache
{
	static readonly System.TimeSpan CacheTime = System.TimeSpan.FromMinutes( 5 );

	ServerAPI_Storage.State _state = ServerAPI_Storage.State.Loading;
	System.DateTime _loadedAt;
	DatabaseObject _databaseObject;
	string _lastError;

	public StorageCache(string table, string key)
	{
		ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.LoadOrCreate(table, key, Loaded, Failed);
	}

	public StorageCache(string table, string key, DatabaseObject data)
	{
		ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.CreateObject(table, key, data, Loaded, Failed);
	}

	/// <summary>
	/// A record that a range load has already brought.
	/// </summary>
	public StorageCache(DatabaseObject loaded)
	{
		Loaded(loaded);
	}

	void Loaded(DatabaseObject databaseObject)
	{
		_databaseObject = databaseObject;
		_state = ServerAPI_Storage.State.Loaded;
		_loadedAt = System.DateTime.UtcNow;
	}

	void Failed(PlayerIOError error)
	{
		_lastError = error.Message;
		_state = ServerAPI_Storage.State.Error;
	}

	/// <summary>
	/// Empties the record, which stays this table's and key's.
	/// </summary>
	public void Clear()
	{
		if( _databaseObject != null )
		{
			_databaseObject.Clear();
		}
	}

	/// <summary>
	/// True once the record was loaded more than five minutes ago.
	/// </summary>
	public bool HasCacheTimeExpired
	{
		get { return System.DateTime.UtcNow - _loadedAt > CacheTime; }
	}

	public ServerAPI_Storage.State State
	{
		get { return _state; }
	}

	public DatabaseObject DatabaseObject
	{
		get { return _databaseObject; }
	}

	public string LastError
	{
		get { return _lastError; }
	}
}
