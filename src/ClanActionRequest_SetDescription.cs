/// <summary>
/// Gives the clan a new description.
/// </summary>
public class ClanActionRequest_SetDescription : ClanActionRequest
{
	public ClanActionRequest_SetDescription( Clan clan, string description ) : base( clan, new string[0], ( record, memberships ) => { record.Set( "Description", description ); return string.Empty; } )
	{
	}
}
