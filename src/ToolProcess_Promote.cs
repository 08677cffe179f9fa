/*
 * Moves a clan member one rank up by passing the previous rank's enum name to Management.Promote.
 * Leaders are refused with a log message.
 */
using UnityEngine;

public class ToolProcess_Promote : ToolProcess_PlayerModification
{
    public ToolProcess_Promote(string playerId) : base(playerId)
    {
    }

    public override string GetUIDescription()
    {
        return "Promote player in clan";
    }

    protected override void ModifyPlayer(Player player)
    {
        if (player.ClanMemberInfo != null && player.ClanMemberInfo.MemberRank != ClanMember.Rank.Leader)
		{
			// Lower enum values are higher ranks, so subtracting 1 moves up a rank.
			ClanMember.Rank rank = (ClanMember.Rank)((int)player.ClanMemberInfo.MemberRank - 1);
			string rankString = rank.ToString();
            player.Clan.Management.Promote(player.Id, rankString);

            // The rank is read after the Promote call. When it is CoLeader, the clan's current
            // leader is queued for demotion through ToolManager.DemoteLeader.
            if (player.ClanMemberInfo.MemberRank == ClanMember.Rank.CoLeader) // Promoting to leader means we need  to demote the existing leader
            {
                Player newLeader = PlayerCache.GetOrAddPlayer(player.Clan.Members.GetLeader().PlayerId);
                Singleton<ToolManager>.Instance.DemoteLeader(player.Clan.Members.GetLeader().PlayerId);
            }
        }
        else if(player.ClanMemberInfo != null && player.ClanMemberInfo.MemberRank == ClanMember.Rank.Leader)
        {
            Debug.Log( "You cannot promote the leader of a clan" );
        }
    }
}
