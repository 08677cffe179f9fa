/// <summary>
/// The front end of the consoles. It binds nothing of its own.
/// </summary>
public class GUIConsoleFrontEnd : UIMappings
{
	public static GUIConsoleFrontEnd Instance;
}
