/*
 * Obtains a clan for the default player. It first asks the server for the player's existing clan.
 * Only if that returns none does it send a create request, using the current customisation from
 * the clan customisation editor. Update polls whichever request is pending, and Complete turns
 * true once a clan object is held.
 */
using UnityEngine;

public class Automated_ClanCreator 
{
    private Clan            _clan           = null;
    private string          _clanName       = string.Empty;
    private string          _description    = string.Empty;
    /// <summary>
    /// Pending requests; each is nulled once its Update reports done, so it is polled until then
    /// and never after.
    /// </summary>
    private ClanServerRequest_LoadFromPlayer _loadRequest = null;
    private ClanServerRequest_Create         _createRequest = null;

    public Automated_ClanCreator(string clanName, string description)
    {
        _clanName       = clanName;
        _description    = description;
        _loadRequest    = ServerAPI_Clan.LoadPlayerClan(PlayerManager.Instance.DefaultPlayer.Id);
        Debug.Log("trying to load clan...");
    }

    public void Update() 
    {
        if (_loadRequest != null) 
        {
            if(_loadRequest.Update() == true)
            {
                // On a load error no create is attempted, so Complete stays false.
                if (_loadRequest.State == ClanServerRequest_Base.LoadState.Error) 
                {
                    Debug.LogError("load creation failed");
                } 
                else 
                {
                    _clan = _loadRequest.Result;
                    if (_clan == null) 
                    {
                        Debug.Log("trying to create clan...");

                        // The create request starts in this same Update and is first polled by the
                        // block below.
                        _createRequest = ServerAPI_Clan.CreateClan(PlayerManager.Instance.DefaultPlayer.Id, 
                            _clanName, _description, 
                            GUIClanCustomisationEditor.Instance.EditingCustomisation,
                            0, true, false, string.Empty);
                    } 
                    else 
                    {
                        Debug.Log("clan load succeeded");
                    }
                }

                _loadRequest = null;
            }
        }

        if (_createRequest != null) 
        {
            if(_createRequest.Update() == true)
            {
                if (_createRequest.State == ClanServerRequest_Base.LoadState.Error) 
                {
                    Debug.LogError("clan creation failed");
                } 
                else 
                {
                    _clan = _createRequest.Result;
                    Debug.Log("clan creation succeeded");
                }
                _createRequest = null;
            }
        }
    }

    public Clan ClanResult { get { return _clan; } }
    /// <summary>
    /// True once the load has found a clan or a creation has succeeded.
    /// </summary>
    public bool Complete { get { return (_clan != null); } }
}
