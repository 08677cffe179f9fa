using System.Collections.Generic;

/// <summary>
/// The tools' backups: the comment that the next backup is saved with, and a player's backups,
/// newest first, once loaded.
/// </summary>
public class BackupTool : Singleton<BackupTool>
{
	public string Comment = string.Empty;
	public readonly List<BackupEntry> Backups = new List<BackupEntry>();

	private StorageCacheListResult _loading;
	private string _playerId;

	public void LoadBackups( string playerId )
	{
		Backups.Clear();
		_playerId = playerId;
		_loading = ServerAPI_Storage.LoadRange( "PlayerBackups", "ByPlayer", new object[] { playerId }, null, null, 100 );
	}

	public void Update()
	{
		if( _loading != null && _loading.State != ServerAPI_Storage.State.Loading )
		{
			foreach( StorageCache backup in _loading.Results )
			{
				Backups.Add( new BackupEntry { BackedUpPlayer = PlayerCache.GetOrAddPlayer( _playerId ), StorageCacheResult = backup } );
			}
			_loading = null;
		}
	}
}
