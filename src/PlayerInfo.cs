using System;
using PlayerIOClient;

/// <summary>
/// Basic info for a player, such as XP, Level, Name, etc
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// Levels start at 1. The XP table is indexed with Level - 1.
    /// </summary>
    int _level = 1;
    int _levelCollected = 1; // The level for which the level up has already been shown
    int _xp;
    string _displayName;
    bool _temporaryDisplayName;
    bool _useDefaultAlias;
    string _psnAccount;
    string _xboxLiveAccount;

    bool _appRatingAvailable;
    bool _appRatingAlreadyAppeared;

    readonly Player _player;

    public PlayerInfo(Player player)
    {
        _player = player;
    }

    public void Save(DatabaseObject playerInfoData)
    {
        playerInfoData.Set("Name", _displayName);
        playerInfoData.Set("TemporaryName", _temporaryDisplayName);
        playerInfoData.Set("UseDefaultAlias", _useDefaultAlias);

        playerInfoData.Set("XP", _xp);
        playerInfoData.Set("Level", _level);

        playerInfoData.Set("XBOXLiveAccount", _xboxLiveAccount);
        playerInfoData.Set("PSNAccount", _psnAccount);

        playerInfoData.Set("AppRatingAvailable", _appRatingAvailable);
        playerInfoData.Set("AppRatingAlreadyAppeared", _appRatingAlreadyAppeared);

        playerInfoData.Set("LevelCollected", _levelCollected);
    }

    /// <summary>
    /// A missing TemporaryName or UseDefaultAlias loads as true. A missing LevelCollected loads as
    /// 1, which matches a fresh level 1, so no level-up is pending.
    /// </summary>
    public void Load(DatabaseObject playerInfoData)
    {
        _displayName = playerInfoData.GetString("Name", String.Empty);
        _temporaryDisplayName = playerInfoData.GetBool("TemporaryName", true);
        _useDefaultAlias = playerInfoData.GetBool("UseDefaultAlias", true);

        _xp = playerInfoData.GetInt("XP", 0);
        _level = playerInfoData.GetInt("Level", 1);

        _xboxLiveAccount = playerInfoData.GetString("XBOXLiveAccount", String.Empty);
        _psnAccount = playerInfoData.GetString("PSNAccount", String.Empty);

        _appRatingAvailable = playerInfoData.GetBool("AppRatingAvailable", false);
        _appRatingAlreadyAppeared = playerInfoData.GetBool("AppRatingAlreadyAppeared", false);

        _levelCollected = playerInfoData.GetInt("LevelCollected", 1);
    }

    /// <summary>
    /// Resets the player's level and xp to 1 and 0
    /// </summary>
    public void ResetLevel()
    {
        // Level and XP change between ValidateCRC and UpdateCRC, as in every level or XP write
        // here.
        _player.CRC.ValidateCRC();

        _xp = 0;
        _level = 1;

        _player.CRC.UpdateCRC();
    }

    /// <summary>
    /// The player's level
    /// </summary>
    public int Level
    {
        get
        {
            // In a friendly match the reported level is capped at FriendlyPlayerLevelCap, while
            // the stored level is unchanged. E.g. with a cap of 9, level 12 reads as 9.
            if (Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.FriendlyMatch)
            {
                int friendlyPlayerLevelCap = GameData<GameData_Clan>.Instance.FriendlyPlayerLevelCap;
                if (_level > friendlyPlayerLevelCap)
                {
                    return friendlyPlayerLevelCap;
                }
                else
                {
                    return _level;
                }
            }
            else
            {
                return _level;
            }
        }
    }

    /// <summary>
    /// Player level that is in cache
    /// </summary>
    public int LevelCollected
    {
        get
        {
            return _levelCollected;
        }
        set
        {
            _levelCollected = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    /// <summary>
    /// The amount of accumulated XP (from 0 to GetMaxXP - 1)
    /// </summary>
    public int XP
    {
        get { return _xp; }
    }

    /// <summary>
    /// The name of the player.
    /// </summary>
    public string DisplayName
    {
        get { return _displayName; }
    }

    /// <summary>
    /// XBOX Live account id to identify player.
    /// </summary>
    public string XBOXLiveAccount
    {
        get { return _xboxLiveAccount; }
    }

    /// <summary>
    /// PSN account id to identify player.
    /// </summary>
    public string PSNAccount
    {
        get { return _psnAccount; }
    }

    /// <summary>
    /// Is the current display name only temporary?
    /// </summary>
    public bool TemporaryName
    {
        get { return _temporaryDisplayName; }
    }

    /// <summary>
    /// Is player using the socially generated default name?
    /// </summary>
    public bool UseDefaultAlias
    {
        get { return _useDefaultAlias; }
        set
        {
            _useDefaultAlias = value;
            _player.RequestSaveIfDefaultPlayer();
        }
    }

    public bool AppRatingAvailable
    {
        get { return _appRatingAvailable; }
        set
        {
            // A save is requested only when the value actually changes.
            if (_appRatingAvailable != value)
            {
                _appRatingAvailable = value;
                _player.RequestSaveIfDefaultPlayer();
            }
        }
    }

    public bool AppRatingAlreadyAppeared
    {
        get { return _appRatingAlreadyAppeared; }
        set
        {
            if (_appRatingAlreadyAppeared != value)
            {
                _appRatingAlreadyAppeared = value;
                _player.RequestSaveIfDefaultPlayer();
            }
        }
    }

    //------------------------------------------------------------//

    /// <summary>
    /// Set player display name. Pass in a bool for if this is a temporary name.
    /// </summary>
    /// <param name="name"> Player display name. </param>
    /// <param name="temporaryDisplayName"> True if this is a temporary name. </param>
    public void SetDisplayName(string name, bool temporaryDisplayName = false)
    {
        // The name and its temporary flag change together under one save request.
        _displayName = name;
        _temporaryDisplayName = temporaryDisplayName;
        _player.RequestSaveIfDefaultPlayer();
    }

    /// <summary>
    /// Name of XBOX Live account player logged on with before.
    /// </summary>
    public void SetXBOXLiveAccount(string accountId)
    {
        _xboxLiveAccount = accountId;
        _player.RequestSaveIfDefaultPlayer();
    }

    /// <summary>
    /// Name of PSN account player logged on with before.
    /// </summary>
    public void SetPSNAccount(string accountId)
    {
	    _psnAccount = accountId;
	    _player.RequestSaveIfDefaultPlayer();
    }

    //------------------------------------------------------------//

    /// <summary>
    /// Gives XP to the player. Promotes level up if required.
    /// </summary>
    public void AddXP(int xp)
    {
        // No XP is added once Level - 1 reaches GetNumLevels. E.g. with 10 levels, a level 11
        // player gains nothing, while a level 10 player can still rise to 11.
        _player.CRC.ValidateCRC();

        int maxLevels = GameData<GameData_PlayerXP>.Instance.GetNumLevels();
        int clampedLevel = _level - 1;
        if (clampedLevel >= maxLevels) return;

        _xp += xp;

        int levelThreshold = GameData<GameData_PlayerXP>.Instance.GetMaxXP(clampedLevel);
        // At most one level is gained per call, and the remainder is kept. E.g. with a threshold
        // of 100, XP 90 plus 250 gives one level and XP 240.
        if (_xp >= levelThreshold)
        {
            _level += 1;
            _xp -= levelThreshold;

            DeltaDNASystem.LevelUpEvent.Send();
        }
        _player.CRC.UpdateCRC();

        _player.RequestSaveIfDefaultPlayer();
    }
    
    public void AddXPWithTicker(int xp)
    {
        _player.CRC.ValidateCRC();

        int maxLevels = GameData<GameData_PlayerXP>.Instance.GetNumLevels();
        int clampedLevel = _level - 1;

        if (clampedLevel >= maxLevels) return;

        // The ticker is created before XP changes and runs from the old XP to the old XP plus the
        // gain.
        Singleton<ValueTickerManager>.Instance.CreateTicker(RewardAnimationManager.RewardType.XP, _xp, _xp + xp);
        _xp += xp;

        int levelThreshold = GameData<GameData_PlayerXP>.Instance.GetMaxXP(clampedLevel);

        if (_xp >= levelThreshold)
        {
            _level += 1;
            _xp -= levelThreshold;
            
            DeltaDNASystem.LevelUpEvent.Send();
            // AddXP sends the level-up event but does not set LevelUpTrigger.
            Singleton<ValueTickerManager>.Instance.LevelUpTrigger = true;
        }
        _player.CRC.UpdateCRC();

        _player.RequestSaveIfDefaultPlayer();
    }

    /// <summary>
    /// Sets the level directly and clears XP. Unlike AddXP, it sends no level-up event and requests
    /// no save.
    /// </summary>
    public void ForceLevel(int level)
    {
        _player.CRC.ValidateCRC();

        _level = level;
        _xp = 0;
        _player.CRC.UpdateCRC();
    }
}
