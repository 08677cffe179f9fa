/// <summary>
/// The clan search screen. It binds nothing of its own.
/// </summary>
public class GUIClanSearch : UIMappings
{
	public static GUIClanSearch Instance;
}
