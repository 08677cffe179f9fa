/// <summary>
/// The player's settings.
/// </summary>
public static class Options
{
	public static bool HUDTextEnabled = true;
}
