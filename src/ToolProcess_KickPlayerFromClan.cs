/*
 * Removes a player from their clan and sends the kicked-clan event. Players who are not in a clan,
 * and clan leaders, are left unchanged.
 */
using UnityEngine;

public class ToolProcess_KickPlayerFromClan : ToolProcess_PlayerModification
{
    public ToolProcess_KickPlayerFromClan(string playerId) : base(playerId)
    {
    }

    public override string GetUIDescription()
    {
        return "Kick player from clan";
    }

    protected override void ModifyPlayer(Player player)
    {
        if ( player.ClanMemberInfo != null && player.ClanMemberInfo.MemberRank != ClanMember.Rank.Leader )
        {
            player.Clan.Management.Kick(player.Id);
            DeltaDNASystem.KickedClanEvent.Send( player );
        }
    }
}
