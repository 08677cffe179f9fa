/*
 * Sends one accept request for a player on a clan, then polls the clan until that request has
 * finished and no clan actions remain in progress.
 */
using UnityEngine;

public class Automated_ClanAccepter
{
    private Clan _clan;
    private ClanActionRequest_AcceptPlayer _request = null;

    public Automated_ClanAccepter(Clan clan, string id)
    {
        _clan       = clan;
        _request    = _clan.Management.Accept(id);
        Debug.Log(string.Format("accepting {0}", id));
    }

    public void Update() 
    {
        _clan.Update();

        if(_request != null && _request.Completed == true)
        {
            if (_request.Error == true)
            {
                Debug.Log("error accepting player");
            }
            // The request is cleared on completion, whether or not it failed, which lets Complete
            // become true.
            _request = null;
        }

        if (Complete == true)
        {
            Debug.Log("accept complete");
        }
    }

    public bool Complete { get { return (_clan.ActionList.NumberOfActionsInProgress == 0) && (_request == null); } }
}
