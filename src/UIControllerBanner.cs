/// <summary>
/// The banner that shows which controller buttons do something on the current screen.
/// </summary>
public class UIControllerBanner
{
	public enum Actions
	{
		None,
		Select,
		Back
	}
}
