using PlayerIOClient;

/// <summary>
/// Lets an applicant into the clan as a Member, if there is room; a player who is a member already
/// needs nothing.
/// </summary>
public class ClanActionRequest_AcceptPlayer : ClanActionRequest
{
	public ClanActionRequest_AcceptPlayer( Clan clan, string playerId ) : base( clan, new string[] { playerId }, ( record, memberships ) => Accept( record, memberships[0], playerId ) )
	{
	}

	private static string Accept( DatabaseObject record, DatabaseObject membership, string playerId )
	{
		DatabaseObject members = record.GetObjectOrAdd( "Members" );
		if( members.Contains( playerId ) )
		{
			return string.Empty;
		}
		if( !record.GetObjectOrAdd( "Applicants" ).Contains( playerId ) || !ClanManagement.Join( record, membership, playerId ) )
		{
			return null;
		}
		return playerId + " was accepted";
	}
}
