/*
 * Loads a clan by id, asks it to disband, and then updates the clan until its action list is
 * empty.
 */
using UnityEngine;

public class Automated_ClanDisbander 
{
    private ClanServerRequest_Load  _clanRequest = null;
    private Clan                    _clan        = null;

    public Automated_ClanDisbander(string clanId)
    {
        _clanRequest = ServerAPI_Clan.LoadClan(clanId);
    }

    public void Update() 
    {
        if (_clanRequest != null) 
        {
            // On a load error, or when no clan is returned, nothing is disbanded, but the request
            // is still cleared so Complete can become true.
            if(_clanRequest.Update() == true)
            {
                if (_clanRequest.State == ClanServerRequest_Base.LoadState.Error) 
                {
                    Debug.LogError("failed to disband clan");
                } 
                else 
                {
                    _clan = _clanRequest.Result;
                    if (_clan != null) 
                    {
                        _clan.Management.Disband();
                        Debug.Log("disbanding clan...");
                    }
                }

                _clanRequest = null;
            }
        }

        // The clan is updated only while actions are pending; once none remain it is dropped,
        // which finishes this helper.
        if (_clan != null) 
        {
            if (_clan.ActionList.NumberOfActionsInProgress > 0) 
            {
                _clan.Update();
            } 
            else 
            {
                _clan = null;
                Debug.Log("clan disbanded");
            }
        }
    }

    public bool Complete { get { return (_clanRequest == null) && (_clan == null); } }
}
