/*
 * Sets new values for a clan's openness, description, name, required rating, invite-only flag and
 * location when it is constructed. On each Update it then checks that the clan reports all of
 * these new values.
 */
using UnityEngine;

public class Automated_ClanEditor
{
    private Clan    _clan           = null;
    private bool    _newOpen        = false;
    private bool    _newDataValid   = false;
    private string  _newDescription = "a new description";
    private string  _newName        = "testClanNewName";
    private string  _newLocation    = "overTheRainbow";
    private bool    _newInviteOnly  = true;
    private int     _newRequiredRating = 1234;

    public Automated_ClanEditor(Clan clan)
    {
        _clan = clan;
        _clan.Management.SetOpen(_newOpen);
        _clan.Management.SetDescription(_newDescription);
        _clan.Management.SetName(_newName);
        _clan.Management.SetRequiredRating(_newRequiredRating);
        _clan.Management.SetInviteOnly(_newInviteOnly);
        _clan.Management.ChangeLocation(_newLocation);

        Debug.Log("updating clan information");
    }

    public void Update() 
    {
        _clan.Update();

        // Values are compared only when no actions are pending and the information is not
        // refreshing, so stale data is not judged.
        if (_clan.ActionList.NumberOfActionsInProgress == 0 && _clan.Information.Refreshing == false) 
        {
            if (_clan.Information.Description == _newDescription && 
                _clan.Information.Name == _newName && 
                _clan.Information.Open == _newOpen && 
                _clan.Information.RatingRequired == _newRequiredRating &&
                _clan.Rating.LocationId == _newLocation &&
                _clan.Information.InviteOnly == _newInviteOnly) 
            {
                _newDataValid = true;
            } else {
                // A mismatch is logged on each such Update, and Complete stays false until all the
                // values match.
                Debug.LogError("some data has not been changed");
            }
        }

        if (Complete == true)
        {
            Debug.Log("clan information updated");
        }
    }

    /// <summary>
    /// Latches true: once all the values have matched, the editor stays complete.
    /// </summary>
    public bool Complete { get { return _newDataValid; } }
}
