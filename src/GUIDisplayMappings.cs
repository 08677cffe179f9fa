/// <summary>
/// What a unit's HUD label shows: the unit it belongs to.
/// </summary>
public class GUIDisplayMappings
{
	public readonly GUIDisplay Display;

	public GUIDisplayMappings( GUIDisplay display )
	{
		Display = display;
	}
}
