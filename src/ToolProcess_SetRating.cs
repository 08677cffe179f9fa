/*
 * Sets a player's rating by writing "Rating" straight into the "PlayerRating" storage record,
 * without loading the Player object. Execute starts the load, Update writes and commits once the
 * record is Loaded, and the commit's result decides Completed or Error.
 */
using UnityEngine;
using PlayerIOClient;

public class ToolProcess_SetRating : ToolProcess_Base
{
    private string _playerId;
    private int _rating;
    private StorageCache _playerRatingCache;
    private StorageCommitRequest _commitRequest;

    public ToolProcess_SetRating(string playerId, int rating)
    {
        _playerId = playerId;
        _rating = rating;
    }

    public override void Update()
    {
        // While a commit is pending, the record is not written again.
        if (_commitRequest != null)
        {
            if (_commitRequest.State == ServerAPI_Storage.State.Loaded)
            {
                _state = ToolProcessState.Completed;
                _commitRequest = null;
            }
            else if(_commitRequest.State == ServerAPI_Storage.State.Error )
            {
                _state = ToolProcessState.Error;
                _commitRequest = null;
            }
        }
        else if (_playerRatingCache.State == ServerAPI_Storage.State.Loaded)
        {
            _playerRatingCache.DatabaseObject.Set("Rating", _rating);
            _commitRequest = ServerAPI_Storage.CommitChanges(_playerRatingCache);
        }
        else if (_playerRatingCache.State == ServerAPI_Storage.State.Error)
        {
            // A failed load ends the process without any commit.
            _state = ToolProcessState.Error;
        }
    }

    public override void Execute()
    {
        _playerRatingCache = ServerAPI_Storage.LoadData("PlayerRating", _playerId);
        _commitRequest = null;
    }

    public override string GetUIDescription()
    {
        return "Set Rating";
    }
}
