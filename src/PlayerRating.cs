/*
 * Holds the player's rating, arena, location and pending arena promotion. Rating and location live
 * in a separate "PlayerRating" storage record. Load() starts that request, UpdateState polls until
 * it is Loaded or Error, and LoadRating reads the values. Arena and the promotion flag are kept
 * with the main player data through Save and Load(DatabaseObject). Setting RatingValue recomputes
 * the arena from game data, raises the pending flag on promotion and raises the highest rating.
 * SaveUpdatedRatingValue commits the rating and, for the default player, sets the battle arena.
 */
using System;

public class PlayerRating
{
    /// <summary>
    /// Used until Load(DatabaseObject) reads a stored arena.
    /// </summary>
    int _arena = 1;         // player's arena (defaults to 1)
    int _rating;
    bool _pendingArenaPromotion;
    readonly Player _player;
    string _locationId;
    StorageCache _ratingCache;
    
    Player.DataState _ratingState = Player.DataState.Uninitialised;

    public PlayerRating(Player player)
    {
        _player = player;
    }

    public void Load()
    {
        _ratingCache = ServerAPI_Storage.LoadData("PlayerRating", _player.Id);
        _ratingState = Player.DataState.Loading;
    }

    public void UpdateState()
    {
        if (_ratingState == Player.DataState.Loading)
        {
            // Any other cache state keeps the state at Loading for the next poll.
            switch (_ratingCache.State)
            {
                case ServerAPI_Storage.State.Loaded:
                    LoadRating(_ratingCache.DatabaseObject);
                    _ratingState = Player.DataState.Loaded;
                    break;
                case ServerAPI_Storage.State.Error:
                    _ratingState = Player.DataState.Error;
                    break;
            }
        }
    }

    public void SaveUpdatedRatingValue()
    {
        // Depends on Load() having created _ratingCache.
        _ratingCache.DatabaseObject.Set("Rating", _rating);
        ServerAPI_Storage.CommitChanges(_ratingCache);

        // Has to happen after rating is set.
        if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player)
        {
            // Only the default player changes the battle environment.
            Singleton<BattleEnvironmentManager>.Instance.SetArena(Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerRating.Arena, true);
        }
    }

    //-------------------------------------------------------------------

    public Player.DataState State
    {
        get { return _ratingState; }
    }

    //-------------------------------------------------------------------

    public int Arena
    {
        get { return _arena; }
    }
 
    public int RatingValue
    {
        get { return _rating; }
        set
        {
            _rating = value;
            UpdateArena();
            // The highest rating only ever rises.
            if (_rating > _player.PlayerStats.HighestRating)
            {
                _player.PlayerStats.HighestRating = _rating;
            }
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    //-------------------------------------------------------------------

    public void AddRatingWithTicker(int rating)
    {
        Singleton<ValueTickerManager>.Instance.CreateTicker(RewardAnimationManager.RewardType.Medals, _rating, _rating + rating);
        // The ticker uses the old value; for example, 400 plus 30 animates from 400 to 430. The
        // add goes through the property, so the arena is recomputed.
        RatingValue += rating;
    }
    
    public void LoadRating(PlayerIOClient.DatabaseObject data)
    {
        // A null record gives rating 0 and an empty location.
        _rating = data == null ? 0 : data.GetInt("Rating", 0);

        _locationId = data == null ? String.Empty : data.GetString("Location", String.Empty);
        if (String.IsNullOrEmpty(_locationId))
        {
            // An empty location starts an asynchronous lookup, and the callback stores the result.
            GameData<GameData_Location>.Instance.GetDefaultPlayerLocation(DefaultPlayerLocationFinished);
        }
    }

    void DefaultPlayerLocationFinished(PlayerLocation location)
    {
        // A null result leaves the location empty, and nothing is written.
        if (location != null)
        {
            _locationId = location.Id;
            // The local leaderboard sorts the rating records on their Location and Rating. In
            // tools mode the operator's own profile is not saved.
            if (_ratingCache != null && _player == Singleton<PlayerManager>.Instance.DefaultPlayer && !Game.Instance.ToolsMode)
            {
                _ratingCache.DatabaseObject.Set("Location", _locationId);
                _ratingCache.DatabaseObject.Set("Rating", _rating);
                ServerAPI_Storage.CommitChanges(_ratingCache);
            }
        }
    }

    public void Load(PlayerIOClient.DatabaseObject data)
    {
        _arena = data.GetInt("Arena", 1);
        _pendingArenaPromotion = data.GetBool("PendingArenaPromotion", false);

        // The arena is recomputed only once the rating record is in, since _rating otherwise still
        // holds its default. LoadRating does not recompute it.
        if (_ratingState == Player.DataState.Loaded)
        {
            UpdateArena();
        }
    }

    public void Save(PlayerIOClient.DatabaseObject data)
    {
        data.Set("Arena", _arena);
        data.Set("PendingArenaPromotion", _pendingArenaPromotion);
    }

    public string LocationId
    {
        get { return _locationId; }
    }
    public StorageCache RatingCache 
    { 
        get { return _ratingCache; } 
    }
    /// <summary>
    /// Has the user been promoted but not been shown the congrats screen yet?
    /// </summary>
    public bool PendingArenaPromotion
    {
        get { return _pendingArenaPromotion; }
        set
        {
            _pendingArenaPromotion = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    /// <summary>
    /// Cache arena.
    /// </summary>
    void UpdateArena()
    {
        // Arena promotion conditions
        bool arenaPromoted = false;
        // Game data gets the current arena and rating and may return a lower, equal or higher
        // arena. Only a higher one counts as promotion: 2 to 3 sets the flag, 3 to 2 does not.
        int newArena = GameData<GameData_Arena>.Instance.CheckArenaChange(_arena, _rating);
        if (newArena > _arena)
        {
            _pendingArenaPromotion = true;
            arenaPromoted = true;
        }
        _arena = newArena;

        // A save is requested even when the arena did not change.
        _player.RequestSaveIfDefaultPlayer();

        // Reporting to Mobile App Tracking.
        if (Singleton<PlayerManager>.Instance.DefaultPlayer != null && Singleton<PlayerManager>.Instance.DefaultPlayer == _player)
        {
            // Tracking is reported only for the default player, and only on promotion.
            if (arenaPromoted)
            {
                MobileAppTracking.ArenaChanged(newArena);
            }
        }
    }
}
