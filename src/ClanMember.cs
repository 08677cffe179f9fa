/// <summary>
/// A player in a clan, with their rank. A lower rank value is a higher rank: promoting takes one
/// off, demoting adds one.
/// </summary>
public class ClanMember
{
	public enum Rank
	{
		Leader,
		CoLeader,
		Elder,
		Member
	}

	public string PlayerId;
	public Rank MemberRank;
}
