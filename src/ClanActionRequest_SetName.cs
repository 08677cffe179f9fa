/// <summary>
/// Renames the clan.
/// </summary>
public class ClanActionRequest_SetName : ClanActionRequest
{
	/// <summary>
	/// Unlike a new description, a rename is never refused and adds a history entry.
	/// </summary>
	public ClanActionRequest_SetName( Clan clan, string name ) : base( clan, new string[0], ( record, memberships ) => { record.Set( "Name", name ); return "Renamed " + name; } )
	{
	}
}
