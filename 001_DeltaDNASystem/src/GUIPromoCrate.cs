/// <summary>
/// The promotion crate's button. It binds nothing of its own.
/// </summary>
public class GUIPromoCrate : UIMappings
{
	public static GUIPromoCrate Instance;
}
