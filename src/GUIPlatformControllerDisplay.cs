/// <summary>
/// The controller's button pictures. It binds nothing of its own.
/// </summary>
public class GUIPlatformControllerDisplay : UIMappings
{
	public static GUIPlatformControllerDisplay Instance;
}
