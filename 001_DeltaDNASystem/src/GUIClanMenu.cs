/// <summary>
/// The clan menu. It binds nothing of its own.
/// </summary>
public class GUIClanMenu : UIMappings
{
	public static GUIClanMenu Instance;
}
