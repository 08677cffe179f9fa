/// <summary>
/// The free crate's button on the crates screen. It binds nothing of its own.
/// </summary>
public class GUIFreeCrate : UIMappings
{
	public static GUIFreeCrate Instance;
}
