/*
 * Fetches a ranked list of clan ids from the server, then loads the full clan records in batches.
 * The base Refresh or RefreshLocation calls Search or SearchLocation, which clears earlier results
 * and starts the id request; OnUpdate has to run every frame to move it along. When the request
 * finishes, its ids are queued and LoadMoreClans starts one batch of loads. Later frames wait
 * until that whole batch has settled, append the completed clans in queue order, and then start
 * the next batch.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

public class ClanLeaderboard : LeaderboardBase
{
    /// <summary>
    /// Ids from the leaderboard that have no load request yet. LoadMoreClans takes them from the
    /// front, so rank order is kept.
    /// </summary>
    private readonly List<string> _clanIdsToLoad = new List<string>();
    private readonly List<Clan> _clanResults = new List<Clan>();
    /// <summary>
    /// The current batch of load requests. It is emptied only when none of them is NotStarted or
    /// InProgress.
    /// </summary>
    private readonly List<ClanServerRequest_Load> _clansLoading = new List<ClanServerRequest_Load>();
    private ServerRequest_ClanLeaderboard _clanLeaderboardRequest;


    protected override void Search()
    {
        _clanIdsToLoad.Clear();
        _clanResults.Clear();
        _clanLeaderboardRequest = new ServerRequest_ClanLeaderboard(GameData<GameData_Leaderboard>.Instance.ClanLeaderboardSize);
    }

    protected override void SearchLocation(string locationId)
    {
        _clanIdsToLoad.Clear();
        _clanResults.Clear();
        _clanLeaderboardRequest = new ServerRequest_ClanLeaderboard(GameData<GameData_Leaderboard>.Instance.ClanLeaderboardSize, locationId);
    }


    public int GetNumResults()
    {
        return _clanResults.Count;
    }

    public Clan GetResult(int index)
    {
        // Index must be below GetNumResults; the list does its own range check.
        return _clanResults[index];
    }

    public void Reset()
    {
        // DateTime.MinValue has Ticks 0, so the next Refresh or RefreshLocation searches at once,
        // whatever the interval.
        _refreshTime = DateTime.MinValue;
        _clanLeaderboardRequest = null;
        _clansLoading.Clear();
        _clanResults.Clear();
    }

    public bool SearchInProgress
    {
        // True only while the id request is outstanding. Clan loads that follow it do not count.
        get { return _clanLeaderboardRequest != null; }
    }

    public void OnUpdate()
    {
        if (_clanLeaderboardRequest != null)
        {
            // When Update returns true, the ids are copied, the first batch is started and the
            // request is dropped.
            if (_clanLeaderboardRequest.Update())
            {
                // Add to the results from the leaderboard
                for (int i = 0; i < _clanLeaderboardRequest.NumResults; ++i)
                {
                    _clanIdsToLoad.Add(_clanLeaderboardRequest.GetResult(i));
                }

                LoadMoreClans();

                // With the request gone, later OnUpdate calls take the branch that polls the clan
                // loads.
                _clanLeaderboardRequest = null;
            }
        }

        else if (_clansLoading.Count > 0)
        {
            bool stillWorking = false;

            // Every loader is updated each frame. A single one that is still pending holds back
            // the whole batch.
            for (int i = 0; i < _clansLoading.Count; ++i)
            {
                _clansLoading[i].Update();

                if (_clansLoading[i].State == ClanServerRequest_Base.LoadState.InProgress || _clansLoading[i].State == ClanServerRequest_Base.LoadState.NotStarted)
                    stillWorking = true;
            }

            if (!stillWorking)
            {
                for (int i = 0; i < _clansLoading.Count; ++i)
                {
                    Clan result = _clansLoading[i].Result;
                    // Only Complete loads reach the results; loads that ended in any other state
                    // are dropped without notice.
                    if (_clansLoading[i].State == ClanServerRequest_Base.LoadState.Complete)
                    {
                        _clanResults.Add(result);
                        _clansLoading[i].Result.Information.Refresh();
                    }
                }

                // Clearing here lets the check below start the next batch on the same frame.
                _clansLoading.Clear();
            }

            // Attempt to load more clans
            if (_clansLoading.Count == 0)
            {
                LoadMoreClans();
            }
        }
    }

    private void LoadMoreClans()
    {
        int startIdx = 0;
        // The player batch size also sets the clan batch size. With a size of 10 and 25 ids, the
        // batches hold 10, 10 and 5 clans.
        int batchSize = GameData<GameData_Leaderboard>.Instance.PlayerBatchSize;

        while (_clanIdsToLoad.Count > 0)
        {
            // Load this clan
            string clanId = _clanIdsToLoad[0];
            _clanIdsToLoad.RemoveAt(0);

            ClanServerRequest_Load loader = new ClanServerRequest_Load(clanId);

            _clansLoading.Add(loader);

            startIdx++;

            // startIdx counts the requests made in this call; the loop stops at the batch size or
            // when the queue is empty.
            if (startIdx >= batchSize)
            {
                break;
            }
        }
    }
}
