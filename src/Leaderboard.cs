/*
 * Singleton that owns four leaderboards, global and local for both players and clans, and passes
 * Reset and OnUpdate on to all of them. Init must run first, because the boards are created there
 * and every other member uses them. Callers reach a board through its property and call Refresh or
 * RefreshLocation on it; nothing here ties the local boards to a location.
 */
#region

using UnityEngine;

#endregion

public class Leaderboard : Singleton<Leaderboard>
{
    private PlayerLeaderboard _globalPlayerLeaderboard;
    private PlayerLeaderboard _localPlayerLeaderboard;
    private ClanLeaderboard _globalClanLeaderboard;
    private ClanLeaderboard _localClanLeaderboard;

    public override void Init()
    {
        base.Init();
        _globalPlayerLeaderboard = new PlayerLeaderboard();
        _localPlayerLeaderboard = new PlayerLeaderboard();
        _globalClanLeaderboard = new ClanLeaderboard();
        _localClanLeaderboard = new ClanLeaderboard();
    }

    public void Reset()
    {
        _globalPlayerLeaderboard.Reset();
        _localPlayerLeaderboard.Reset();
        _globalClanLeaderboard.Reset();
        _localClanLeaderboard.Reset();
    }

    /// <summary>
    /// A board's requests advance only while its OnUpdate runs, so this call has to be made every
    /// frame.
    /// </summary>
    public void OnUpdate()
    {
        _globalPlayerLeaderboard.OnUpdate();
        _localPlayerLeaderboard.OnUpdate();
        _globalClanLeaderboard.OnUpdate();
        _localClanLeaderboard.OnUpdate();
    }

    public PlayerLeaderboard GlobalPlayerLeaderboard
    {
        get { return _globalPlayerLeaderboard; }
    }

    public PlayerLeaderboard LocalPlayerLeaderboard
    {
        get { return _localPlayerLeaderboard; }
    }


    public ClanLeaderboard GlobalClanLeaderboard
    {
        get { return _globalClanLeaderboard; }
    }

    public ClanLeaderboard LocalClanLeaderboard
    {
        get { return _localClanLeaderboard; }
    }
}
