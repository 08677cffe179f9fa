/*
 * Kicks every clan member except the first one listed. It completes once no actions are pending
 * and none of the kicked ids remain in the member list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Automated_ClanKicker
{
    private Clan                _clan           = null;
    /// <summary>
    /// Ids collected at construction; Complete checks that each of them is gone.
    /// </summary>
    private List<string>        _kickedMembers  = new List<string>();

    public Automated_ClanKicker(Clan clan, int count)
    {
        _clan = clan;

        // The member at index 0 is kept; with 6 members, indices 1 to 5 are kicked.
        int membersToKick = clan.Members.Count - 1;

        if (membersToKick > 0) 
        {
            Debug.Log(string.Format("Kicking {0} members...", membersToKick));
            for(int i = 1; i <= membersToKick; i++)
            {
                string playerId = clan.Members.GetMember(i).PlayerId;
                _kickedMembers.Add(playerId);
                _clan.Management.Kick(playerId);
            }
        } 
        else 
        {
            Debug.Log("Not kicking members, clan must have at least one member");
        }
    }

    public void Update() 
    {
        _clan.Update();

        if (Complete == true) 
        {
            Debug.Log("clan kick complete");
        }
    }

    public bool Complete { get { return (_clan.ActionList.NumberOfActionsInProgress == 0) && MembersKicked(); } }

    private bool MembersKicked()
    {
        // A list that is still refreshing may be out of date, so it is not checked until the
        // refresh ends.
        if (_clan.Members.Refreshing == true) 
        {
            return false;
        }

        for(int i = 0; i < _kickedMembers.Count; i++)
        {
            if (_clan.Members.GetMember(_kickedMembers[i]) != null) 
            {
                return false;
            }
        }

        return true;
    }
}
