/*
 * Base class for tools that change one player. Execute fetches the player from PlayerCache and
 * loads it if stale. Update applies ModifyPlayer once the data is Loaded and then requests a save.
 */
using UnityEngine;
using PlayerIOClient;

public abstract class ToolProcess_PlayerModification : ToolProcess_Base
{
    private Player _player;
    private string _playerId;
    private bool _modificationComplete;

    public ToolProcess_PlayerModification( string playerId )
    {
        _playerId = playerId;
    }

    public override void Execute()
    {
        _player = PlayerCache.GetOrAddPlayer(_playerId);
        if (_player.StaleCache)
        {
            _player.Load();
        }
        _modificationComplete = false;
    }

    public override void Update()
    {
        if ( _player != null )
        {
            _player.UpdateState();
            if ( _player.State == Player.DataState.Error )
            {
                _state = ToolProcessState.Error;
            }
            // After the modification, the process completes only when the player reports Loaded
            // again. An Error state at any point sets Error.
            if ( _modificationComplete )
            {
                if ( _player.State == Player.DataState.Loaded )
                {
                    _state = ToolProcessState.Completed;
                }
            }
            else if ( _player.State == Player.DataState.Loaded )
            {
                // CRC validation runs on the data as loaded, and the CRC update after the save
                // request covers the changed data.
                _player.CRC.ValidateCRC();
                ModifyPlayer( _player );
                _player.RequestSaveFromTools();
				_player.CRC.UpdateCRC(false);
                _modificationComplete = true;
            }
        }
    }

    abstract protected void ModifyPlayer( Player player );
}
