/*
 * Promotes the first member who holds Member rank to Elder. It completes once actions are done and
 * the refreshed member list shows that player at Elder.
 */
using UnityEngine;

public class Automated_ClanPromoter
{
    private Clan                _clan           = null;
    private string              _promotedPlayerId;
    private ClanMember.Rank     targetRank = ClanMember.Rank.Elder;

    public Automated_ClanPromoter(Clan clan)
    {
        _clan = clan;
        for (int i = 0; i < clan.Members.Count; i++) 
        {
            ClanMember member = clan.Members.GetMember(i);
            // Only one player is promoted; if no member has Member rank, no request is sent and
            // _promotedPlayerId stays null.
            if (member.MemberRank == ClanMember.Rank.Member) 
            {
                _promotedPlayerId = member.PlayerId;
                _clan.Management.Promote(_promotedPlayerId, targetRank.ToString());
                Debug.Log(string.Format("Promoting {0}", _promotedPlayerId));
                break;
            }
        }
    }

    public void Update() 
    {
        _clan.Update();

        if (Complete == true)
        {
            Debug.Log("Promotion complete");
        }
    }

    public bool Complete { get { return (_clan.ActionList.NumberOfActionsInProgress == 0) && PlayerWasPromoted(); } }

    private bool PlayerWasPromoted()
    {
        // Checked only after the refresh ends, so the rank read here is current.
        if (_clan.Members.Refreshing == false) 
        {
            ClanMember member = _clan.Members.GetMember(_promotedPlayerId);
            if (member != null && member.MemberRank == targetRank) 
            {
                return true;
            }
        }

        return false;
    }
}
