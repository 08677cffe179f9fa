/// <summary>
/// The second promotion crate's button. It binds nothing of its own.
/// </summary>
public class GUIPromoCrate2 : UIMappings
{
	public static GUIPromoCrate2 Instance;
}
