/// <summary>
/// What the default player may do to the members of their clan: a leader or co-leader may kick,
/// and may change the rank of a member of the same clan who ranks below them.
/// </summary>
public static class ClanPermissions
{
	public static bool CanModifyMembers()
	{
		Player self = Singleton<PlayerManager>.Instance.DefaultPlayer;
		return self != null && self.ClanMemberInfo != null && self.ClanMemberInfo.MemberRank <= ClanMember.Rank.CoLeader;
	}

	public static bool CanModifyRanks( Player player )
	{
		Player self = Singleton<PlayerManager>.Instance.DefaultPlayer;
		return CanModifyMembers() && player.Clan == self.Clan && player.ClanMemberInfo != null && player.ClanMemberInfo.MemberRank > self.ClanMemberInfo.MemberRank;
	}
}
