/*
 * Shows a clan's labels and colour from one shared customisation object. ClanObject stores the
 * clan there, and both GetLabel and the Customisation object read it back, so setting the clan
 * updates the text and the colour together.
 */
using System.Linq;

/// <summary>
/// A clan on a player's panel: its name, description, members with their ranks, rating and
/// location, and its colour.
/// </summary>
public class GUIClan : UIMappings
{
	private readonly GUIClanCustomisation _customisation = new GUIClanCustomisation();

	private enum Labels
	{
		Name,
		Description,
		Members,
		Rating,
		Location
	}

	private enum Objects
	{
		Customisation
	}

	public GUIClan()
	{
		AddLabels( typeof( Labels ), GetLabel );
		AddObjects( typeof( Objects ), ( list, index ) => _customisation );
	}

	public Clan ClanObject
	{
		// There is no getter. The clan is read back through the customisation.
		set { _customisation.Clan = value; }
	}

	public GUIClanCustomisation Customisation
	{
		get { return _customisation; }
	}

	private string GetLabel( int label )
	{
		Clan clan = _customisation.Clan;
		// With no clan set, every label is empty.
		if( clan == null )
		{
			return string.Empty;
		}
		switch( (Labels)label )
		{
			case Labels.Name:
				return clan.Information.Name;
			case Labels.Description:
				return clan.Information.Description;
			case Labels.Members:
				// One line per member, the player id and then the rank, joined by newlines. For
				// example, three members give three lines.
				return string.Join( "\n", Enumerable.Range( 0, clan.Members.Count ).Select( i => clan.Members.GetMember( i ).PlayerId + " " + clan.Members.GetMember( i ).MemberRank ) );
			case Labels.Rating:
				return GUIString.CommaDelimit( clan.Rating.Rating );
			// Location and any label number past Rating land here.
			default:
				return clan.Rating.LocationId;
		}
	}
}
