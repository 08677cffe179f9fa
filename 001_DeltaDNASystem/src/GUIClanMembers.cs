/// <summary>
/// The members of the clan viewed. It binds nothing of its own.
/// </summary>
public class GUIClanMembers : UIMappings
{
	public static GUIClanMembers Instance;
}
