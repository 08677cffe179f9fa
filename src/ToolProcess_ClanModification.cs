/*
 * Loads a clan, runs the subclass's ModifyClan once the load completes, and then completes the
 * process.
 */
using UnityEngine;

public abstract class ToolProcess_ClanModification : ToolProcess_Base
{
    private string _clanId;
    private ClanServerRequest_Load _loadRequest;
    protected Clan _clan;
    protected ClanManagement _clanManagement;
    private bool _modificationComplete;

    public ToolProcess_ClanModification( string clanId )
    {
        _clanId = clanId;
    }

    public override void Execute()
    {
        _loadRequest = ServerAPI_Clan.LoadClan( _clanId );
        _modificationComplete = false;
    }

    /// <summary>
    /// ModifyClan runs in the Update that first sees the load complete, and Completed is set on a
    /// later Update, so at least two calls follow the load.
    /// </summary>
    public override void Update()
    {
        if ( _loadRequest != null )
        {
            _loadRequest.Update();
            if ( _loadRequest.State == ClanServerRequest_Base.LoadState.Error )
            {
                _state = ToolProcessState.Error;
            }
            if ( _modificationComplete )
            {
                if ( _loadRequest.State == ClanServerRequest_Base.LoadState.Complete )
                {
                    _state = ToolProcessState.Completed;
                }
            }
            else if ( _loadRequest.State == ClanServerRequest_Base.LoadState.Complete )
            {
                _clan = _loadRequest.Result;
                _clanManagement = new ClanManagement( _clan );
                // If the loaded clan is null, ModifyClan is skipped but the flag is still set, so
                // the process completes without any change.
                if ( _clan != null && _clanManagement != null )
                {
                    ModifyClan();
                }

                _modificationComplete = true;
            }
        }
    }

    protected abstract void ModifyClan();
}
