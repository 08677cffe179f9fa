/*
 * Tracks the last login time, which is loaded asynchronously from the "PlayerAccount" storage
 * record. Load starts the request and sets the state to Loading. UpdateState must then be polled
 * until the cache reports Loaded or Error, at which point LoadLastLogin reads the ticks. Setting
 * LastLogin marks a pending write, and Save commits into the same cached record only then.
 */
using System;

public class PlayerLastLogin
{
    DateTime _lastLogin;
    bool _isFirstSession;
    /// <summary>
    /// Set by the LastLogin setter and cleared after a commit, so repeated Save calls commit once
    /// per change.
    /// </summary>
    bool _requireSave;
    StorageCache _accountCache;
    Player.DataState _accountState = Player.DataState.Uninitialised;
    readonly Player _player;
                
    public PlayerLastLogin(Player player)
    {
        _player = player;
    }

    public void Load()
    {
        _accountCache = ServerAPI_Storage.LoadData("PlayerAccount", _player.Id);
        _accountState = Player.DataState.Loading;
    }

    public void UpdateState()
    {
        if (_accountState == Player.DataState.Loading)
        {
            // Any other cache state leaves the state at Loading, so the next poll checks again.
            switch (_accountCache.State)
            {
                case ServerAPI_Storage.State.Loaded:
                    LoadLastLogin(_accountCache.DatabaseObject);
                    _accountState = Player.DataState.Loaded;
                    break;
                case ServerAPI_Storage.State.Error:
                    _accountState = Player.DataState.Error;
                    break;
            }
        }
    }
    
    public void Save()
    {
        if (_requireSave)
        {
            // Depends on Load having set _accountCache.
            _accountCache.DatabaseObject.Set("LastLogin", _lastLogin.Ticks);
            ServerAPI_Storage.CommitChanges(_accountCache);
            _requireSave = false;
        }
    }

    public Player.DataState State
    {
        get { return _accountState; }
    }

    public DateTime LastLogin
    {
        get { return _lastLogin; }
        set
        {
            _lastLogin = value;
            _player.RequestSaveIfDefaultPlayer();
            _requireSave = true;
        }
    }

    public bool IsFirstSession
    {
        get { return _isFirstSession; }
    }

    public void LoadLastLogin(PlayerIOClient.DatabaseObject data)
    {
        // A null record, or one whose LastLogin is zero or missing, marks the first session.
        if (data == null) 
        {
            _lastLogin = new DateTime();
            _isFirstSession = true;
        }
        else
        {
            _lastLogin = new DateTime(data.GetLong("LastLogin", 0));
            if (_lastLogin.Ticks == 0)
            {
                _isFirstSession = true;
            }
        }
    }
}
