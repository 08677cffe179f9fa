/*
 * Finds players either by alias, through a BigDB range query on the "AccountFromAlias" index of
 * "PlayerAccountMappings", or by one "PlayerDecks" key, and then loads each matching Player
 * through PlayerCache. A PlayerSearchRequest queues player ids in its BigDB callbacks, and its
 * Update, polled by PlayerSearchTool.Update, starts those ids in batches and moves loaded players
 * into its results. PlayerSearchTool holds at most one request and filters the results with
 * PlayerSearchParams when the request completes. It keeps the unfiltered set so that
 * ReapplyFilters can run again without a new query.
 */
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;

public class PlayerSearchRequest
{
    private const int c_batchSize = 10;

    private bool _error;
    private bool _completed;

    private List<Player> _playersLoading = new List<Player>();
    private List<Player> _playersFinished = new List<Player>();
    private List<string> _playerIds = new List<string>();

    public PlayerSearchRequest(string alias, int accountType)
    {
        // The range runs from the lower-cased alias to the upper-cased alias with "ZZZZZZ"
        // appended, filtered by account type and capped at 200 mappings; for example, "bob"
        // queries from "bob" to "BOBZZZZZZ".
        string lowerCaseAlias = alias.ToLowerInvariant();
        string upperCaseAlias = alias.ToUpperInvariant() + "ZZZZZZ";
        ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.LoadRange(
            "PlayerAccountMappings", "AccountFromAlias",
            new object[] {  accountType },
            lowerCaseAlias, upperCaseAlias,
            200,
            PlayerAccountsLoaded,
            PlayerError);
    }

    public PlayerSearchRequest(string playerId)
    {
        ServerAPI_Connection.DefaultConnection.PlayerIOClient.BigDB.Load("PlayerDecks", playerId,
            SinglePlayerLoaded, PlayerError);
    }

    public void Update()
    {
        // Loading players are drained first, and new ids are started only once the loading list is
        // empty, so only one batch is in flight at a time.
        if (_playersLoading.Count > 0)
        {
            // Iterating backwards keeps RemoveAt from skipping the element after a removed one.
            for (int i = _playersLoading.Count - 1; i >= 0; i--)
            {
                _playersLoading[i].UpdateState();
                if (_playersLoading[i].State == Player.DataState.Loaded)
                {
                    _playersFinished.Add(_playersLoading[i]);
                    _playersLoading.RemoveAt(i);
                }
                else if (_playersLoading[i].State == Player.DataState.Error)
                {
                    // A player that fails to load is dropped without a result, and Error is not
                    // set.
                    _playersLoading.RemoveAt(i);
                }
            }
            // Completion is decided here only after a batch has drained; searches that find
            // nothing are completed by the callbacks instead.
            _completed = _playersLoading.Count == 0 && _playerIds.Count == 0;
        }
        else if (_playerIds.Count > 0)
        {
            for (int i = 0; i < c_batchSize && i < _playerIds.Count; i++)
            {
                // The loop always takes index 0 and removes it below, so ids start in the order
                // they were queued; it stops at c_batchSize or when i reaches the shrinking list
                // count.
                Player player = PlayerCache.GetOrAddPlayer(_playerIds[0]);
                if (player.StaleCache)
                {
                    player.Load();
                }
                _playersLoading.Add(player);
                _playerIds.RemoveAt(0);
            }
        }
    }

    public Player[] GetResults()
    {
        return _playersFinished.ToArray();
    }

    public bool Error { get { return _error; } }
    public bool Completed { get { return _completed; } }

    private void SinglePlayerLoaded(DatabaseObject result)
    {
        if (result != null && result.ExistsInDatabase)
        {
            _playerIds.Add(result.Key);
        }
        else 
        {
            _completed = true;
        }
    }

    private void PlayerAccountsLoaded(DatabaseObject[] playerAccounts)
    {
        if (playerAccounts.Length == 0)
        {
            _completed = true;
        }
        for (int i = 0; i < playerAccounts.Length; i++)
        {
            string playerId = playerAccounts[i].GetString("PlayerId");
            if (!string.IsNullOrEmpty(playerId))
            {
                _playerIds.Add(playerId);
            }
        }
        // Mappings that all lack a PlayerId leave nothing to drain either.
        if (_playerIds.Count == 0)
        {
            _completed = true;
        }
    }

    /// <summary>
    /// Shows a networking alert with the server message and sets Error. Completed stays false, so
    /// PlayerSearchTool drops the request and keeps its earlier results.
    /// </summary>
    private void PlayerError(PlayerIOError error)
    {
        Singleton<Alert>.Instance.Show(Alert.AlertShownReason.NetworkingIssue, "Error", error.Message, "OK", string.Empty);
        _error = true;
    }
}

public class PlayerSearchTool : Singleton<PlayerSearchTool>
{
    private PlayerSearchRequest _searchRequest;
    private PlayerSearchParams _searchParameters = new PlayerSearchParams();
    private PlayerOnlineIndicator _onlineIndicator = new PlayerOnlineIndicator();

    private Player[] _allResults = new Player[0];
    private Player[] _filteredResults = new Player[0];

    public PlayerSearchTool()
    {
    }

    public int GetNumResults()
    {
        return _filteredResults.Length;
    }

    public Player GetResult(int index)
    {
        return _filteredResults[index];
    }

    /// <summary>
    /// An empty alias starts nothing. A non-empty alias replaces any request already running, and
    /// that request's results are never read.
    /// </summary>
    public void BeginSearch()
    {
        if (!string.IsNullOrEmpty(_searchParameters.Alias))
        {
            _searchRequest = new PlayerSearchRequest(_searchParameters.Alias, _searchParameters.AccoutType);
        }
    }

    public void BeginSearch(string playerId)
    {
        if (!string.IsNullOrEmpty(playerId))
        {
            _searchRequest = new PlayerSearchRequest(playerId);
        }
    }

    public bool SearchInProgress { get { return _searchRequest != null; } }

    public PlayerSearchParams SearchParameters { get { return _searchParameters; } }

    public PlayerOnlineIndicator OnlineIndicator { get { return _onlineIndicator; } }

    public void Update()
    {
        if (_searchRequest != null)
        {
            _searchRequest.Update();
            // Completed is checked before Error, so a request that completed still publishes its
            // results even if it also errored.
            if (_searchRequest.Completed)
            {
                _allResults = _searchRequest.GetResults();
                _filteredResults = PlayerSearchFilters.ApplyFilters(_allResults, _searchParameters);
                _searchRequest = null;
            }
            else if (_searchRequest.Error)
            {
                _searchRequest = null;
            }
        }

        _onlineIndicator.Update();
    }

    public void ReapplyFilters()
    {
        _filteredResults = PlayerSearchFilters.ApplyFilters(_allResults, _searchParameters);
    }
}
