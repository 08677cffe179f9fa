/*
 * Moves a clan member one rank down by passing the next rank's enum name to Management.Promote.
 */
using UnityEngine;

public class ToolProcess_Demote : ToolProcess_PlayerModification
{
    private bool _demoteLeader;
    public ToolProcess_Demote(string playerId) : base(playerId)
    {
        _demoteLeader = false;
    }
    public ToolProcess_Demote(string playerId, bool demoteLeader) : base(playerId)
    {
        _demoteLeader = demoteLeader;
    }

    public override string GetUIDescription()
    {
        return "Demote player in clan";
    }

    protected override void ModifyPlayer(Player player)
    {
        if (player.ClanMemberInfo != null)
        {
            // The leader is demoted only when the two-argument constructor asked for it; otherwise
            // a message is logged and nothing changes.
            if (player.ClanMemberInfo.MemberRank == ClanMember.Rank.Leader && _demoteLeader == false )
            {
                Debug.Log("Cannot demote the leader. Please promote a co-leader instead.");
                return;
            }
            // Higher ranks have lower enum values, so adding 1 moves down a rank. A rank already
            // at Member or beyond is left as it is.
            if( player.ClanMemberInfo.MemberRank < ClanMember.Rank.Member )
            {
                ClanMember.Rank rank = (ClanMember.Rank)((int)player.ClanMemberInfo.MemberRank + 1);
                string rankString = rank.ToString();
                player.Clan.Management.Promote(player.Id, rankString);
            }
        }
    }
}
