/*
 * Throttles leaderboard searches. Refresh and RefreshLocation call the subclass's Search or
 * SearchLocation only when no search has run yet, or when more than LeaderboardRefreshInterval
 * seconds of server time have passed since the last one. They then record the current server time.
 */
#region

using System;

#endregion

public class LeaderboardBase
{
    protected DateTime _refreshTime;

    public LeaderboardBase()
    {
        _refreshTime = new DateTime(0);
    }

    public void Refresh()
    {
        float interval = GameData<GameData_Leaderboard>.Instance.LeaderboardRefreshInterval;
        // Ticks 0 means no search has run yet; Reset's DateTime.MinValue gives the same value.
        // With an interval of 60, a refresh 30 seconds after the last search is skipped and one
        // after 61 seconds runs. Both methods share _refreshTime, so a new location id within the
        // interval is skipped.
        if (_refreshTime.Ticks == 0 || (ServerAPI_Time.Now - _refreshTime).TotalSeconds > interval)
        {
            Search();
            _refreshTime = ServerAPI_Time.Now;
        }
    }

    public void RefreshLocation(string locationId)
    {
        float interval = GameData<GameData_Leaderboard>.Instance.LeaderboardRefreshInterval;
        if (_refreshTime.Ticks == 0 || (ServerAPI_Time.Now - _refreshTime).TotalSeconds > interval)
        {
            SearchLocation(locationId);
            _refreshTime = ServerAPI_Time.Now;
        }
    }

    /// <summary>
    /// No method here calls Clear.
    /// </summary>
    protected virtual void Clear()
    {
    }

    protected virtual void Search()
    {
    }

    protected virtual void SearchLocation(string locationId)
    {
    }
}
