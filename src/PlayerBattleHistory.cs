/*
 * Singleton that gathers the player's battle replays into one list sorted newest first.
 * LoadHistory starts two range queries, for matches as home player and as away player, each capped
 * at MaxNumberOfReplays. AppendHistory starts a single-record load. UpdateLoad must be polled to
 * merge results; it sorts and trims once both queries have merged, and again after each appended
 * entry. FixupMissingBattles then applies rewards and stats for ranked wins newer than the default
 * player's LastRankedMatch.
 */
using PlayerIOClient;
using System;
using System.Collections.Generic;

public class PlayerBattleHistory : Singleton<PlayerBattleHistory>
{
	StorageCacheListResult _homeMatches = null;
	StorageCacheListResult _awayMatches = null;

    /// <summary>
    /// Caps each query and the merged list after sorting.
    /// </summary>
    public static int MaxNumberOfReplays = 10;
	List<BattleReplayData> _replays = new List<BattleReplayData>();

	/// <summary>
	/// Single replay record started by AppendHistory; null when none is pending.
	/// </summary>
	StorageCache _newEntry = null;

    /// <summary>
    /// Queries the "ReplayData" table through its home and away indexes, keyed by player id.
    /// </summary>
    public void LoadHistory( string playerId )
	{
        _replays.Clear();
		_newEntry = null;
        _homeMatches = ServerAPI_Storage.LoadRange("ReplayData", "HomePlayerMatches", new object[] { playerId }, null, null, MaxNumberOfReplays);
        _awayMatches = ServerAPI_Storage.LoadRange("ReplayData", "AwayPlayerMatches", new object[] { playerId }, null, null, MaxNumberOfReplays);
	}

	/// <summary>
	/// Empty keys are ignored, and a new call replaces any pending single load.
	/// </summary>
	public void AppendHistory( string newHistoryItem )
	{
		if( !string.IsNullOrEmpty( newHistoryItem ) )
		{
			_newEntry = ServerAPI_Storage.LoadData("ReplayData", newHistoryItem);
		}
	}

	/// <summary>
	/// Each query result is merged once and its field set to null; checking the other field means
	/// SortResults runs only after the second query merges.
	/// </summary>
	public void UpdateLoad()
	{
		if( _homeMatches != null && _homeMatches.State == ServerAPI_Storage.State.Loaded )
		{
			foreach( StorageCache matchHistory in _homeMatches.Results )
			{
				_replays.Add( new BattleReplayData(matchHistory.DatabaseObject) );
			}

			_homeMatches = null;

            if (_awayMatches == null)
            {
                SortResults();
            }
		}

        if (_awayMatches != null && _awayMatches.State == ServerAPI_Storage.State.Loaded)
        {
            foreach (StorageCache matchHistory in _awayMatches.Results)
            {
                _replays.Add(new BattleReplayData(matchHistory.DatabaseObject));
            }

            _awayMatches = null;

            if (_homeMatches == null)
            {
                SortResults();
            }
        }

		if( _newEntry != null )
		{
			if( _newEntry.State == ServerAPI_Storage.State.Loaded )
			{
				_replays.Add( new BattleReplayData(_newEntry.DatabaseObject) );
				_newEntry = null;
				SortResults();
			}
			else if( _newEntry.State == ServerAPI_Storage.State.Error )
			{
				// After an error _newEntry is kept, so this error is reported again on every poll.
				NetworkErrorHandling.Instance.DisplayConnectionIssue( NetworkErrorHandling.ConnectionIssue.PlayerDataFailedToLoad, string.Concat( "BattleHistroy load ", _newEntry.LastError ) );
			}
		}
	}

