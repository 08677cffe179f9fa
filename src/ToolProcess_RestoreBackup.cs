/*
 * Restores a player from a backup. It loads the player's live "PlayerDecks" and "PlayerRating"
 * records, stores the backup's "playerDeck" and "playerRating" objects into them, and commits both
 * in one request. Update waits for both loads, then for the commit, and on success reloads the
 * player shown in the tools view.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_RestoreBackup : ToolProcess_Base
{
	private string _playerId;
	private StorageCache _playerDeck;
	private StorageCache _playerRating;
	private BackupEntry _backupEntry;

	private StorageCommitRequest _restoreCommitRequest;

	public ToolProcess_RestoreBackup( BackupEntry backupEntry )
	{
		// The id comes from the backup itself, so the backup overwrites the same player it was
		// taken from.
		_playerId = backupEntry.BackedUpPlayer.Id;
		_backupEntry = backupEntry;
	}

	public override void Execute()
	{
		_playerDeck = ServerAPI_Storage.LoadData( "PlayerDecks", _playerId );
		_playerRating = ServerAPI_Storage.LoadData( "PlayerRating", _playerId );
	}

	public override void Update()
	{
		if( _restoreCommitRequest != null )
		{
			if( _restoreCommitRequest.State == ServerAPI_Storage.State.Error )
			{
				_state = ToolProcessState.Error;
			}
			else if( _restoreCommitRequest.State == ServerAPI_Storage.State.Loaded )
			{
				_state = ToolProcessState.Completed;

				// Reload the player currently shown in the Tools menu.
				if( GUIPlayerInfoManager.Instance.ViewedPlayer.PlayerObject != null )
				{
					GUIPlayerInfoManager.Instance.ViewedPlayer.PlayerObject.Load();
				}
			}
		}
		// Either load failing ends the process. The commit is created only once, because this
		// check fails after that.
		if( _restoreCommitRequest == null )
		{
			if( _playerDeck.State == ServerAPI_Storage.State.Error || _playerRating.State == ServerAPI_Storage.State.Error )
			{
				_state = ToolProcessState.Error;
			}
			else if( _playerDeck.State == ServerAPI_Storage.State.Loaded && _playerRating.State == ServerAPI_Storage.State.Loaded )
			{
				DatabaseObject playerDeckBackup = _backupEntry.StorageCacheResult.DatabaseObject.GetObject("playerDeck");
				DatabaseObject playerRatingBackup = _backupEntry.StorageCacheResult.DatabaseObject.GetObject("playerRating");

				_playerDeck.DatabaseObject.Store(playerDeckBackup);
				_playerRating.DatabaseObject.Store(playerRatingBackup);
				_restoreCommitRequest = ServerAPI_Storage.CommitChanges( new StorageCache[] { _playerDeck, _playerRating } );
			}
		}
	}

	public override string GetUIDescription()
	{
		return "Restore Player";
	}
}
