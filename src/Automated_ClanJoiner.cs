/*
 * Applies players to a clan and expects the clan's member list to grow by that many. One
 * constructor applies a single given id, and the other applies a number of generated ids. Update
 * ticks the clan and logs the member list once the join is complete.
 */
using System;
using UnityEngine;

public class Automated_ClanJoiner
{
    private Clan    _clan           = null;
    private int     _numPlayers     = 0;
    private int     _expectedMembers= 0;

    public Automated_ClanJoiner(Clan clan, string id)
    {
        _clan = clan;
        _clan.Management.Apply(id);
        // The expected count comes from the information at construction; for example, 5 members
        // plus one applicant gives 6.
        _expectedMembers    = clan.Information.NumMembers + 1;
        Debug.Log(string.Format("added {0}", id));
    }

    public Automated_ClanJoiner(Clan clan, int count)
    {
        _clan = clan;
        _numPlayers = count;
        _expectedMembers = clan.Information.NumMembers + count;

        string playerId = string.Empty;
        for(int i = 0; i < _numPlayers; i++)
        {
            // Ids run from clanTestPlayer0 to clanTestPlayer{count-1}.
            playerId = string.Format("clanTestPlayer{0}", i);
            _clan.Management.Apply(playerId);
        }
        Debug.Log(string.Format("adding {0} members...", _numPlayers));
    }

    public void Update() 
    {
        _clan.Update();

        if (Complete == true) 
        {
            PrintResults();
        }
    }

    public bool Complete  { get { return (_clan.ActionList.NumberOfActionsInProgress == 0) && MembersAdded(); } }

    private bool MembersAdded()
    {
        // Both the member list and the information must have finished refreshing and must agree
        // with the expected count, so a refresh still in flight delays completion.
        if (_clan.Members.Refreshing == false &&
            _clan.Information.Refreshing == false &&
            _expectedMembers == _clan.Members.Count &&
            _clan.Members.Count == _clan.Information.NumMembers) 
        {
            return true;
        } 
        return false;
    }

    private void PrintResults()
    {
        Debug.Log(string.Format("Member count now: {0}", _clan.Members.Count));
        string results = string.Empty;
        for (int i = 0; i < _clan.Members.Count; i++) 
        {
            ClanMember member = _clan.Members.GetMember(i);
            results += string.Format(" {0}:{1} ", member.PlayerId, member.MemberRank);
        }
        Debug.Log(results);
    }
}
