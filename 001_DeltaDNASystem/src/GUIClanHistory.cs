/// <summary>
/// The history of the clan viewed. It binds nothing of its own.
/// </summary>
public class GUIClanHistory : UIMappings
{
	public static GUIClanHistory Instance;
}
