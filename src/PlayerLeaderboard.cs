/*
 * Fetches the ranked players, then loads their data in batches and exposes only the unbroken run
 * of ready players from the top. Search starts the list request, and OnUpdate polls it each frame.
 * When it finishes, the Player entries are copied and the first batch is told to load. On later
 * frames, requested players that are not yet Loaded get UpdateState; once none are waiting, the
 * next batch starts. One slow player hides every player ranked below it.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

public class PlayerLeaderboard : LeaderboardBase
{
    private ServerRequest_Leadboard _playerLeaderboardRequest;
    /// <summary>
    /// Length of the unbroken run of Ready players from index 0; GetNumResults returns it.
    /// </summary>
    private int _playersLoadedCount;
    private List<Player> _playerResults = new List<Player>();
    /// <summary>
    /// Number of leading entries for which loading has been requested; it is kept at or below
    /// _playerResults.Count.
    /// </summary>
    private int _playersLoaded;

    protected override void Search()
    {
        _playerResults.Clear();
        _playersLoaded = 0;
        _playersLoadedCount = 0;
        _playerLeaderboardRequest = new ServerRequest_Leadboard(GameData<GameData_Leaderboard>.Instance.PlayerLeaderboardSize);
    }

    protected override void SearchLocation(string locationId)
    {
        _playerResults.Clear();
        _playersLoaded = 0;
        _playersLoadedCount = 0;
        _playerLeaderboardRequest = new ServerRequest_Leadboard(GameData<GameData_Leaderboard>.Instance.PlayerLeaderboardSize, locationId);
    }

    public int GetNumResults()
    {
        // If the Ready flags are true, true, false, true, this returns 2.
        return _playersLoadedCount;
    }

    public Player GetResult(int index)
    {
        // Indices at or above GetNumResults may still point to players that are not loaded.
        return _playerResults[index];
    }

    public void Reset()
    {
        // Ticks 0 makes the next refresh search at once.
        _refreshTime = DateTime.MinValue;
        _playersLoaded = 0;
        _playersLoadedCount = 0;
        _playerLeaderboardRequest = null;
        _playerResults.Clear();
    }

    public bool SearchInProgress
    {
        get
        {
            // Only the first PlayerBatchSize results are checked, so later batches that are still
            // loading do not count as a search in progress.
            if (_playersLoaded > 0)
            {
                for (int idx = 0; idx < GameData<GameData_Leaderboard>.Instance.PlayerBatchSize; ++idx)
                {
                    if (idx >= _playerResults.Count)
                    {
                        break;
                    }
                    if (_playerResults[idx].State != Player.DataState.Loaded)
                        return true;
                }
            }
            return _playerLeaderboardRequest != null;
        }
    }

    public void OnUpdate()
    {
        if (_playerLeaderboardRequest != null)
        {
            if (_playerLeaderboardRequest.Update())
            {
                // Add to the results from the leaderboard
                for (int i = 0; i < _playerLeaderboardRequest.NumResults; ++i)
                {
                    _playerResults.Add(_playerLeaderboardRequest.GetResult(i));
                }
                // Counters go back to zero so the first batch starts at index 0.
                _playersLoaded = 0;
                _playersLoadedCount = 0;
                LoadMorePlayers();

                _playerLeaderboardRequest = null;
            }
        }
        else if (_playerResults.Count > 0)
        {
            // Wait for any player loading that has been requested
            bool foundLoading = false;
            // Only players whose load was requested are polled. Any one that is not yet Loaded
            // holds back the next batch.
            for (int idx = 0; idx < _playersLoaded; ++idx)
            {
                if ( _playerResults[idx].State != Player.DataState.Loaded)
                {
                    _playerResults[idx].UpdateState();
                    foundLoading = true;
                }
            }

            _playersLoadedCount = 0;
            // The ready run is recounted from the top every frame, so a player that stops being
            // Ready shortens it again.
            for (int idx = 0; idx < _playerResults.Count;++idx )
            {
                if (!_playerResults[idx].Ready)
                    break;
                _playersLoadedCount = idx + 1;
            }

            // Attempt to load more players
            if (!foundLoading)
            {
                // Once every entry has been requested, this call makes no new requests, but it
                // still runs each frame.
                LoadMorePlayers();
            }
        }
    }

    private void LoadMorePlayers()
    {
        int start = _playersLoaded;
        // With 25 results and a batch size of 10, successive calls cover 0 to 10, 10 to 20, and 20
        // to 25 after clamping.
        _playersLoaded += GameData<GameData_Leaderboard>.Instance.PlayerBatchSize;
        if (_playersLoaded >= _playerResults.Count)
        {
            _playersLoaded = _playerResults.Count;
        }

        for (int playerIdx = start; playerIdx < _playersLoaded; ++playerIdx)
        {
            // Players that are already initialised and not stale are not loaded again.
            if (_playerResults[playerIdx].State == Player.DataState.Uninitialised || _playerResults[playerIdx].StaleCache)
                _playerResults[playerIdx].Load();
        }
    }
}