    /// <summary>
    /// Relies on the newest-first order from SortResults: the loop stops at the first replay that
    /// did not end after LastRankedMatch. With LastRankedMatch at 12:00 and replays ending at
    /// 14:00, 13:00 and 11:00, only the first two are processed.
    /// </summary>
    public void FixupMissingBattles()
    {
        int replayIndex = 0;
        bool rankingUpdated = false;
        for (; replayIndex < _replays.Count && _replays[replayIndex].MatchEnd > Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.LastRankedMatch; ++replayIndex)
        {
            if (_replays[replayIndex].Ranked)
            {
                BattleReplayPlayerData player;
                BattleReplayPlayerData enemy;
                // The player's side is home unless the home player is AI or has another id.
                if (!_replays[replayIndex].HomePlayer.IsAI 
                    && _replays[replayIndex].HomePlayer.PlayerId == Singleton<PlayerManager>.Instance.DefaultPlayer.Id)
                {
                    player = _replays[replayIndex].HomePlayer;
                    enemy = _replays[replayIndex].AwayPlayer;
                }
                else
                {
                    player = _replays[replayIndex].AwayPlayer;
                    enemy = _replays[replayIndex].HomePlayer;
                }

                if (player.Score > enemy.Score)
                {
                    if (enemy.IsAI)
                    {
                        CrateManager.ForcedCrateReward = enemy.AIId;
                        
                        // The tutorial name is "Battle" followed by the AI id from its ninth
                        // character on.
                        string aiTutorialName = "Battle" + enemy.AIId.Substring(8);
                        Singleton<TutorialManager>.Instance.CompleteTutorial( aiTutorialName );
                    }

                    Singleton<CrateManager>.Instance.RewardBattleCrate();
                    
                    // Supplies are awarded when no crate was rewarded, or when the battle
                    // parameters say to always reward them.
                    if (Singleton<CrateManager>.Instance.RewardedCrate == null 
                        || GameData<GameData_BattleParameters>.Instance.AlwaysRewardSupplies)
                    {
                        AwardSupplies();
                    }
                    
                    if (Singleton<CrateManager>.Instance.PlayerData.ReinforcementsReward.NumberPending > 0)
                    {
                        // rankingUpdated is false only in the first iteration, so LastBattleResult
                        // is set only when the newest replay is a ranked win. CollectedCount adds
                        // the scores of all processed wins.
                        if (!rankingUpdated)
                        {
                            Singleton<CrateManager>.Instance.PlayerData.ReinforcementsReward.LastBattleResult = player.Score;
                        }

                        Singleton<CrateManager>.Instance.PlayerData.ReinforcementsReward.CollectedCount += player.Score;
                    }
                    
                    // update stats
                    if( !enemy.IsAI )
                    {
                        // Win and three-star counts apply only against non-AI opponents; a score
                        // of 3 counts as three stars.
                        ++Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.WinCount;

                        if (player.Score == 3)
                        {
                            ++Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.ThreeStarCount;
                        }
                    }
                }
            }

            rankingUpdated = true;
        }

        // True once any replay was processed; moving LastRankedMatch to the newest end time keeps
        // those replays from being processed again.
        if( rankingUpdated )
        {
            Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.LastRankedMatch = _replays[0].MatchEnd;
        }
    }

    /// <summary>
    /// DailyWins rises on every call, but supplies are paid only while it is at or below the cap.
    /// With a cap of 5, the sixth win makes the count 6 and pays nothing.
    /// </summary>
    void AwardSupplies()
    {
        ++Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.DailyWins;
        
        if (Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.DailyWins <= GameData<GameData_BattleParameters>.Instance.DailyWinCap)
        {
            int arenaLevel = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.Arena;
            ArenaDefinition arenaDef = GameData<GameData_Arena>.Instance.GetArenaByLevel(arenaLevel);
            Singleton<PlayerManager>.Instance.DefaultPlayer.Currency.Supplies += arenaDef.VictorySupplies;
        }
    }

	/// <summary>
	/// True before LoadHistory is first called and once both queries have merged; a pending
	/// appended entry is not considered.
	/// </summary>
	public bool IsLoaded
	{
		get { return _homeMatches == null && _awayMatches == null; }
	}

	/// <summary>
	/// Reports only range-query failures, not failures of the appended entry.
	/// </summary>
	public bool HasError
	{
        get { return (_homeMatches != null && _homeMatches.State == ServerAPI_Storage.State.Error) || (_awayMatches != null && _awayMatches.State == ServerAPI_Storage.State.Error); }
	}

	//int match comparator, newest first
	static int CompareBattleHistory( BattleReplayData x, BattleReplayData y )
	{
		// Later MatchEnd sorts first, and equal times compare as 0.
		if (x == y )
		{
			return 0;
		}
		DateTime xTime = x.MatchEnd;
		DateTime yTime = y.MatchEnd;
		if( xTime > yTime )
		{
			return -1;
		}
		else if( xTime == yTime )
		{
			return 0;
		}
		return 1;
	}

	public int GetNumReplays()
	{
		return _replays.Count;
	}
	
	public BattleReplayData GetReplay(int index)
	{
		return _replays[index];
	}

	/// <summary>
	/// Sorts newest first, trims the list to the cap from the oldest end, then drops entries that
	/// ended before the default player's FirstLogin, and refreshes the GUI.
	/// </summary>
	void SortResults()
	{
		_replays.Sort( CompareBattleHistory );

		while( _replays.Count > MaxNumberOfReplays )
		{
			_replays.RemoveAt( _replays.Count -1 );
		}

        // Filter out battles that took place pre the account being created.
        while (_replays.Count > 0 && _replays[_replays.Count - 1].MatchEnd < Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.FirstLogin)
        {
            _replays.RemoveAt(_replays.Count - 1);
        }

		GUIBattleHistoryManager.Instance.Refresh();
	}
}
