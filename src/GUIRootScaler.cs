/// <summary>
/// The screen's orientation, which some labels and previews follow.
/// </summary>
public class GUIRootScaler
{
	public enum Orientation
	{
		LandscapeAutoRotate,
		Portrait
	}

	public static GUIRootScaler Instance = new GUIRootScaler();

	public Orientation orientation = Orientation.LandscapeAutoRotate;
}
