/// <summary>
/// A clan's colour: its customisation, or the default colour when there is no clan. When it would
/// be the same as the colour that it must differ from (the enemy's against the local player's), it
/// takes the next one.
/// </summary>
public class GUIClanCustomisation : UIMappings
{
	public Clan Clan;
	public GUIClanCustomisation AvoidConflictsWith;
	public float DefaultAllianceColour;

	private enum Values
	{
		Colour
	}

	public GUIClanCustomisation()
	{
		AddValues( typeof( Values ), value => Colour );
	}

	private float Colour
	{
		get
		{
			float colour = Clan != null ? Clan.Information.Customisation : DefaultAllianceColour;
			return AvoidConflictsWith != null && AvoidConflictsWith.Colour == colour ? colour + 1 : colour;
		}
	}
}
