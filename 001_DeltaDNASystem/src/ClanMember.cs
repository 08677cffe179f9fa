/// <summary>
/// A player in a clan, with their rank.
/// </summary>
public class ClanMember
{
	public enum Rank
	{
		Member,
		Elder,
		CoLeader,
		Leader
	}

	public string PlayerId;
	public Rank MemberRank;
}
