/// <summary>
/// The history of the clan viewed, oldest entry first.
/// </summary>
public class GUIClanHistory : UIMappings
{
	public static GUIClanHistory Instance;

	private enum Labels
	{
		Entries
	}

	public GUIClanHistory()
	{
		AddLabels( typeof( Labels ), label => GUIClanMenu.Viewed == null ? string.Empty : string.Join( "\n", GUIClanMenu.Viewed.History.Entries ) );
	}
}
